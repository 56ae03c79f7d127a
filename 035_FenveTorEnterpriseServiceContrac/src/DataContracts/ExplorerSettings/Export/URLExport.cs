using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.Export
{
    /// <summary>
    /// Describes the URL options to be included in the export ZIP or manifest for .NET client
    /// </summary>
    [Serializable]
    public enum URLExport
    {
        /// <summary>
        /// NoURL is 0, so an unset option includes no URL.
        /// </summary>
        NoURL,
        PropertyPage,
        Content,
        DownloadNative,
        DownloadRendition,
        // Names the DMS Explorer module (008) uses.
        None = NoURL,
        LinkOnly = PropertyPage,
        WithContent = Content,
        JustOriginalLink = DownloadNative,
        JustOriginalLikWithPDF = DownloadRendition,
    }
}
