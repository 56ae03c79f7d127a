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
        // Names the DMS Explorer module (008) uses.
        Content000 = 7,
        ContentSingle = 8,
        OriginalFile = 9,
        PDF = 10,
        Hybrid = HybridPart,
        PrimaryContentSource = RevisionContent,
        Source = RevisionContent,
        Preview = Rendition,
        // Names the vault-to-Explorer import (017) uses.
        Main = RevisionContent,
        Markup = Rendition,
        // Names the web application (014) uses.
        Thumbnail = 11,
        // Names the site-cache download (014 SiteCacheApi) uses: the content the view shows.
        ViewChanges = 12,
        // Names of another version (014 content handlers): reference is the native content,
        // snapshot the rendition, part a hybrid part; a BLOB is the native content stream.
        reference = RevisionContent,
        snapshot = Rendition,
        part = HybridPart,
        BlobContent = RevisionContent,
        ContentStreamData = RevisionContent,
        // Names the web application's grid data (014 ExplorerData) uses.
        NoContent = Undefined,
    }
}
