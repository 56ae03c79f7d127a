using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// This enum describes the available terms to perform custom metadata mapping
    /// </summary>
    /// <remarks>
    /// The fromat for the terms is UpperCamelCase
    /// http://msdn.microsoft.com/en-us/library/vstudio/x2dbyw72%28v=vs.100%29.aspx
    /// </remarks>
    [Serializable]
    public enum MetadataBusinessTerm
    {
        /// <summary>
        /// Names are in UpperCamelCase and values are implicit, so inserting a term shifts every
        /// term after it.
        /// </summary>
        DisplayName,
        FolderPath,
        KeepRevision,
        KeepModification,
        KeepWorkflow,
        KeepManager,
        KeepToDoPerson,
        UpdateThumbnail,
        /// <summary>
        /// Publish options for render layouts
        /// To be used for layouts related terms and when the authorid term is Publisher
        /// </summary>
        PageSize, 
        /// <summary>
        /// These render layout terms sit between UpdateThumbnail and DocumentType; underscore names
        /// such as Watermark_Text pair with the term of the same name without the suffix.
        /// </summary>
        PageOrientation, 
        Format, 
        RenderColor, 
        PenSettingsFile,
        LispArgument,
        Watermark,
        Esignature,
        PriorRevision,
        PrintStamp,
        SignaturePage,
        Watermark_Text,
        Esignature_Text,
        PriorRevision_Text,
        Feedback,
        DocumentType
    }
}
