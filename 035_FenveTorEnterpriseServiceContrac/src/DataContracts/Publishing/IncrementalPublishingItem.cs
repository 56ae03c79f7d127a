/*
 * Pairs an item id with a name; both are public fields, which the data contract serializer handles
 * like properties.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public class IncrementalPublishingItem
    {
        [DataMember]
        public string ItemId;

        [DataMember]
        public string Name;
    }
}
