/*
 * Describes one publishing job: its identity, source and target systems, metadata maps, one
 * settings object for each adaptor, document naming rules and run flags, all carried as a data
 * contract. The constructor and the OnDeserializing hook both call the same private reset, so
 * objects built in code and deserialized objects start from the same defaults. Only after that
 * reset are the serialized members applied. Callers such as
 * IncrementalPublishingSettings.SetDataLibraryMode depend on the settings sections being non-null.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Documentum;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.FileSystem;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Meridian;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ProjectPortal;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.SharePoint;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
	[DataContract(Namespace = Constants.Namespace)]
	public class PublishingConfiguration
	{
		/// <summary>
		/// Runs the same reset as deserialization, so a new object already has every collection and
		/// settings section created.
		/// </summary>
		public PublishingConfiguration()
		{
			this.OnDeserializing();
		}

		[DataMember]
		public string DbRowID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string DisplayName { get; set; }

		[DataMember]
		public PublishBehavior Behavior { get; set; }

		[DataMember]
		public DmsCategory SourceDmsCategory { get; set; }

		[DataMember]
		public DmsCategory TargetDmsCategory { get; set; }

		[DataMember]
		public bool InvalidSources { get; set; }

		[DataMember]
		public bool InvalidTargets { get; set; }

		[DataMember]
		public string TargetClusterName { get; set; }

		/// <summary>
		/// The four collections have private setters and are created only by the reset, so callers
		/// fill them in place.
		/// </summary>
		[DataMember]
		public Collection<string> RenderingConfigurationNames { get; private set; }

		[DataMember]
		public Collection<DmsSpecification> SourceSystems { get; private set; }

		[DataMember]
		public Collection<DmsSpecification> TargetSystems { get; private set; }

		[DataMember]
		public Collection<MetaDataMapCollection> MetadataMaps { get; private set; }

		/// <summary>
		/// These settings sections are created by the reset but have public setters, so a caller
		/// can still replace one or set it to null.
		/// </summary>
		[DataMember]
		public CommonJobSettings CommonJobSettings { get; set; }

		[DataMember]
		public MerdianAdaptorSettings MerdianAdaptorSettings { get; set; }

		[DataMember]
		public FileSystemAdaptorSettings FileSystemAdaptorSettings { get; set; }

		[DataMember]
		public SharePointAdaptorSettings SharePointAdaptorSettings { get; set; }

		[DataMember]
		public ProjectPortalAdaptorSettings ProjectPortalAdaptorSettings { get; set; }

		[DataMember]
		public DocumentumAdaptorSettings DocumentumAdaptorSettings { get; set; }

		[DataMember]
		public IncrementalPublishingSettings IncrementalPublishingSettings { get; set; }

		[DataMember]
		public NotificationSettings NotificationSettings { get; set; }

		[DataMember]
		public JobExportToProjectSettings JobExportToProjectSettings { get; set; }

		[DataMember]
		public PostRenderingConfiguration PostRenderingConfig { get; set; }

		[DataMember]
		public DocumentNameKind DocumentName { get; set; }

		[DataMember]
		public DocumentLocationKind DocumentLocation { get; set; }

		[DataMember]
		public DocumentTypeKind DocumentType { get; set; }

		[DataMember]
		public string RootFolderPath { get; set; }

		[DataMember]
		public string DocumentTypeName { get; set; }

		[DataMember]
		public string DocumentNamePropertyName { get; set; }

		[DataMember]
		public string DocumentNameExpression { get; set; }

		[DataMember]
		public string DocumentPathPropertyName { get; set; }

		[DataMember]
		public string DocumentTypePropertyName { get; set; }

		[DataMember]
		public string PageMediaSizePropertyName { get; set; }

		[DataMember]
		public string PageOrientationPropertyName { get; set; }

		[DataMember]
		public string PageLayoutPropertyName { get; set; }

		[DataMember]
		public string PenStylePropertyName { get; set; }

		[DataMember]
		public string PageColorPropertyName { get; set; }

		[DataMember]
		public string RenderCommandPropertyName { get; set; }

		[DataMember]
		public DmsEntityGroup EntityGroup { get; set; }

		/// <summary>
		/// The reset does not set this value, so it stays 0 unless configured or supplied in the
		/// serialized data.
		/// </summary>
		[DataMember]
		public int MaxRetryCount { get; set; }

		[DataMember]
		public bool TryNextRenderOnRetryLimit { get; set; }

		[DataMember]
		public bool EnableMerge { get; set; }

		[DataMember]
		public bool IsActive { get; set; }

		[DataMember]
		public bool ExecuteOnItemAdd { get; set; }

		[DataMember]
		public bool ExecuteOnItemRestart { get; set; }

		[DataMember]
		public int MaxItemProcessCount { get; set; }

		[DataMember]
		public bool CollectStatistics { get; set; }

		/// <summary>
		/// This is an untyped integer whose meaning the shown code does not define; the reset sets
		/// it to 1.
		/// </summary>
		[DataMember]
		public int UpdateJobType { get; set; }

		[DataMember]
		public bool RenderedByForge { get; set; }

		[DataMember]
		public bool ExtractHotspotsAtAll { get; set; }

		[DataMember]
		public bool ExtractHotspotsIfNew { get; set; }

		[DataMember]
		public bool InvokeHotspotEvent { get; set; }

		/// <summary>
		/// Returns the display name followed by the internal name; for example, DisplayName
		/// "Nightly" and Name "job1" give "Nightly (job1)". A null value prints as empty text.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} ({1})", this.DisplayName, this.Name);
		}

		#region Events

		/// <summary>
		/// DataContractSerializer calls this hook before it reads any members and does not call the
		/// constructor, so the defaults are set here first and serialized values then overwrite
		/// them.
		/// </summary>
		[OnDeserializing]
		void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}

		/// <summary>
		/// Every boolean not set here, such as EnableMerge or ExecuteOnItemAdd, keeps its default
		/// of false.
		/// </summary>
		private void OnDeserializing()
		{
			// A job is active unless the configuration or the serialized data turns it off.
			this.IsActive = true;
			this.DbRowID = string.Empty;
			this.RenderingConfigurationNames = new Collection<string>();
			this.SourceSystems = new Collection<DmsSpecification>();
			this.TargetSystems = new Collection<DmsSpecification>();
			this.MetadataMaps = new Collection<MetaDataMapCollection>();
			this.CommonJobSettings = new CommonJobSettings();
			this.MerdianAdaptorSettings = new MerdianAdaptorSettings();
			this.FileSystemAdaptorSettings = new FileSystemAdaptorSettings();
			this.SharePointAdaptorSettings = new SharePointAdaptorSettings();
			this.ProjectPortalAdaptorSettings = new ProjectPortalAdaptorSettings();
			this.DocumentumAdaptorSettings = new DocumentumAdaptorSettings();
			this.IncrementalPublishingSettings = new IncrementalPublishingSettings();
			this.NotificationSettings = new NotificationSettings();
			this.JobExportToProjectSettings = new JobExportToProjectSettings();
			this.PostRenderingConfig = new PostRenderingConfiguration();
			this.EntityGroup = new DmsEntityGroup();
			this.DocumentName = DocumentNameKind.Original;
			this.DocumentLocation = DocumentLocationKind.Original;
			this.DocumentType = DocumentTypeKind.Original;
			this.TargetClusterName = string.Empty;
			// Sets the untyped job type to 1 and turns off the Forge flag.
			this.UpdateJobType = 1;
			this.RenderedByForge = false;

		}

		#endregion

	}
}
