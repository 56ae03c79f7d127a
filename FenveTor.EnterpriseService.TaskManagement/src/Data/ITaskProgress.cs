namespace FenveTor.EnterpriseService.TaskManagement.Data
{
    /// <summary>
    /// Progress channel of a running task: percentage or item counters, messages, and the
    /// cancellation flag the task polls.
    /// </summary>
    public interface ITaskProgress
    {
        bool CancellationPending { get; }

        void ReportProgress(int percentage, string message = null);

        void ReportProgress(int totalCount, int passedCount, int failedCount, string message);

        void ReportMessage(string message);
    }
}
