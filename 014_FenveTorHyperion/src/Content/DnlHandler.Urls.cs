namespace FenveTor.Hyperion.Content
{
    using System.Collections.Generic;
    using System.IO;

    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Hyperion.Abstracts;
    using FenveTor.Hyperion.Business.WebCache;
    using FenveTor.Hyperion.LocalDtos;

    public partial class DnlHandler
    {
        /// <summary>
        /// The download link of one or more revisions: Content/DnlHandler.ashx under the root,
        /// with the revision IDs (comma-separated), the client view ID and the content type,
        /// and each flag that is set (BatchDownload, IsLatest, PdfMerge, ZIP, PDFTron for XOD
        /// content) as "=1". The file name the download gets goes to ContentFileName: the
        /// content's name, or that name with ".zip" when the revisions come zipped.
        /// </summary>
        public static string FormatDnlHandlerUrl(string rootUrl, ViewOrDownloadDataResponse responseObject, ContentType contentType, string fileName,
            ViewLayout view, List<string> revisionIDs, bool batchDownload, bool useLatest, bool pdfMerge, bool zip, bool xod)
        {
            string url = string.Format("{0}/Content/DnlHandler.ashx", rootUrl);
            url = BCHandlerBase.AppendQueryString(url, QueryString.RevID, string.Join(",", revisionIDs));
            url = BCHandlerBase.AppendQueryString(url, QueryString.ViewID, view.ClientViewID);
            url = BCHandlerBase.AppendQueryString(url, QueryString.CT, contentType.ToString());
            if (batchDownload)
                url = BCHandlerBase.AppendQueryString(url, QueryString.BatchDownload, 1);
            if (useLatest)
                url = BCHandlerBase.AppendQueryString(url, QueryString.IsLatest, 1);
            if (pdfMerge)
                url = BCHandlerBase.AppendQueryString(url, QueryString.PdfMerge, 1);
            if (zip)
                url = BCHandlerBase.AppendQueryString(url, QueryString.ZIP, 1);
            if (xod)
                url = BCHandlerBase.AppendQueryString(url, QueryString.PDFTron, 1);

            responseObject.ContentFileName = zip ? Path.GetFileNameWithoutExtension(fileName) + ".zip" : fileName;
            return url;
        }
    }
}
