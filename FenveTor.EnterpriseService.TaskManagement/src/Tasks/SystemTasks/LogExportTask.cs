/*
 * Reads the work item log of the execution named in the input, turns it into CSV rows and delivers
 * them through ExportSupport as a file plus an alert of type LogTaskDetailsExported.
 */
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks
{
    /// <summary>
    /// Exports the work item log of one task execution to a file and alerts the requester.
    /// </summary>
    [TaskDefinition("ES.System.LogExportTask", typeof(LogExportInput))]
    public sealed class LogExportTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (LogExportInput)context.InputPayload;

            context.Progress.ReportProgress(10, "Reading the execution log...");
            var log = TaskExecution.Engine.GetWorkItemLogs(input.ExecID, null, false, -1, -1);

            context.Progress.ReportProgress(50, string.Format("Writing {0} log entries...", log.Items.Count));
            // The header row comes first and each log item adds one row after it; the seven values
            // per item must stay in the same order as the header names.
            var rows = new[] { new[] { "Time", "Item", "Description", "State", "Message", "Error", "Error type" } }
                .Concat(log.Items.Select(p => new[] { p.LogTimeString, p.ItemID, p.Description, p.Status, p.Msg, p.ExceptionMessage, p.ExceptionType }));

            ExportSupport.Deliver(input, input.ExportPath, AlertType.LogTaskDetailsExported, ExportSupport.ToCsv(rows));
            context.Progress.ReportProgress(100, string.Format("Log exported to: {0}", input.ExportPath));
        }
    }
}
