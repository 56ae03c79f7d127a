using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// Describes the different behaviors that a publish job can perform on the surrogate
    /// DMS, on the source system and on the generated package for an export operation
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PublishBehavior
    {
        /// <summary>
        /// Custom options for publishing, i.e publishing flags from CM v.2.4
        /// </summary>

        [EnumMember]
        Default = 0,
        /// <summary>
        /// Publishing policies as established by Explorer synchronization in Meridian (default functions)
        /// </summary>

        [EnumMember]
        ExplorerSync = 1,
        /// <summary>
        /// Master management policies such as keep master checkout in current folder, release ownership and override latest revision as established in CM v.2.4
        /// </summary>

        [EnumMember]
        MasterManagement = 2,
        /// <summary>
        /// Normally associated with a package export/generation process with the focus of updating a rendition pack incrementally.
        /// It ignores content and focuses on renditions only
        /// </summary>

        [EnumMember]
        UpdateRendition = 3,
        /// <summary>
        /// Normally associated with a package export/generation process with the focus of producing a content pack including renditions. 
        /// </summary>

        [EnumMember]
        ExportToPackage = 4,
        /// <summary>
        /// The numbers are explicit from 0 to 5, so new behaviors get new numbers and existing ones
        /// must not be renumbered.
        /// </summary>
        [EnumMember]
        UpdateContent = 5,

        /// <summary>
        /// No particular behavior: the same as Default.
        /// </summary>
        None = Default,
        // Names used by 007 (data layer).
        Undefined = Default,
        Explorer = 6,
        // Names the PortalExport shell (019) uses: the Meridian-to-Explorer sync job and the package export job.
        SynchronizeIds = ExplorerSync,
        ExportToDownload = ExportToPackage,
        // Names the EDM domain (034) uses.
        TransferItem = ExplorerSync,
        TransferItemUpdate = 7,
        // Names the vault module (009) uses.
        Publishing = Default,
        Publish = Default,
        IncrementalSync = 8,
        Incremental = IncrementalSync,
        Meridian2Explorer = ExplorerSync,
        Modularity = 9,
        RenditionOnly = UpdateRendition,
        UpdateMaster = MasterManagement,
        // Name used by 014 (web application).
        Export = ExportToPackage,
        // Names the DMS Explorer module (008) uses.
        BackFill = 10,
        FullOrAuthoritative = 11,
        Observation = 12,
        UpdateMoc = 13,
        CreatePackage = ExportToPackage,
        ExplorerMasterImport = MasterManagement,
        Synchronize = ExplorerSync,
    }
}
