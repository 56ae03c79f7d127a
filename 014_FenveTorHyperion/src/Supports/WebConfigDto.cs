/*
 * The web application's settings object. Current reads the stored copy from AppConfigManager, or
 * returns a fresh instance with the constructor defaults when none is stored;
 * UpdateApplicationOptionsDto, in the other part of this class, stores one.
 */
namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Collections.Generic;

    using FenveTor.Afx.Extensions.AppConfiguration;

    /// <summary>
    /// The web application's own settings, kept by AppConfigManager (defaults when none are stored).
    /// </summary>
    [Serializable]
    public partial class WebConfigDto
    {
        /// <summary>
        /// Only these four get values here: ImportPackageApplicationName stays null and every flag
        /// starts false.
        /// </summary>
        public WebConfigDto()
        {
            DefaultImportPackageApplicationName = "Import Package";
            DefaultLanguage = "English";
            LicensePageRefreshInterval = 60;
            // An empty list rather than null, so code reading a default instance can enumerate the
            // formats.
            CommentFileAttachmentFormats = new List<string>();
        }

        /// <summary>
        /// Each read asks AppConfigManager again. When nothing is stored, the new default instance
        /// is not stored either, so changes to it are lost unless it is passed to
        /// UpdateApplicationOptionsDto.
        /// </summary>
        public static WebConfigDto Current
        {
            get
            {
                return AppConfigManager.HasConfiguration<WebConfigDto>(null)
                    ? AppConfigManager.GetConfiguration<WebConfigDto>(null)
                    : new WebConfigDto();
            }
        }

        public string ImportPackageApplicationName { get; set; }
        public string DefaultImportPackageApplicationName { get; set; }
        public string DefaultLanguage { get; set; }
        /// <summary>The file extensions (lower case, without the dot) a comment's attachment may have.</summary>
        public List<string> CommentFileAttachmentFormats { get; set; }
        public bool DisableImpersonationForBCM { get; set; }
        public bool EnableAdobeViewer { get; set; }
        public bool EnableClientSideViewer { get; set; }
        public bool EnableDownloadControl { get; set; }
        public bool EnableDraftPrint { get; set; }
        public bool EnablePDFTronViewer { get; set; }
        public string IOSSchemaForDownload { get; set; }
        public bool IncludeEmptyValueInNavigationView { get; set; }
        public int LicensePageRefreshInterval { get; set; }
        public bool NoSiteCacheConfirmation { get; set; }
        public bool ViewFromWebAccess { get; set; }
    }
}
