using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Represents a group mappings task output.
    /// </summary>
    [Serializable]
    public class GroupMappingsTaskOutput
    {
        /// <summary>
        /// Get/ Set value of succeeded 
        /// </summary>
        public Boolean Succeeded { get; set; }
    }
}
