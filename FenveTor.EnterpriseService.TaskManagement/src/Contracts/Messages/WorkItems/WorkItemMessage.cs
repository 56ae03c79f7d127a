namespace FenveTor.EnterpriseService.TaskManagement.Contracts.Messages.WorkItems
{
    /// <summary>
    /// One execution log entry of a work item (a row of BCExecutionLog).
    /// </summary>
    public class WorkItemMessage
    {
        public string WorkItemID { get; set; }

        public string Description { get; set; }

        public string Status { get; set; }

        public string Details { get; set; }

        public string Message { get; set; }
    }
}
