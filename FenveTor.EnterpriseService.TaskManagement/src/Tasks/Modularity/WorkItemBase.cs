using System;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity
{
    public enum WorkItemStatus
    {
        Pending,
        Succeeded,
        Failed,
        // Name the Explorer target adapter (008) uses for Succeeded.
        Success = Succeeded
    }

    /// <summary>
    /// One unit of work of a modularized task: the provider module creates it, the processing
    /// modules handle it in turn and the finalizer modules close it.
    /// </summary>
    public abstract class WorkItemBase
    {
        protected WorkItemBase(object data)
        {
            Data = data;
            WorkItemID = Guid.NewGuid().ToString("N");
            Status = WorkItemStatus.Pending;
        }

        public string WorkItemID { get; private set; }

        public object Data { get; private set; }

        public WorkItemStatus Status { get; set; }

        /// <summary>
        /// Error text of a failed item.
        /// </summary>
        public string StatusDetails { get; set; }

        /// <summary>Adds a line to StatusDetails (used by 008's modules).</summary>
        public void AppendComment(string comment)
        {
            StatusDetails = string.IsNullOrEmpty(StatusDetails) ? comment : StatusDetails + Environment.NewLine + comment;
        }

        public string Description
        {
            get { return GetWorkItemDescription(); }
        }

        protected virtual string GetWorkItemDescription()
        {
            return Data == null ? string.Empty : Data.ToString();
        }
    }
}
