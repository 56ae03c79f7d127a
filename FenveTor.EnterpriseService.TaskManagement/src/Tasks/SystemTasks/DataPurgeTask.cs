/*
 * Reads the saved purge settings, or defaults when none are saved, and deletes old alerts,
 * publishing queue entries, task logs and task requests in that order, then clears the event log
 * when interval purging is set, reporting a percentage before each step.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions;
using FenveTor.EnterpriseService.Data.Alerts;
using FenveTor.EnterpriseService.Data.PersistentQueue;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.Data.UserPreferences;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks
{
    /// <summary>
    /// Purges old alerts, publishing queue entries, task requests and logs, and the event log,
    /// as the saved <see cref="DataPurgeSpecification"/> says.
    /// </summary>
    [TaskDefinition("ES.System.DataPurgeTask", typeof(DataPurgeTaskInput))]
    public sealed class DataPurgeTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            // The output starts as failed, so a step that throws leaves Succeeded false; it is
            // replaced by a succeeded output only after every step has run.
            context.OutputPayload = new DataPurgeTaskOutput { Succeeded = false };

            // The settings are stored under the type's name; a missing entry falls back to a new
            // default specification.
            var spec = PersistanceHelper.GetDao<DbUserPreferencesDao>().GetGlobalSettings<DataPurgeSpecification>(typeof(DataPurgeSpecification).Name)
                ?? new DataPurgeSpecification();

            context.Progress.ReportProgress(10, "Purging alerts...");
            PersistanceHelper.GetDao<DbAlertDao>().BulkDelete(spec.Alert);

            context.Progress.ReportProgress(30, "Purging the publishing queue...");
            PersistanceHelper.GetDao<DbPublishingQueueDao>().BulkDelete(spec.PublishQueue);

            context.Progress.ReportProgress(50, "Purging task execution logs...");
            var queueDao = PersistanceHelper.GetDao<DbPersistentQueueDao>();
            // The same task-log settings drive both deletes, the logs first and then the requests.
            queueDao.BulkDeleteLogs(spec.TaskExecutionLogs);
            queueDao.BulkDeleteRequests(spec.TaskExecutionLogs);

            // The event log can only be cleared as a whole; it is when interval purging is set.
            if (spec.EventLogs != null && spec.EventLogs.FrquencyKind == PurgeFrequenceKind.IntervalPurge && spec.EventLogs.Threshold > 0)
            {
                context.Progress.ReportProgress(80, "Purging the event log...");
                BCEvents.DeleteLogsBefore();
            }

            context.OutputPayload = new DataPurgeTaskOutput { Succeeded = true };
            context.Progress.ReportProgress(100, "Purge completed.");
        }
    }
}
