/*
 * Describes one audit action type as a WCF data contract, pairing its AuditActionType with a text
 * Description and an Enabled flag.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail
{
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class AuditAction
    {
        [DataMember]
        public AuditActionType AuditActionType { get; set; }

        [DataMember]
        public String Description { get; set; }

        [DataMember]
        public Boolean Enabled { get; set; }
    }
}
