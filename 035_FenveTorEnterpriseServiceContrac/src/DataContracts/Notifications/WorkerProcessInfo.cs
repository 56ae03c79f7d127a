#region USES
using System;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Captures some details about current worker process info
	/// </summary>
	[Serializable]
	public class WorkerProcessInfo
	{
		public string	ExecutionID		{ get; set; }
		public string	ProcessID		{ get; set; }
		public string	ProcessName		{ get; set; }
		public DateTime StartTime		{ get; set; }

		public override string ToString()
		{
			// Renders as name(id), e.g. "svc(1234)"; a null part is left empty, giving "(1234)".
			return string.Format("{0}({1})", ProcessName, ProcessID);
		}
	} 
} 
