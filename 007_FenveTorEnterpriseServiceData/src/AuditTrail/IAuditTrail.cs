/*
 * Contract for a component that writes a batch of audit records.
 */
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;

namespace FenveTor.EnterpriseService.Data.AuditTrail
{

    public interface IAuditTrail
    {

        void WriteRecords(List<AuditRecord> auditRecords);

    }

}
