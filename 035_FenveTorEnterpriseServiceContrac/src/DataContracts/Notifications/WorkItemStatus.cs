using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
    /// <summary>
    /// Describes generic status of incremental additions to a long running process
    /// </summary>
    [Serializable]
    public enum WorkItemStatus
    {
        /// <summary>
        /// The item has been processed and execution continues
        /// </summary>
        Progress,
        /// <summary>
        /// The item has been successfully processed
        /// </summary>
        Completed,
        /// <summary>
        /// The item cannot be processed correctly
        /// </summary>
        Failed,
        // Names used by 007 (data layer).
        OK,
        Fail,
        Running,
        Skip,
        Skipped,
        Success,
        Error,
        // Name used by 014 (web application).
        Passed = Success
    }
}
