using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;

namespace FenveTor.EnterpriseService.Data.AuditTrail
{
    /// <summary>
    /// Collects audit records and hands them to an audit trail store on Commit.
    /// </summary>
    public class AuditTrailManager
    {
        private readonly List<AuditRecord> _records = new List<AuditRecord>();

        public void AppendRecord(AuditRecord record)
        {
            lock (_records)
            {
                _records.Add(record);
            }
        }

        /// <summary>
        /// Writes the collected records to the store and starts a new collection; with nothing
        /// collected the store is not called.
        /// </summary>
        public void Commit(IAuditTrail auditTrail)
        {
            List<AuditRecord> records;
            lock (_records)
            {
                if (_records.Count == 0)
                    return;
                records = new List<AuditRecord>(_records);
                _records.Clear();
            }
            auditTrail.WriteRecords(records);
        }
    }
}
