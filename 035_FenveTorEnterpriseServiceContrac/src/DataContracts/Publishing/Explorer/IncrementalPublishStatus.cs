using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer
{
	/// <summary>
	/// Summarizes the sync status of an incremental publishing job.
	/// </summary>
	[Serializable]
	[DataContract(Name = "IncrementalPublishStatus.cs", Namespace = Constants.Namespace)]
	public sealed class IncrementalPublishStatus
	{
		/// <summary>
		/// No defaults are needed: counts start at zero and LastSynchronized at null.
		/// </summary>
		public IncrementalPublishStatus()
		{
			this.OnDeserializing();
		}

		#region Event Handlers

		[OnDeserializing]
		void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}

		/// <summary>
		/// Empty callback, kept as the place for future defaults.
		/// </summary>
		private void OnDeserializing()
		{
			
		}
		
		#endregion


		#region Properties

		/// <summary>
		/// Gets or sets the date and time when the last full synchornization for this job completed.
		/// </summary>
		[DataMember]
		public DateTime? LastSynchronized { get; set; }

		/// <summary>
		/// Gets or sets the number of queue items that are in the pending state.
		/// </summary>
		[DataMember]
		public int NumberOfPendingItems { get; set; }
 
		/// <summary>
		/// Gets or sets the number of queue items that are in the retry state.
		/// </summary>
		[DataMember]
		public int NumberOfRetryItems { get; set; }

		/// <summary>
		/// Gets or sets the number of files that are being watched by this job.
		/// </summary>
		[DataMember]
		public int NumberOfItemsInScope { get; set; }

		/// <summary>
		/// Gets or sets the end timestamp from import ledger table.
		/// </summary>
		[DataMember]
		public long ImportCompletedUntil { get; set; }

		/// <summary>
		/// Gets or sets whether all data is imported when synchronization has started.
		/// </summary>
		[DataMember]
		public bool AllDataImported { get; set; }

		/// <summary>
		/// Gets or sets the start timestamp from import ledger table.
		/// </summary>
		[DataMember]
		public long ImportInProgress { get; set; }

		/// <summary>
		/// Gets or sets the count of non-synchronized files from import ledger table
		/// </summary>
		[DataMember]
		public int ImportPendingFileCount { get; set; }
		#endregion

	}
}
