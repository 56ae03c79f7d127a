namespace FenveTor.EnterpriseService.TaskManagement.Contracts.Messages
{
    /// <summary>
    /// Steps of a work item that a modularized task reports to its execution log.
    /// </summary>
    public enum WorkItemEventKind
    {
        Loaded,
        Completed,
        Failed
    }
}
