/*
 * Reads the whole audit trail page by page into memory, turns it into CSV rows under a header row
 * and hands the text to ExportSupport.Deliver with the export path and the audit-export alert
 * type, reporting progress after each page and at the end.
 */
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.ServerUtility.Persistance;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks
{
    /// <summary>
    /// Exports the audit trail to a file and alerts the requester.
    /// </summary>
    [TaskDefinition("ES.System.AuditExportTask", typeof(AuditExportInput))]
    public sealed class AuditExportTask : TaskBase
    {
        private const int PageSize = 1000;

        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (AuditExportInput)context.InputPayload;
            var dao = PersistanceHelper.GetDao<DbAuditTrailDao>();

            var records = new List<AuditRecord>();
            int totalCount;
            do
            {
                if (CancellationPending)
                    throw new TaskCancellationException();

                // The offset is the number of records read so far, so pages follow on from each
                // other, and totalCount is read again with each page. E.g. 2500 records are read
                // as pages at offsets 0, 1000 and 2000, reported as 1000, 2000 and 2500 of 2500.
                var page = dao.GetAuditRecords(records.Count, PageSize, null, null, null, null, null, null, null, null, null, null, out totalCount);
                // An empty page ends the loop even when fewer than totalCount records were read,
                // so the loop cannot keep asking for the same offset.
                if (page.Count == 0)
                    break;
                records.AddRange(page);
                context.Progress.ReportProgress(totalCount, records.Count, 0, "Reading the audit trail...");
            }
            while (records.Count < totalCount);

            // Dates use the "u" universal sortable format, and each record's columns follow the
            // header's order.
            var rows = new[] { new[] { "Date", "Action", "Repository", "Context", "User", "User full name", "Object ID", "Object name", "Object path", "Revision", "Argument 1", "Argument 2", "Argument 3" } }
                .Concat(records.Select(p => new[] { p.ActionDate.ToString("u"), p.Action, p.RepositoryName, p.Context, p.UserName, p.UserFullName, p.ObjectID, p.ObjectName, p.ObjectPath, p.ObjectRevision, p.ActionArg1, p.ActionArg2, p.ActionArg3 }));

            ExportSupport.Deliver(input, input.ExportPath, AlertType.AuditDataExported, ExportSupport.ToCsv(rows));
            context.Progress.ReportProgress(100, string.Format("Audit trail exported to: {0}", input.ExportPath));
        }
    }
}
