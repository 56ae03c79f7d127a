using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Describes the different categories of metadata elements
    /// </summary>
    [Serializable]
    public enum MetadataCategory
    {
        /// <summary>
        /// Implicit values follow declaration order; the two KnownBusinessMetadata categories come
        /// last, so any new member belongs after them to keep stored values.
        /// </summary>
        DocumentProperty, 
        ObjectTagProperty, 
        AreaProperty,
        DocumentType, 
        ObjectTagType, 
        AreaType, 
        DocumentReferenceType,
        ObjectTagReferenceType,

        /// <summary>
        /// List of metada terms known/supported in the system for business model.
        /// Can be consumed by client to apply business metadata functions
        /// </summary>
        KnownBusinessMetadataInTarget
        ,
        /// <summary>
        /// List of metada terms known/supported in the system for business model 
        /// on the source system.
        /// This list is informational only, when used in the system hosting adapters.
        /// This list will be useful for adapetrs to let people know but cannot be functional in the current system
        /// since we cannot currently have source systems to apply business term interpretation functions.
        /// </summary>
        KnownBusinessMetadataInSource,
        // Names used by 007 (data layer).
        Active,
        // Names used by the publishing callers (008, 009, 018); same value where they mean the same.
        Property = DocumentProperty,
        Document = DocumentProperty,
        ProjectProperty = AreaProperty,
        Project = AreaProperty,
        ProjectType = AreaType,
        Asset = ObjectTagProperty,
        TagDocument = Active + 1,
        DocumentRevision,
        ProjectRevision,
        AssetRevision,
        // Names used by 006's DmsManagementService.
        DocProperty = DocumentProperty,
        TagProperty = ObjectTagProperty,
        DocType = DocumentType,
        TagType = ObjectTagType,
        DocReference = DocumentReferenceType,
        TagReference = ObjectTagReferenceType,
        AllProperties = AssetRevision + 1,
        RenditionProperty,
        Area,
        SharedInternal,
        SharedPublic,
        SharedExternal,
        SecureInternal
    }
}
