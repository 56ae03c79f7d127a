using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
	/// <summary>
	/// The avaiable url based commans (Create, Edit, Retreive, Delete BlueInbox interface).
	/// </summary>
	[Serializable]
	public enum UrlBasedCommands
	{
		/// <summary>
		/// Trigger a particular scheduled task: MoveBlueInboxToArcpoint.
		/// </summary>
		TriggerScheduledTask,
	}
}
