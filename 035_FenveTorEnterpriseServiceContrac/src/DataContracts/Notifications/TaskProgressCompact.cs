#region USES
using System;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Compact version of <see cref="TaskProgressInfo"/>
	/// </summary>
	[Serializable]
	public class TaskProgressCompact
	{
		/// <summary>
		/// Execution ID as string
		/// </summary>
		public string ExecID { get; set; }

		/// <summary>
		/// Informational text [Currently optional]
		/// </summary>
		public string Msg	{ get; set; }

		/// <summary>
		/// Defaults to Submitted when not set. TaskProgressInfo fills ExecID from its Token setter.
		/// </summary>
		public TaskExecutionStatus Status	{ get; set; }

		/// <summary>
		/// Completion percentage by task (Live task info : Only parents are valid)
		/// </summary>
		public int Prct	{ get; set; }

		/// <summary>
		/// Total completed work item count
		/// </summary>
		public int Tc { get; set; }

		public int Pc { get; set; }

		public int Fc { get; set; }
	}
}
