/*
 * Tests the audit-trail manager and the work-item log table. The manager gathers appended
 * AuditRecords and gives them to an IAuditTrail as one list on Commit. The local Store keeps each
 * list it receives as one entry, so its count is the number of writes. WorkItemLogTable builds one
 * DataTable row per AddDocumentRow call, filling status and exception columns from the call's
 * arguments.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Data.PersistentQueue;
using Xunit;

namespace Enterprise.Tests.EnterpriseServiceData
{
    public class CollectorTests
    {
        /// <summary>
        /// Keeps each batch in memory instead of persisting it, so a test can count calls through
        /// Writes.Count.
        /// </summary>
        private class Store : IAuditTrail
        {
            public readonly List<List<AuditRecord>> Writes = new List<List<AuditRecord>>();

            public void WriteRecords(List<AuditRecord> auditRecords) => Writes.Add(auditRecords);
        }

        /// <summary>
        /// Commit hands the collected records to the store once; with nothing collected the store
        /// is not called.
        /// </summary>
        [Fact]
        public void AuditTrailManagerCommitsCollectedRecordsOnce()
        {
            var store = new Store();
            var manager = new AuditTrailManager();
            manager.AppendRecord(new AuditRecord(AuditActionType.Custom, "repo", null, "a"));
            manager.AppendRecord(new AuditRecord(AuditActionType.Custom, "repo", null, "b"));

            manager.Commit(store);
            // The records were handed over by the first commit, so this call has nothing to write;
            // Assert.Single on Writes shows that it made no call.
            manager.Commit(store);

            Assert.Single(store.Writes);
            // The ActionArg1 values come back in append order, so the batch keeps the order of
            // AppendRecord calls.
            Assert.Equal(new[] { "a", "b" }, store.Writes[0].ConvertAll(r => r.ActionArg1));
        }

        /// <summary>
        /// A failed document's row carries the Fail status and the exception's diagnosis.
        /// </summary>
        [Fact]
        public void WorkItemLogRowsCarryStatusAndFailure()
        {
            var table = new WorkItemLogTable();
            var requestId = Guid.NewGuid().ToString();

            // Row 0 passes true and no exception, and row 1 passes false with an exception, so the
            // checks below cover both outcomes.
            table.AddDocumentRow(requestId, "D1", "Doc one", true, string.Empty);
            table.AddDocumentRow(requestId, "D2", "Doc two", false, string.Empty, new InvalidOperationException("locked"));

            Assert.Equal("OK", table.Table.Rows[0]["Status"]);
            // With no exception the column holds DBNull, not an empty string.
            Assert.Equal(DBNull.Value, table.Table.Rows[0]["ExceptionType"]);
            Assert.Equal("Fail", table.Table.Rows[1]["Status"]);
            // Contains is used, so the check holds whether the column keeps the short or the full
            // type name.
            Assert.Contains("InvalidOperationException", (string)table.Table.Rows[1]["ExceptionType"]);
            Assert.Contains("locked", (string)table.Table.Rows[1]["LocalizedMessage"]);
        }
    }
}
