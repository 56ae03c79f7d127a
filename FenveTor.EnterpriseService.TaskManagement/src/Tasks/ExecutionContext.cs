using System;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages.WorkItems;
using FenveTor.EnterpriseService.TaskManagement.Data;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks
{
    /// <summary>
    /// What a task runs with: its execution token, its input, its output slot and its progress
    /// channel.
    /// </summary>
    public class ExecutionContext
    {
        public ExecutionContext(TaskToken execState, TaskInputBase inputPayload, ITaskProgress progress)
        {
            ExecState = execState;
            InputPayload = inputPayload;
            Progress = progress;
        }

        public TaskToken ExecState { get; private set; }

        public TaskInputBase InputPayload { get; private set; }

        public object OutputPayload { get; set; }

        public ITaskProgress Progress { get; private set; }

        /// <summary>
        /// Writes a work item step to the execution log of this execution.
        /// </summary>
        internal void ReportWorkItem(WorkItemEventKind kind, WorkItemBase workItem)
        {
            var progress = Progress as TaskProgress;
            if (progress == null)
                return;

            progress.Store.WorkItem(ExecState, kind, new WorkItemMessage
            {
                WorkItemID = workItem.WorkItemID,
                Description = workItem.Description,
                Status = workItem.Status.ToString(),
                Details = workItem.StatusDetails,
                Message = string.Format("{0}: {1}", workItem.Description, kind)
            });
        }

        internal void ReportPerformance(string moduleName, long elapsedMs)
        {
            var progress = Progress as TaskProgress;
            if (progress != null)
                progress.Store.PerformanceMonitored(ExecState, moduleName, elapsedMs);
        }
    }

    /// <summary>
    /// Context for a task run in the calling process outside the queue: a fresh token and a
    /// progress channel that keeps the reports in memory.
    /// </summary>
    public class CustomExecutionContext : ExecutionContext
    {
        public CustomExecutionContext(TaskInputBase inputPayload)
            : this(new TaskToken(Guid.NewGuid().ToString("N"), DateTime.UtcNow), inputPayload)
        {
        }

        private CustomExecutionContext(TaskToken token, TaskInputBase inputPayload)
            : base(token, inputPayload, CreateProgress(token, inputPayload))
        {
        }

        private static TaskProgress CreateProgress(TaskToken token, TaskInputBase inputPayload)
        {
            var store = new VolatileExecutionStore();
            store.QueueRequest(new DbTaskRequestDto(null, inputPayload.UniqueInputID, null), token, inputPayload.Description, inputPayload.RequestedByUserID, inputPayload.RequestedFromMachine);
            return new TaskProgress(token, store);
        }
    }
}
