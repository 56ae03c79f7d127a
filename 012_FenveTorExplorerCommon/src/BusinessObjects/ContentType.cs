namespace FenveTor.Explorer.Common.BusinessObjects
{
    /// <summary>
    /// Represents a subset of content types available in Meridian Enterprise.
    /// </summary>
    public enum ContentType
    {
        /// <summary>
        /// Undefined content type.
        /// </summary>
        Undefined = 0x00000000,
        
        /// <summary>
        /// Represents a native content.
        /// </summary>
        RevisionContent = 0x00000001,
        
        /// <summary>
        /// Represents a hybrid part sibling content.
        /// </summary>
        HybridPart = 0x00000002,

        /// <summary>
        /// Represents a rendition.
        /// </summary>
        Rendition = 0x00000003,
        // Names the Explorer server (013) uses.
        Document = RevisionContent,
        ElectronicFile = RevisionContent,
        Native = RevisionContent,
        NotSpecified = Undefined,
        Null = Undefined,
        ProductionModel = 6,
        RenditionPDF = Rendition,
        // Names the EDM domain (034) uses.
        Content = RevisionContent,
    }
}
