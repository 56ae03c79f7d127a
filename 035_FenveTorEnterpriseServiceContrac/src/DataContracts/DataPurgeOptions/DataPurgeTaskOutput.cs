using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions
{
    /// <summary>
    /// Represents a data purge task output.
    /// </summary>
    [Serializable]
    public class DataPurgeTaskOutput
    {
        /// <summary>
        /// Get/ Set value of succeeded 
        /// </summary>
        public bool Succeeded { get; set; }
    }
}
