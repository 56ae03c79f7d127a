using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos
{
    [Serializable]
    public class WebAccessDownloadResponse
    {
        /// <summary>
        /// Urls starts empty, never null, so formats can be added without a null check.
        /// </summary>
        public WebAccessDownloadResponse(string viewID)
        {
            this.ViewID = viewID;
            Urls = new List<WebAccessUrlFormatResponse>();
        }
        public bool WebAccessNotConfigured { get; set; }
        public bool ProcessingSucceeded { get; set; }
        public string ExceptionMessage { get; set; }
        public string ViewID { get; set; }
        public List<WebAccessUrlFormatResponse> Urls { get; set; }
    }
}
