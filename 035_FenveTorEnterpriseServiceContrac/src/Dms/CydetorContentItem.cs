/*
 * Serializable description of one downloadable file: its name, download URL and size.
 */
namespace FenveTor.EnterpriseService.Contracts.Dms
{
    using System;

    [Serializable]
    public class CydetorContentItem
    {
        public CydetorContentItem()
        {
        }

        public string FileName { get; set; }
        public string DownloadUrl { get; set; }
        public long FileSize { get; set; }

    }
}
