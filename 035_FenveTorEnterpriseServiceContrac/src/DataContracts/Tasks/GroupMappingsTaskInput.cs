/*
 * Carries a Path and an ImportKey as the input of a group mappings task, serialized in the
 * service's data contract namespace.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class GroupMappingsTaskInput : TaskInputBase
    {
        [DataMember]
        public String Path { get; set; }

        [DataMember]
        public String ImportKey { get; set; }
    }
}
