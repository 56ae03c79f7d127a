using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions
{
    /// <summary>
    /// Represents a data purge task input.
    /// </summary>
    [Serializable]
    public class DataPurgeTaskInput : TaskInputBase
    {
        /// <summary>
        /// Contructor.
        /// </summary>
        public DataPurgeTaskInput()
        {
        }
    }
}
