#region USES
using System;
using System.Collections.Generic;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Group of work items execution logs.
	/// </summary>
	[Serializable]
	public class WorkItemExecutionLogCollection
		: List<WorkItemExecutionLog>
	{
	}
}
