/*
 * Describes one sort key for audit record queries: the AuditRecordProperty to order by, and
 * whether the order is ascending (IsAsc true) or descending.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail
{
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class AuditRecordOrderDefinition
    {
        [DataMember]
        public Boolean IsAsc { get; set; }

        [DataMember]
        public AuditRecordProperty Property { get; set; }
    }
}
