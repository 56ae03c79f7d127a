/*
 * Response payload for a compression task, carrying the overall and per-file archive results as
 * one data member.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Compression
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class CompressionTaskOutput
    {
        [DataMember]
        public OperationArcResult ResultTask { get; set; }
    }
}
