using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Alerts
{
	/// <summary>
	/// The numbering starts at 1, so a zero AlertType matches no defined kind.
	/// </summary>
	[Serializable]
	public enum AlertType
	{
		/// <summary>
		/// Data exported attachment alert delivery (raw data templates subsystem).
		/// </summary>
		DataExported = 1,

		/// <summary>
		/// Forms ownership taken (electronic forms completed and deposited by the form owner).
		/// </summary>
		LayoutsOwnershipTaken = 2,

		/// <summary>
		/// Audit data exported attachment alert delivery (Publishing2 Jobs Log).
		/// </summary>
		AuditDataExported = 3,

		/// <summary>
		/// Log details of completed task sent to UI.
		/// </summary>
		LogTaskDetailsExported = 4,
		// Used by 007 (default alert type).
		Info = 0,
		// Names used by 014 (export download handler).
		Task = 5,
		AuditExportCompleted = AuditDataExported,
		LogExportCompleted = LogTaskDetailsExported,
		// Names the DMS Explorer module (008) uses.
		DataExportNotification = DataExported,
	}
}
