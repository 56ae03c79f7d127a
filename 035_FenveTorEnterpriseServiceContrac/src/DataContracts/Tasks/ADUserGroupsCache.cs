using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Used to cache AD user groups
    /// </summary>
    [DataContract]
    public class ADUserGroupsCache
    {
        /// <summary>
        /// Cache created time
        /// </summary>
        [DataMember]
        public DateTime Created { get; set; }


        /// <summary>
        /// Group mappings
        /// </summary>
        [DataMember]
        public List<UserGroupMapStorageItem> Mappings { get; set; }
    }
}
