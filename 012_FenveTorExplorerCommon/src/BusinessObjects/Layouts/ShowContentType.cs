namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
    /// <summary>
    /// Defines how the default content will be displayed
    /// in the client application.
    /// </summary>
    public enum ShowContentType
    {
        /// <summary>
        /// Both the native format and the available rendition
        /// will be available for viewing in the client application.
        /// </summary>
        BothDefaultNative,

        /// <summary>
        /// Both the native format and the available rendition
        /// will be available for viewing in the client application.
        /// </summary>
        BothDefaultRendition,

        /// <summary>
        /// Only the rendition will be available for viewing in the client.
        /// </summary>
        RenditionOnly,
        // Names the EDM domain (034) uses.
        Rendition = RenditionOnly,
        RenditionAndContent = BothDefaultRendition,
        // Names the web application (014) uses.
        NativeOrHybrid = 3,
        NativeOrRendition = 4,
        HybridOrRendition = 5,
        // Name the site-cache download (014 SiteCacheApi) uses: only the first native content.
        FirstNativeOnly = 6,
        // Names the web application's grid data (014 ExplorerData) uses.
        Native = BothDefaultNative,
    }
}
