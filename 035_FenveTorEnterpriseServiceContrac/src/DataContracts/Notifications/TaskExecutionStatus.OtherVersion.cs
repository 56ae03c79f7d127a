using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
    /// <summary>
    /// Kind of work to be delegated to a background task (only shared bits are reflected here)
    /// </summary>
    [Serializable]
    public enum TaskExecutionStatus
    {
        /// <summary>
        /// The task has been created in memory but has not been started yet
        /// </summary>
        Queued,
        /// <summary>
        /// The task has been started but is still running
        /// </summary>
        Started,
        /// <summary>
        /// The task execution has been aborted
        /// </summary>
        Aborted,
        /// <summary>
        /// Task is complete normally
        /// </summary>
        Finished,
        /// <summary>
        /// Task completed in a state of failure
        /// </summary>
        Failed,
    }
}
