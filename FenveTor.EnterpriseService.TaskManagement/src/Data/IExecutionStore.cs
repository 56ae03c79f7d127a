/*
 * Records the life of one execution, keyed by its TaskToken: the request is queued first, then
 * started, updated with progress, counters, messages and work items while it runs, given an
 * output, and finally completed. State and output are read back by the same token. One
 * implementation forwards each call to the persistent queue DAO; the other keeps everything in
 * memory.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages.WorkItems;

namespace FenveTor.EnterpriseService.TaskManagement.Data
{
    /// <summary>
    /// Where the engine records a request, its status, progress, work items and output: the
    /// persistent queue of the configuration database, or memory for volatile requests.
    /// </summary>
    internal interface IExecutionStore
    {
        /// <summary>
        /// Must come first for a token: the in-memory store has no record until this runs, so
        /// earlier updates for that token are dropped.
        /// </summary>
        void QueueRequest(DbTaskRequestDto request, TaskToken token, string description, int requestedUserID, string requestedMachineName);

        void TaskStarted(TaskToken token, string message);

        /// <summary>
        /// The status must be a completed one; the in-memory store throws ArgumentException for any
        /// other.
        /// </summary>
        void TaskCompleted(TaskToken token, string message, TaskExecutionStatus status);

        void UpdatePercentage(TaskToken token, int percentage, string message);

        void UpdateCounters(TaskToken token, int totalCount, int passedCount, int failedCount, string message);

        void ActivityMessage(TaskToken token, string message);

        void UpdateOutput(TaskToken token, object payload);

        void WorkItem(TaskToken token, WorkItemEventKind kind, WorkItemMessage item);

        void PerformanceMonitored(TaskToken token, string moduleName, long elapsedMs);

        TaskProgressInfo GetState(TaskToken token);

        object GetOutput(TaskToken token, Type payloadType);
    }
}
