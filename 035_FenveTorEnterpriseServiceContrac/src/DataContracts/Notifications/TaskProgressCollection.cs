/*
 * Holds a list of task progress entries plus a separate count. The class does not keep the two in
 * step with each other.
 */
#region USES
using System;
using System.Collections.Generic;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Collection holds information for multiple task executions
	/// </summary>
	[Serializable]
	public class TaskProgressCollection
	{
		public TaskProgressCollection()
		{
			this.Notifications = new List<TaskProgressInfo>();
		}

		public List<TaskProgressInfo>	Notifications	{ get; set; }
		/// <summary>
		/// Set by the caller on its own; it is not derived from Notifications.Count.
		/// </summary>
		public int						ActualCount		{ get; set; }
	}
}
