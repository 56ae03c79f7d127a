/*
 * Keeps each execution as a TaskExecutionRecord in a concurrent dictionary keyed by execution id,
 * compared without regard to case. QueueRequest creates the record. Each later update looks it up
 * and, if found, applies its change under a lock on that record and stamps LastUpdated, so updates
 * for unknown tokens are silently dropped. Reads take a copy under the same lock. Records are
 * never removed here.
 */
using System;
using System.Collections.Concurrent;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages.WorkItems;
using FenveTor.EnterpriseService.TaskManagement.TaskModels;

namespace FenveTor.EnterpriseService.TaskManagement.Data
{
    /// <summary>
    /// Keeps executions in memory: volatile requests (which must run before a configuration
    /// database exists, e.g. its creation) and tasks run in process. The state lives as long as
    /// the process.
    /// </summary>
    internal sealed class VolatileExecutionStore : IExecutionStore
    {
        private readonly ConcurrentDictionary<string, TaskExecutionRecord> _records =
            new ConcurrentDictionary<string, TaskExecutionRecord>(StringComparer.OrdinalIgnoreCase);

        public bool Contains(TaskToken token)
        {
            // Checks for null so any token can be asked about; the other members use
            // token.ExecutionID directly and fail on a null token or id.
            return token != null && token.ExecutionID != null && _records.ContainsKey(token.ExecutionID);
        }

        public void QueueRequest(DbTaskRequestDto request, TaskToken token, string description, int requestedUserID, string requestedMachineName)
        {
            // Only the task code of the request is kept; its input bytes are ignored. FinishedAt
            // starts at DateTime.MinValue until TaskCompleted sets it.
            var progress = new TaskProgressInfo
            {
                Token = token,
                ExecID = token.ExecutionID,
                TaskCode = request.TaskCode,
                Description = description,
                InitiatedFrom = requestedMachineName,
                Status = TaskExecutionStatus.PENDING,
                LastUpdated = DateTime.UtcNow,
                FinishedAt = DateTime.MinValue,
            };
            // The indexer replaces any record with the same id, resetting it to PENDING.
            _records[token.ExecutionID] = new TaskExecutionRecord(progress);
        }

        public void TaskStarted(TaskToken token, string message)
        {
            Update(token, p =>
            {
                p.Status = TaskExecutionStatus.EXECUTING;
                p.StartedAt = DateTime.UtcNow;
                p.Msg = message;
            });
        }

        public void TaskCompleted(TaskToken token, string message, TaskExecutionStatus status)
        {
            // Any status that IsCompleted rejects throws before the record is touched.
            if (!status.IsCompleted())
                throw new ArgumentException(string.Format("The state {0} is invalid.", status), "status");

            Update(token, p =>
            {
                p.Status = status;
                p.FinishedAt = DateTime.UtcNow;
                p.Msg = message;
            });
        }

        public void UpdatePercentage(TaskToken token, int percentage, string message)
        {
            Update(token, p =>
            {
                // The percentage is capped only from above: 150 becomes 100, while a negative
                // percentage is stored as it is.
                p.Prct = Math.Min(100, percentage);
                p.Msg = message;
            });
        }

        public void UpdateCounters(TaskToken token, int totalCount, int passedCount, int failedCount, string message)
        {
            Update(token, p =>
            {
                // Derived from done items with integer division, clamped to 0..100: total 8,
                // passed 3, failed 1 gives 100*4/8 = 50; total 3 with 1 done gives 33. A total of
                // zero or less gives 0.
                p.Prct = totalCount > 0 ? Math.Max(0, Math.Min(100, 100 * (passedCount + failedCount) / totalCount)) : 0;
                // A negative total leaves the previous counts in place; only Prct is reset to 0.
                if (totalCount >= 0)
                {
                    p.Tc = totalCount;
                    p.Pc = passedCount;
                    p.Fc = failedCount;
                }
                // A null message keeps the previous one, unlike UpdatePercentage, which overwrites
                // it with null.
                if (message != null)
                    p.Msg = message;
            });
        }

        public void ActivityMessage(TaskToken token, string message)
        {
            Update(token, p => p.Msg = message);
        }

        public void UpdateOutput(TaskToken token, object payload)
        {
            TaskExecutionRecord record;
            // Output is set directly on the record, so LastUpdated does not change.
            if (_records.TryGetValue(token.ExecutionID, out record))
                record.Output = payload;
        }

        public void WorkItem(TaskToken token, WorkItemEventKind kind, WorkItemMessage item)
        {
            // Only the work item's message is kept; the kind and the other item fields are
            // dropped.
            Update(token, p => p.Msg = item.Message);
        }

        /// <summary>
        /// Measurements are not kept in memory.
        /// </summary>
        public void PerformanceMonitored(TaskToken token, string moduleName, long elapsedMs)
        {
        }

        public TaskProgressInfo GetState(TaskToken token)
        {
            TaskExecutionRecord record;
            // An unknown token reads as a new PENDING state with no other fields set, not as an
            // error.
            if (!_records.TryGetValue(token.ExecutionID, out record))
                return new TaskProgressInfo { Status = TaskExecutionStatus.PENDING };

            lock (record)
            {
                // Taken under the same lock the updates use, so the copy never reflects a
                // half-applied change.
                return record.Progress.Copy();
            }
        }

        public object GetOutput(TaskToken token, Type payloadType)
        {
            TaskExecutionRecord record;
            // Returns null when there is no record, no output, or output of another type;
            // IsInstanceOfType is false for null.
            if (_records.TryGetValue(token.ExecutionID, out record) && payloadType.IsInstanceOfType(record.Output))
                return record.Output;
            return null;
        }

        private void Update(TaskToken token, Action<TaskProgressInfo> change)
        {
            TaskExecutionRecord record;
            if (!_records.TryGetValue(token.ExecutionID, out record))
                return;

            // Locking the record serialises the changes to one execution while other executions
            // update freely.
            lock (record)
            {
                change(record.Progress);
                record.Progress.LastUpdated = DateTime.UtcNow;
            }
        }
    }
}
