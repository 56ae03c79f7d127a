/*
 * Carries a list of publish units and a flag for whether the batch goes on after a unit fails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public class BatchPublishData
    {
        public BatchPublishData()
        {
            // Only direct construction runs this; deserialization skips constructors.
            Units = new List<BatchPublishUnit>();
            ContinueOnFail = false;
        }

        [DataMember]
        public List<BatchPublishUnit> Units { get; set; }

        [DataMember]
        public bool ContinueOnFail { get; set; }
    }
}
