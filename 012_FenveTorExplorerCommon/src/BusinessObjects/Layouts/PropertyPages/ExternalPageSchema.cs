using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    /// <summary>
    /// Page whose content is the page at Url.
    /// </summary>
    [Serializable]
    public class ExternalPageSchema : PageSchemaBase
    {
        /// <summary>
        /// Sayfa içeriði olarak gösterilecek url.
        /// </summary>
        public string Url { get; set; }
    }
}
