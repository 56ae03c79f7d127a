/*
 * Progress channel handed to a running task for one token: each report is written to the execution
 * store first and then slides the task's lifetime with status EXECUTING and the same message.
 * Cancellation is a one-way flag set from another thread and polled by the task.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.ServerUtility.Supports;

namespace FenveTor.EnterpriseService.TaskManagement.Data
{
    /// <summary>
    /// Progress channel of one execution: each report is written to the execution's store and
    /// slides the task's lifetime in <see cref="TaskLifetime"/>.
    /// </summary>
    internal sealed class TaskProgress : ITaskProgress
    {
        /// <summary>
        /// volatile because Cancel runs on a caller's thread while the task's worker thread reads
        /// CancellationPending; once set, nothing clears it.
        /// </summary>
        private volatile bool _cancellationPending;

        public TaskProgress(TaskToken token, IExecutionStore store)
        {
            Token = token;
            Store = store;
        }

        public TaskToken Token { get; private set; }

        public IExecutionStore Store { get; private set; }

        public bool CancellationPending
        {
            get { return _cancellationPending; }
        }

        public void Cancel()
        {
            _cancellationPending = true;
        }

        public void ReportProgress(int percentage, string message = null)
        {
            // Store first, then lifetime: if the store call throws, the lifetime is not slid.
            Store.UpdatePercentage(Token, percentage, message);
            Slide(TaskExecutionStatus.EXECUTING, message);
        }

        public void ReportProgress(int totalCount, int passedCount, int failedCount, string message)
        {
            Store.UpdateCounters(Token, totalCount, passedCount, failedCount, message);
            Slide(TaskExecutionStatus.EXECUTING, message);
        }

        public void ReportMessage(string message)
        {
            Store.ActivityMessage(Token, message);
            Slide(TaskExecutionStatus.EXECUTING, message);
        }

        /// <summary>
        /// Public so the engine can slide once more with the final status and message after
        /// TaskCompleted; the report methods always pass EXECUTING.
        /// </summary>
        public void Slide(TaskExecutionStatus status, string message)
        {
            TaskLifetime.Manager.SlideTaskLifetime(new TaskProgressCompact { ExecID = Token.ExecutionID, Status = status, Msg = message });
        }
    }
}
