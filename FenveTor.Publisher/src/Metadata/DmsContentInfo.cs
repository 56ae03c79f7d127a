using System.IO;

namespace FenveTor.Publisher.Metadata
{
    /// <summary>
    /// A content file of a work item (native, rendition, hybrid part, ...).
    /// </summary>
    public class DmsContentInfo
    {
        public string FullPath { get; set; }

        public string FileName { get; set; }

        public long FileSize { get; set; }

        public string RedlineFilePath { get; set; }

        /// <summary>
        /// Path of the content inside the source repository's stream store, when the content is
        /// passed by reference instead of as a file.
        /// </summary>
        public string RelativeStreamPath { get; set; }

        /// <summary>
        /// Thumbnail image made from the content.
        /// </summary>
        public string ThumbnailFilePath { get; set; }

        /// <summary>
        /// Hotspot (link area) file extracted from the content.
        /// </summary>
        public string HotspotFilePath { get; set; }

        /// <summary>
        /// Text extracted from the content for the full-text index.
        /// </summary>
        public string FtiText { get; set; }

        public bool Exists
        {
            get { return !string.IsNullOrEmpty(FullPath) && File.Exists(FullPath); }
        }
    }
}
