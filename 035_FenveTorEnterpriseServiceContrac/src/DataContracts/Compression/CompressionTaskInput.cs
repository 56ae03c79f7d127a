/*
 * Request payload for a compression task, extending the shared task input base with an integer
 * OperationType and the archive settings in ConfigurationTask, both serialized as data members.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Compression
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class CompressionTaskInput : TaskInputBase
    {
        [DataMember]
        public int OperationType { get; set; }
        [DataMember]
        public OperationArcConfiguration ConfigurationTask { get; set; }
    }
}
