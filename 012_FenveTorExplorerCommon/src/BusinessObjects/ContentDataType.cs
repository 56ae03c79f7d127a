namespace FenveTor.Explorer.Common.BusinessObjects
{
    /// <summary>
    /// Represents the kind of data requested for an item's content.
    /// </summary>
    public enum ContentDataType
    {
        /// <summary>
        /// The main content.
        /// </summary>
        MainContent = 0,

        /// <summary>
        /// The thumbnail image.
        /// </summary>
        Thumbnail = 1,

        /// <summary>
        /// The redlines.
        /// </summary>
        Redlines = 2,

        /// <summary>
        /// The hot spots.
        /// </summary>
        HotSpots = 3,

        /// <summary>
        /// The PDFTron XOD content.
        /// </summary>
        PDFTronXOD = 4,

        /// <summary>
        /// The drawing layout.
        /// </summary>
        DrawingLayout = 5,

        /// <summary>
        /// The PDFTron XOD source.
        /// </summary>
        PDFTronXODSrc = 6,

        /// <summary>
        /// The Forge URL.
        /// </summary>
        ForgeURL = 7,

        /// <summary>
        /// The rendition including its redlines.
        /// </summary>
        RenditionWithRedlines = 8,
        // Names the Explorer server (013) uses.
        ContentHotspots = HotSpots,
        GetText = 9,
        Hotspot = HotSpots,
        ImportMetaFile = 10,
        PDFTron = PDFTronXOD,
        Primary = MainContent,
        PrimaryFile = MainContent,
        Rendition = 11,
        VisualisationMetaData = 12,
        // Names the EDM domain (034) uses.
        Xod = PDFTronXOD,
        Original = MainContent,
        OriginalImage = Thumbnail,
        // Names the DMS Explorer module (008) uses.
        File = MainContent,
        HighResolution = 13,
        NoType = 14,
        // Names the vault-to-Explorer import (017) uses: the stream itself, and redlines.
        Stream = MainContent,
        FileData = MainContent,
        Markup = Redlines,
        // Names the web application (014) uses.
        Unspecified = MainContent,
        // Names of another version (014 content handlers): regular is the main content (pdf: the
        // main content of a PDF rendition), redline, hotspot and xod the data kept beside it.
        regular = MainContent,
        pdf = MainContent,
        redline = Redlines,
        hotspot = HotSpots,
        xod = PDFTronXOD,
        // Names the web application's grid data (014 ExplorerData) uses.
        XodObject = PDFTronXOD,
        AnnotatedPDF = RenditionWithRedlines,
        PDF = 15,
        Comb = 16,
    }
}
