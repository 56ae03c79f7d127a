/*
 * Names one unit of a batch publish by its job, source and target, as plain strings that nothing
 * here checks.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public class BatchPublishUnit
    {
        [DataMember]
        public string JobName { get; set; }

        [DataMember]
        public string SourceName { get; set; }

        [DataMember]
        public string TargetName { get; set; }
    }
}
