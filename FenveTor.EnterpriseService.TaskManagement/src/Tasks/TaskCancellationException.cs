using System;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks
{
    /// <summary>
    /// Thrown by a task that stops because its cancellation was requested; the engine ends the
    /// execution as aborted rather than failed.
    /// </summary>
    [Serializable]
    public class TaskCancellationException : Exception
    {
        public TaskCancellationException()
            : base("The task execution was cancelled.")
        {
        }

        public TaskCancellationException(string message)
            : base(message)
        {
        }
    }
}
