using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;

namespace FenveTor.EnterpriseService.TaskManagement.TaskModels
{
    /// <summary>
    /// State of an execution kept in memory (volatile requests and in-process runs).
    /// </summary>
    public class TaskExecutionRecord
    {
        public TaskExecutionRecord(TaskProgressInfo progress)
        {
            Progress = progress;
        }

        public TaskProgressInfo Progress { get; private set; }

        public object Output { get; set; }
    }
}
