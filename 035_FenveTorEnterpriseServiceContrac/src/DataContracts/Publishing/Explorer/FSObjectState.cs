using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer
{
	/// <summary>
	/// Contains information about a file or folder for incremental publishing.
	/// </summary>
	[Serializable]
	public class FSObjectState
	{
		/// <summary>
		/// Gets or sets the DMS file global ID.
		/// </summary>
		public string GlobalID { get; set; }

		/// <summary>
		/// Gets or sets the DMS file revision ID.
		/// </summary>
		public string RevisionNumber { get; set; }

		/// <summary>
		/// Gets or sets the DMS file modified date and time.
		/// </summary>
		public DateTime Modified { get; set; }

		/// <summary>
		/// Gets or sets the date and time when the FileTracker database was updated for this file.
		/// </summary>
		public DateTime FTUpdated { get; set; }
    }

}
