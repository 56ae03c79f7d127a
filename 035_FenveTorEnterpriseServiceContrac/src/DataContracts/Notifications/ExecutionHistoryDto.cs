/*
 * Records one request of a task execution: its token, when it was requested, by whom, and its
 * status.
 */
#region USES
using System;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Information about single execution
	/// </summary>
	[Serializable]
	public class ExecutionHistoryDto
    {
        public string ExecToken { get; set; }
        public DateTime RequestedAt { get; set; }
        public TaskExecutionStatus Status { get; set; }
        public string RequestedBy { get; set; }
    }
}
