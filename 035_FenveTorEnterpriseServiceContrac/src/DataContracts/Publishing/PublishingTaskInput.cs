using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
	/// <summary>
	/// Task to start the publishing process.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = Constants.Namespace)]
	public class PublishingTaskInput : FenveTor.EnterpriseService.Contracts.DataContracts.Tasks.TaskInputBase
	{
		/// <summary>
		/// Backing field, kept because the JobName setter also sets UniqueInputID.
		/// </summary>
		private string _jobName;

		/// <summary>
		/// Task to start the publishing process.
		/// </summary>
		public PublishingTaskInput()
		{
			// Same defaults as the deserializing callback, because the serializer skips
			// constructors.
			this.OnDeserializing();
		}
 
		/// <summary>
		/// Gets and sets the publishing job that
		/// will be executed.
		/// </summary> 
		[DataMember]
		public string JobName
		{
			get
			{
				return _jobName;
			}
			set
			{
				// UniqueInputID always follows JobName, so inputs for the same job share one ID.
				_jobName = value;
				this.UniqueInputID = value;
			}
		}

		/// <summary>
		/// Gets or sets the source repository to retrieve
		/// the document additional properties. 
		/// This property will be valid only when the publishing job
		/// is configured to use an alternate source provider.
		/// <para>The publishing job will also use the IdentityContext
		/// to retrieve the source repository connection info.</para>
		/// </summary>
		[DataMember]
		public DmsSpecification SourceRepository { get; set; }

		/// <summary>
		/// Gets or sets the target repository to retrieve
		/// the folder path where the file will be pulished.
		/// This property will be valid only when the publishing job
		/// is configured to use an alternate target providers.
		/// <para>The publishing job will also use the IdentityContext
		/// to retrieve the target repository connection info.</para>
		/// </summary> 
		[DataMember]
		public DmsSpecification TargetRepository { get; set; }

		/// <summary>
		/// Gets or sets a packed string to override
		/// the publisher runtime options.
		/// </summary>
		[DataMember]
		public string JobOptions { get; set; }

		/// <summary>
		/// Gets or sets the Source Document ID.
		/// </summary>
		[DataMember]
		public string DocumentID { get; set; }
  
	 

		/// <summary>
		/// Runs before members are read, so AlwaysRunExclusively is true even when the incoming
		/// data does not carry it.
		/// </summary>
		[OnDeserializing]
		void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}

		private void OnDeserializing()
		{
			// Validations and custom acions should be
			// executed sequentually. 
			this.AlwaysRunExclusively = true;
		}



	}
}
