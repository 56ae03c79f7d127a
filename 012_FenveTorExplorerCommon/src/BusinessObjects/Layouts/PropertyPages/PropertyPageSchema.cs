using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    /// <summary>
    /// Standard property page; each flag switches one part of the page on or off.
    /// </summary>
    [Serializable]
    public class PropertyPageSchema : PageSchemaBase
    {
        /// <summary>
        /// Viewerýn gösterilip gösterilmeyeceði.
        /// </summary>
        public bool ShowViewer
        {
            get;
            set;
        }

        /// <summary>
        /// Property Grid'in gösterilip gösterilmeyeceði
        /// </summary>
        public bool ShowPropertyGrid
        {
            get;
            set;
        }

        /// <summary>
        /// Viewer yerine bir adet büyük thumbnail resmi.
        /// </summary>
        public bool ShowThumbnailOnly { get; set; }

        /// <summary>
        /// Textlerin web aksesuarý ile desteklenmesi.
        /// </summary>
        public bool ShowWAContent { get; set; }

        /// <summary>
        /// Meridian formatlarýný, kendi redline'ýmýzý çizerek göstermek yerine resmi Meridian redline'ý üzerinden çiz.
        /// </summary>
        public bool UseMeridianRedlines { get; set; }

        /// <summary>
        /// Dokuman için alýnan geri dönüþ açýklamalarýnýn gösterilmesini saðlar.
        /// </summary>
        public bool ShowFeedbackInformation { get; set; }
    }
}
