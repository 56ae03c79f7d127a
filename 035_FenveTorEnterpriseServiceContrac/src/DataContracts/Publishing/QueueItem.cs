using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
	/// <summary>
	/// Represents the properties of an item pulished through the API.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = Constants.Namespace)]
	public class QueueItem
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the QueueItem class.
		/// </summary>
		public QueueItem()
		{
			// Same defaults as the deserializing callback, because the serializer skips
			// constructors.
			this.OnDeserializing();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the ID of the queue item.
		/// </summary>
		[DataMember]
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the name of the job under which this item was published.
		/// </summary>
		[DataMember]
		public string JobName { get; set; }

		/// <summary>
		/// Gets or sets the name of the repository from which the item is being published.
		/// </summary>
		[DataMember]
		public string SourceName { get; set; }

		/// <summary>
		/// Gets or sets the name of the repository to which the item is being pusblished.
		/// </summary>
		[DataMember]
		public string TargetName { get; set; }

		/// <summary>
		/// Gets or sets the id of the item being published.
		/// </summary>
		[DataMember]
		public string ItemId { get; set; }

		/// <summary>
		/// Gets or sets the path to the DMS file being published.
		/// </summary>
		[DataMember]
		public string DocumentPath { get; set; }

		/// <summary>
		/// Gets or sets the revision id to the DMS file being pusblished.
		/// </summary>
		[DataMember]
		public string RevisionId { get; set; }

		/// <summary>
		/// Gets or sets the revision of the DMS file being published.
		/// </summary>
		[DataMember]
		public string Revision { get; set; }

		/// <summary>
		/// Gets or sets the user under whose context the publish action for this item was requested.
		/// </summary>
		[DataMember]
		public string RequestUserName { get; set; }

		/// <summary>
		/// Gets or sets the date and time at which the item was requested to be published.
		/// </summary>
		[DataMember]
		public DateTime RequestDate { get; set; }

		/// <summary>
		/// Gets or sets the publish options string that can be used to override the default behavior of the job.
		/// </summary>
		[DataMember]
		public string PublishOptions { get; set; }

		/// <summary>
		/// Gets or sets the render options string that can be used to override the default behavior specified by the rendering configurations of the job.
		/// </summary>
		[DataMember]
		public string RenderOptions { get; set; }

		/// <summary>
		/// Gets or sets the flag that indicates whether the item should be rendered manually or not.
		/// </summary>
		[DataMember]
		public bool ManualRenderRawFlag { get; set; }

		/// <summary>
		/// Gets or sets the last date and time at which a process was attempted.
		/// </summary>
		[DataMember]
		public DateTime? ProcessDate { get; set; }

		/// <summary>
		/// Gets or sets the log of the last time the item was processed.
		/// </summary>
		[DataMember]
		public string ProcessComments { get; set; }

		/// <summary>
		/// Gets or sets the date and time at which the publish action was canceled.
		/// </summary>
		[DataMember]
		public DateTime? CancelDate { get; set; }

		/// <summary>
		/// Gets or sets the comments specified at the time of the cancel action.
		/// </summary>
		[DataMember]
		public string CancelComments { get; set; }

		/// <summary>
		/// Gets or sets the date and time at which the action was marked obsolete.
		/// </summary>
		[DataMember]
		public DateTime? ObsoleteDate { get; set; }

		/// <summary>
		/// Gets or sets the comments specified at the time of the item being marked obsolete.
		/// </summary>
		[DataMember]
		public string ObsoleteComments { get; set; }

		/// <summary>
		/// Gets or sets the date time when the next retry should occur.
		/// </summary>
		public DateTime? RetryDate { get; set; }

		/// <summary>
		/// Gets or sets the number of times the publish job tried to process the publish request.
		/// </summary>
		[DataMember]
		public int RetryCount { get; set; }

		/// <summary>
		/// Gets or sets the status of the queue item (<see cref="QueueItemStatus"/>).
		/// </summary>
		[DataMember]
		public QueueItemStatus Status { get; set; }

		/// <summary>
		/// Gets or sets an additional set of properties for this queue item.
		/// </summary>
		[DataMember]
		public Collection<QueueItemProperty> Properties { get; set; }

		/// <summary>
		/// RunTimeData and RetryDate have no DataMember, so they are not sent over the wire; they
		/// come back null after deserialization.
		/// </summary>
		public Dictionary<string, object> RunTimeData { get; set; }

		#endregion

		#region Event Handlers

		[OnDeserializing]
		void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}

		/// <summary>
		/// Properties is created empty before deserialization, so it is not null even when the data
		/// has no entries.
		/// </summary>
		private void OnDeserializing()
		{
			this.Properties = new Collection<QueueItemProperty>();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of the QueueItem state.
		/// </summary>
		/// <returns>A string representation of the queue item state.</returns>
		public override string ToString()
		{
			// Revision and the option strings are added only when not empty, keeping log lines
			// short.
			List<string> info = new List<string>();
			info.Add(string.Format("ID '{0}'", Id));
			info.Add(string.Format("Status '{0}'", Status));
			info.Add(string.Format("Path '{0}'", this.DocumentPath));
			if (!string.IsNullOrEmpty(this.Revision))
			{
				info.Add(string.Format("Revision '{0}'", this.Revision));
			}
			info.Add(string.Format("Requested '{0}'", this.RequestDate));
			info.Add(string.Format("Requested by '{0}'", this.RequestUserName));
			if (!string.IsNullOrEmpty(this.PublishOptions))
			{
				info.Add(string.Format("PublishOptions '{0}'", this.PublishOptions));
			}
			if (!string.IsNullOrEmpty(RenderOptions))
			{
				info.Add(string.Format("RenderOptions '{0}'", this.RenderOptions));
			}
			return String.Join(", ", info.ToArray());
		}

		/// <summary>
		/// Returns true if the state of the queue item can be changed to
		/// the specified new state.
		/// </summary>
		/// <param name="newStatus">The queue item state to check for.</param>
		/// <returns>Returns true if the state of the item can be changed to the specified state, false otherwise.</returns>
		public bool CanChangeStateTo(QueueItemStatus newStatus)
		{
			switch (newStatus)
			{
				case QueueItemStatus.Canceled:
					if (this.Status != QueueItemStatus.Pending)
					{
						return false;
					}
					break;
				case QueueItemStatus.Pending:
 					if (this.Status != QueueItemStatus.Failed && this.Status != QueueItemStatus.Canceled)
					{
						return false;
					}

					break;
				case QueueItemStatus.Obsolete:
					if (this.Status != QueueItemStatus.Failed)
					{
						return false;
					}
					break;
				case QueueItemStatus.Failed:
					if(this.Status != QueueItemStatus.Obsolete)
					{
						return false;
					}
					break;
				default:
					return false;
			}

			return true;
		}

		#endregion
	}
}
