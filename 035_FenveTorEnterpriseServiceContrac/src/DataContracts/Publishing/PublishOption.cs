namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// Publish options derived from various applications.
    /// Format: Application_Description
    /// </summary>
    /// <see cref="DmsObjects.MetadataBusinessTerm"/>
    public enum PublishOption
    {
        /// <summary>
        /// No release option - CM V2.4
        /// </summary>
        /// <remarks>
        /// Business term mapping is MetadataBusinessTerm.KeepRevision
        /// </remarks>
        NoRelease = 0,	//Valid options for export (bitmap or additive flag)

        /// <summary>
        /// CDWF
        /// </summary>
        /// <remarks>
        /// Business term mapping is MetadataBusinessTerm.KeepModification
        /// </remarks>
        CDWF = 1,	//Valid options for export (bitmap or additive flag)

        /// <summary>
        /// Retire - CM V2.4
        /// </summary>
        /// <remarks>
        /// Business term mapping is X
        /// </remarks>
        Retire = 2,	//Valid options for export (bitmap or additive flag)

        /// <summary>
        /// Unretire - CM V2.4
        /// </summary>
        /// <remarks>
        /// Business term mapping is X
        /// </remarks>
        Unretire = 3,	//Valid options for export (bitmap or additive flag)

        /// <summary>
        /// Exclude content from publish - CM V2.4
        /// </summary>
        /// <remarks>
        /// Business term mapping is X
        /// </remarks>
        DataOnly = 4,      // Data only sync added for R11SP1

        /// <summary>
        /// Publish Layout
        /// </summary>
        /// <remarks>
        /// Business term mapping is P:Publishing.RenderLayouts
        /// This publish option is used to indicate whether the publisher should render layouts in the source repository.
        /// </remarks>
        RenderLayouts = 5,

        /// <summary>
        /// Publish Layout by filename - CM V2.4
        /// </summary>
        /// <remarks>
        /// Business term mapping is X
        /// </remarks>
        LayoutFilenameFormat = 6,

        /// <summary>
        /// Don't audit -  CM V2.4
        /// </summary>
        /// <remarks>
        /// Business term mapping is P:Publishing.NoAudit
        /// </remarks>
        NoAudit = 7,

        /// <summary>
        /// Keep master checkout - CM V2.4
        /// </summary>
        /// <remarks>
        /// Business term mapping is MetadataBusinessTerm.KeepManager
        /// </remarks>
        MMCheckOutMaster = 8,

        /// <summary>
        /// Release ownership before publishing - CM V2.4
        /// </summary>
        /// <remarks>
        /// Business term mapping is MetadataBusinessTerm.KeepToDoPerson
        /// </remarks>
        MMReleaseOwnership = 9,

        /// <summary>
        /// Files from <b>Publisher</b> can also export content files from the Source Repository - CM V2.4
        /// also related to e-Transmittal
        /// </summary>
        /// <remarks>
        /// Business term mapping is X
        /// </remarks>
        IncludeSource = 10,
        
        /// <summary>
        /// Files from <b>Publisher</b> can also export native/rendition files from the Source Repository - CM V2.4
        /// also related to e-Transmittal
        /// </summary>
        /// <remarks>
        /// Business term mapping is X
        /// </remarks>
        IncludeRendition = 11,
        // Name used by the Meridian source adapter (009) and the publisher for RenderLayouts.
        RenderDrawingLayout = RenderLayouts,
        // Names the vault module (009) uses.
        NoAudits = NoAudit,
        DisableAuditing = NoAudit,
        ConfigurableWorkflow = CDWF,
        MocUpdateNonEffective = 12,
        // Names the DMS Explorer module (008) uses.
        ReleaseOwnershipOnTopRevision = MMReleaseOwnership,
    }
}
