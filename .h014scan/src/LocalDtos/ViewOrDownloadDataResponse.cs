using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos
{
    /// <summary>
    /// Answer to a document view or download request. It is marked serializable, so renaming a
    /// property changes its serialized name.
    /// </summary>
    [Serializable()]
    public class ViewOrDownloadDataResponse
    {
        public string ViewID { get; set; }
        public string RevisionID { get; set; }
        public string RevisionFileName { get; set; }
        public string RevisionFileName_CMP { get; set; }
        public string ContentFileName { get; set; }
        public string UrlWebAccess { get; set; }
        public string UrlExplorerDnl { get; set; }
        public string UrlExplorerDnl_CMP { get; set; }
        public string UrlExplorerDnl_Rendition { get; set; }
        public string RenditionPaperSize { get; set; }
        public string RenditionPageOrientation { get; set; }
        public string RenditionRenderColor { get; set; }
        /// <summary>
        /// Nullable, so an unset quality stays distinct from any number.
        /// </summary>
        public int? RenditionPrintQuality { get; set; }
        public bool NativeAvailable { get; set; }
        public bool RenditionAvailable { get; set; }
        public string UrlExplorerHTTP { get; set; }

        // Sbv - Applet
        public string UrlSbvApplet { get; set; }
        public string SbvAppletParam_FILENAME_INT { get; set; }
        public string SbvAppletParam_JVUESERVER { get; set; }
        public string SbvAppletParam_DMS_INT { get; set; }
        public string SbvAppletParam_BLUE_PRINT_WS { get; set; }
        public string SbvAppletParam_FILENAME_CMP { get; set; }
        public string SbvAppletParam_FILENAME_HOTSPOTS { get; set; }
        public bool ContentAvailable { get; set; }
        public bool UserHasAccess { get; set; }
        public bool ViewerAvailable { get; set; }
        public bool WebAccessViewingAvailable { get; set; }
        public bool EnableDraftPrint { get; set; }
        public ViewerType ViewerType { get; set; }
        public bool ShowRedlines { get; set; }
        public bool AllowEditRedlines { get; set; }

        public bool ShowHotspots { get; set; }
        public bool ViewHotspots { get; set; }
        public double HotspotsOpacity { get; set; }
        public double HotspotsThickness { get; set; }
        public string HotspotsColor { get; set; }
        public string HotspotsHoverColor { get; set; }
        /// <summary>
        /// Defaults to true, so an answer that never sets it still allows compare.
        /// </summary>
        public bool Compareable { get; set; } = true;

        public List<String> ObjectIDs { get; set; }

        public object SiteCacheInstance { get; set; }

        // Compare Document
        public string CompareDocument { get; set; }

        public bool NoSiteCacheConfirmation { get; set; }
        public bool SomeContentItemsNotAvailable { get; set; }

        public string BimServerURL { get; set; }
    }
}
