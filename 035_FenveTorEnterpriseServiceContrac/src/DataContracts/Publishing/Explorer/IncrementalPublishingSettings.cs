/*
 * Holds the per-job settings for incremental publishing and carries them as a data contract. The
 * constructor fills in a general default profile, while the static SetDataLibraryMode rewrites an
 * existing PublishingConfiguration in place to the data-library profile. That method changes this
 * section and also one flag in CommonJobSettings and one in MerdianAdaptorSettings of the same
 * configuration. The class has no deserialization hook, so the constructor defaults apply only to
 * instances built in code.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer
{
	/// <summary>
	/// Contains settings for incremental publishing jobs.
	/// </summary>
	[DataContract(Namespace = Constants.Namespace)]
	public class IncrementalPublishingSettings
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public IncrementalPublishingSettings()
		{
			// DataContractSerializer does not run this constructor, so a deserialized instance
			// missing a member gets the CLR default (false or null), not the values set here; for
			// example, IncludeHistory would come back false, not true.
			this.SyncType = SyncType.Default;
			this.DocumentCollectionName = string.Empty;
			this.ProjectCollectionName = string.Empty;
			this.IncludeHistory = true;
			this.IncludeDraftRevision = false;
			this.UseMeridianStreams = false;
            this.RenditionStreamOnly = false;
            this.DeleteTargetWithSource = true;
			this.UseSynchronizationProperties = false;
			this.SelectMasterViewID = string.Empty;
			this.RebuildIndexes = false;
			this.CreateMissingPropertiesInTarget = false;
			this.UpdatePropertyDisplayNames = false;
            this.UseRenditionFileExt = false;
		}

		/// <summary>
		/// Requires config and its CommonJobSettings, IncrementalPublishingSettings and
		/// MerdianAdaptorSettings to be non-null; the PublishingConfiguration constructor creates
		/// all three. Compared with the constructor defaults, it switches SyncType to DataLibrary
		/// and turns on IncludeDraftRevision, UseMeridianStreams, RebuildIndexes,
		/// CreateMissingPropertiesInTarget and UpdatePropertyDisplayNames.
		/// </summary>
		public static void SetDataLibraryMode(PublishingConfiguration config)
		{
			//default values for a incremental data library configuration

			config.CommonJobSettings.PublishRedlineData = true;

			// This is a reference to the configuration's own section, so every assignment below
			// changes the passed configuration directly.
			IncrementalPublishingSettings pubSettings = config.IncrementalPublishingSettings;

			pubSettings.SyncType = SyncType.DataLibrary;
			pubSettings.DocumentCollectionName = string.Empty;
			pubSettings.ProjectCollectionName = string.Empty;
			pubSettings.IncludeHistory = true;
			pubSettings.IncludeDraftRevision = true;
			pubSettings.UseMeridianStreams = true;
			pubSettings.RenditionStreamOnly = false;
            pubSettings.DeleteTargetWithSource = true;
			pubSettings.UseSynchronizationProperties = false;
			pubSettings.SelectMasterViewID = string.Empty;
			pubSettings.RebuildIndexes = true;
			pubSettings.CreateMissingPropertiesInTarget = true;
			// This line changes the Meridian adaptor section, not pubSettings, even though it sits
			// among the incremental settings.
			config.MerdianAdaptorSettings.EnableScriptEvents = false;
			pubSettings.UpdatePropertyDisplayNames = true;
		}

		[DataMember]
		public SyncType SyncType { get; set; }

		[DataMember]
		public string DocumentCollectionName { get; set; }

		[DataMember]
		public string ProjectCollectionName { get; set; }

		[DataMember]
		public bool IncludeHistory { get; set; }

		[DataMember]
		public bool IncludeDraftRevision { get; set; }

		[DataMember]
		public bool UseMeridianStreams { get; set; }

		[DataMember]
		public bool RenditionStreamOnly { get; set; }

		[DataMember]
		public bool DeleteTargetWithSource { get; set; }

		[DataMember]
		public bool UseSynchronizationProperties { get; set; }

		[DataMember]
		public bool UpdatePropertyDisplayNames { get; set; }

		[DataMember]
		public bool CreateMissingPropertiesInTarget { get; set; }

		[DataMember]
		public string SelectMasterViewID { get; set; }

		[DataMember]
		public bool RebuildIndexes { get; set; }

		/// <summary>
		/// SetDataLibraryMode does not set this flag, so it keeps whatever value the configuration
		/// already had.
		/// </summary>
		[DataMember]
		public bool UseRenditionFileExt { get; set; }
	}
}
