#region USES
using System;
using System.Runtime.Serialization;

#endregion



namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Story
	/// -----
	///   explorer gets statuses
	///    <br/>
	///   scheduler success
	///    <br/>
	///   scheduler fails
	///    <br/>
	///   importexport fails but that is imperative
	///    <br/>
	/// </summary>
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
	[Serializable]
	public enum TaskExecutionStatus
	{
		/// <summary>
		/// Numeric values follow declaration order from 0, so Submitted is the default; add new
		/// members only at the end to keep existing numeric values.
		/// </summary>
		[EnumMember]
		Submitted,

		[EnumMember]
		Queued,

		[EnumMember]
		Running,

		[EnumMember]
		Finished,

		[EnumMember]
		Aborted,

		[EnumMember]
		Failed,

        [EnumMember]
        PartiallyFailed,

		// Of the other version (TaskExecutionStatus.OtherVersion.cs): the task has been started but is still running.
		[EnumMember]
		Started,

		// Names other parts use for the same states.
		Succeeded = Finished,
		Success = Finished,

		// States of the persistent request queue, stored by name in BCREQUESTQUEUE.ItemState.
		// Numbered after Started: following the aliases above they would repeat Aborted, Failed...
		PENDING = Started + 1,
		EXECUTING,
		PAUSED,
		ABORTING,
		DEAD
	}
}
