/*
 * Forwards each execution-store call to a persistent queue DAO. Most methods make exactly one DAO
 * call; counter updates may add a second call, and work items pick their DAO event by kind. The
 * class holds no state beyond the DAO, and the engine builds a new instance each time it needs
 * one.
 */
using System;
using System.Threading;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.Data.PersistentQueue;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages.WorkItems;

namespace FenveTor.EnterpriseService.TaskManagement.Data
{
    /// <summary>
    /// Records executions in the persistent request queue (BCRequestQueue, BCExecutionLog,
    /// BCPerformanceMeasure) through <see cref="DbPersistentQueueDao"/>.
    /// </summary>
    internal sealed class QueueExecutionStore : IExecutionStore
    {
        public QueueExecutionStore(DbPersistentQueueDao dao)
        {
            Dao = dao;
        }

        /// <summary>
        /// Public so the engine can reach DAO operations the interface lacks, such as peeking a
        /// queued request or reading history.
        /// </summary>
        public DbPersistentQueueDao Dao { get; private set; }

        public void QueueRequest(DbTaskRequestDto request, TaskToken token, string description, int requestedUserID, string requestedMachineName)
        {
            Dao.QueueRequest(request, token, description, requestedUserID, requestedMachineName);
        }

        public void TaskStarted(TaskToken token, string message)
        {
            Dao.RaiseTaskStarted(token, message);
        }

        public void TaskCompleted(TaskToken token, string message, TaskExecutionStatus status)
        {
            Dao.RaiseTaskCompleted(token, message, status);
        }

        public void UpdatePercentage(TaskToken token, int percentage, string message)
        {
            Dao.UpdateProgressPercentage(token, percentage, message);
        }

        public void UpdateCounters(TaskToken token, int totalCount, int passedCount, int failedCount, string message)
        {
            // The DAO counter update takes no message, so a non-null message is raised as a
            // separate activity message after the counters; with null, no activity message is
            // raised.
            Dao.UpdateProgressCounters(token, totalCount, passedCount, failedCount);
            if (message != null)
                Dao.RaiseTaskActivityMessage(token, message);
        }

        public void ActivityMessage(TaskToken token, string message)
        {
            Dao.RaiseTaskActivityMessage(token, message);
        }

        public void UpdateOutput(TaskToken token, object payload)
        {
            Dao.UpdateOutput(token, payload);
        }

        public void WorkItem(TaskToken token, WorkItemEventKind kind, WorkItemMessage item)
        {
            // Loaded and Completed have their own DAO events; every other WorkItemEventKind is
            // recorded as a failed work item. All five item fields are passed through unchanged.
            switch (kind)
            {
                case WorkItemEventKind.Loaded:
                    Dao.RaiseWorkItemLoaded(token, item.WorkItemID, item.Description, item.Status, item.Details, item.Message);
                    break;
                case WorkItemEventKind.Completed:
                    Dao.RaiseWorkItemCompleted(token, item.WorkItemID, item.Description, item.Status, item.Details, item.Message);
                    break;
                default:
                    Dao.RaiseWorkItemFailed(token, item.WorkItemID, item.Description, item.Status, item.Details, item.Message);
                    break;
            }
        }

        public void PerformanceMonitored(TaskToken token, string moduleName, long elapsedMs)
        {
            // The managed id of the reporting thread goes along as text with the module name and
            // the elapsed milliseconds.
            Dao.RaisePerformanceMonitored(token, moduleName, Thread.CurrentThread.ManagedThreadId.ToString(), elapsedMs);
        }

        public TaskProgressInfo GetState(TaskToken token)
        {
            return Dao.GetRequestState(token);
        }

        /// <summary>
        /// payloadType is passed through as given; reading the stored output back as that type is
        /// left to the DAO.
        /// </summary>
        public object GetOutput(TaskToken token, Type payloadType)
        {
            return Dao.GetOutput(token, payloadType);
        }
    }
}
