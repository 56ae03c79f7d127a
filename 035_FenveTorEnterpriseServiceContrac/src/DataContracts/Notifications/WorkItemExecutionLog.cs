/*
 * Records one work item's outcome within an execution: text status and typed state, messages,
 * exception details and context.
 */
#region USES
using System;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	[Serializable]
	public class WorkItemExecutionLog
	{
		public string				ExecID			{ get; set; }

		public DateTime				LogTime			{ get; set; }

		/// <summary>
		/// Computed on each read and not stored, so after binary serialization it is recomputed on
		/// the receiving machine. ToLocalTime treats an Unspecified LogTime as UTC and leaves a
		/// Local one unchanged.
		/// </summary>
		public string				LogTimeString
		{
			get { return (LogTime.ToLocalTime().ToLongTimeString()); }
		}
		
		public string				ItemID			{ get; set; }
		
		public string				Description		{ get; set; }
		
		public string				Status			{ get; set; }
		
		public string				Msg				{ get; set; }
		
		public string				ExceptionMessage { get; set; }
		
		public string				ContextData     { get; set; }
		
		public string				LocalizedMessage { get; set; }
		
		/// <summary>
		/// Full type name for exception
		/// </summary>
		public string ExceptionType { get; set; }

		public WorkItemStatus State { get; set; }
	}
}
