using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Hyperion.Abstracts;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Business.WebCache;

namespace FenveTor.Hyperion.Content
{
    /// <summary>
    /// Serves the download links that FormatDnlHandlerUrl builds: one revision's content of the
    /// requested type as an attachment; several revisions (or ZIP) as one zip, each item in its
    /// document's folder; with PdfMerge, the revisions' PDFs merged into one PDF. Every revision
    /// needs the download permission of its content type. The download itself was audited when
    /// the link was made (ExplorerData.PrepareDownloadData).
    /// </summary>
    public partial class DnlHandler : BCHandlerBase, IHttpHandler
    {
        protected override void ProcessRequestCore(HttpContext context)
        {
            try
            {
                if (String.IsNullOrEmpty(QueryStrings.ViewID) || String.IsNullOrEmpty(QueryStrings.RevisionID) || String.IsNullOrEmpty(QueryStrings.ContentType))
                {
                    LogFacade.WriteError("The DnlHandler was invoked but the required Query string variables were not present. ", Logging.LogCategory.UI);
                }
                else
                {
                    ViewLayout view = LayoutFacade.GetServerViewLayout(QueryStrings.ViewID, true);
                    ContentType contentType = (ContentType)Enum.Parse(typeof(ContentType), QueryStrings.ContentType);
                    List<string> revisionIDs = QueryStrings.RevisionID.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    List<ContentItem> items = GetContentItems(view, revisionIDs, contentType);

                    bool written;
                    if (HasContextQueryString(QueryString.PdfMerge))
                        written = WriteMergedPdf(context, view, items);
                    else if (HasContextQueryString(QueryString.ZIP) || revisionIDs.Count > 1)
                        written = WriteZip(context, view, items);
                    else
                        written = WriteContentItem(context, view, items.FirstOrDefault());

                    if (written)
                    {
                        context.Response.Flush();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(@"DnlHandler::ProcessRequest()-->" + ex.ToString(), Logging.LogCategory.UI);
            }

            context.Response.StatusCode = (int)System.Net.HttpStatusCode.NotFound;
            context.Response.ClearContent();
            context.Response.Flush();
        }

        /// <summary>
        /// The content items of the revisions (each one's latest revision with IsLatest; the XOD
        /// data with PDFTron), each placed in its document's download folder; with several
        /// revisions or a zip, native content brings the documents it refers to as parts. A
        /// revision whose content the user may not download fails the whole request.
        /// </summary>
        private static List<ContentItem> GetContentItems(ViewLayout view, List<string> revisionIDs, ContentType contentType)
        {
            var result = new List<ContentItem>();
            bool withParts = HasContextQueryString(QueryString.ZIP) || revisionIDs.Count > 1;
            string repositoryFolder = null;
            List<string> properties = new List<string>() { SystemProperty.DocumentName.ToString() };
            foreach (string revisionID in revisionIDs)
            {
                string requestedRevisionID = revisionID;
                Document document = ExplorerFacade.GetDocumentRevision(view, string.Empty, requestedRevisionID, properties);
                if (QueryStrings.UseLatest && !document.IsLatestRevision)
                {
                    document = ExplorerFacade.GetDocumentRevision(view, document.ID, string.Empty, properties);
                    requestedRevisionID = document.RevisionID;
                }

                ItemPermission requiredPermission = contentType == ContentType.Native ? ItemPermission.Download : ItemPermission.VersionDownload;
                if (!ExplorerFacade.CheckPermission(view, BusinessObjectCategory.Document, document.ID, null, requiredPermission))
                {
                    throw new UnauthorizedAccessException("Download denied: " + document.Name);
                }

                ContentItem ci = HasContextQueryString(QueryString.PDFTron)
                    ? ExplorerFacade.GetXODContentItem(view, requestedRevisionID, contentType)
                    : ExplorerFacade.GetDocumentRevisionContentItemForView(view, string.Empty, requestedRevisionID, contentType, null, true);
                if (ci == null)
                {
                    throw new FileNotFoundException("No content: " + document.Name);
                }

                if (repositoryFolder == null)
                {
                    repositoryFolder = GetDocumentRepositoryFolderName(document);
                }
                ci.RelativeStreamPath = GetDocumentFolderPath(view, repositoryFolder, document.ParentFolderID);
                result.Add(ci);
                if (withParts && ci.ContentType == ContentType.Native)
                {
                    result.AddRange(GetReferencedContentItems(view, repositoryFolder, requestedRevisionID, true));
                }
            }
            // A part that several revisions share goes in once, in the folder of the first.
            return result.GroupBy(ci => string.Format("{0}|{1}|{2}", ci.ID, ci.ContentType, ci.ContentDataType)).Select(g => g.First()).ToList();
        }

        /// <summary>
        /// Starts an attachment response of the given file name.
        /// </summary>
        private static void BeginAttachment(HttpContext context, string fileName)
        {
            context.Response.ClearContent();
            context.Response.ClearHeaders();
            string contentExtension = Path.GetExtension(fileName);
            if (!String.IsNullOrEmpty(contentExtension)) contentExtension = contentExtension.Substring(1);
            context.Response.ContentType = string.Format("application/{0}", contentExtension);
            context.Response.AddHeader("content-disposition", string.Format("attachment; filename=\"{0}\"; filename*=UTF-8''{0}", HttpUtility.UrlEncode(fileName)));
            context.Response.Buffer = true;
        }

        private bool WriteContentItem(HttpContext context, ViewLayout view, ContentItem ci)
        {
            if (ci == null)
                return false;
            BeginAttachment(context, ci.Name);
            // DocumentContentHandler's stream callback writes each buffer to the response.
            return ExplorerFacade.WriteDocumentRevisionContentItemToStream(view, ci.RevisionID, ci.ID, ci.ContentType, ci.ContentDataType, new DocumentContentHandler());
        }

        /// <summary>
        /// One zip of the items, each at its folder (RelativeStreamPath) under its name, built in
        /// a temporary file and then sent.
        /// </summary>
        private static bool WriteZip(HttpContext context, ViewLayout view, List<ContentItem> items)
        {
            if (items.Count == 0)
                return false;
            string zipPath = Path.GetTempFileName();
            try
            {
                using (var zipFile = new FileStream(zipPath, FileMode.Create))
                using (var zip = new ZipArchive(zipFile, ZipArchiveMode.Create))
                {
                    foreach (var ci in items)
                    {
                        string entryName = String.IsNullOrEmpty(ci.RelativeStreamPath) ? ci.Name : ci.RelativeStreamPath.Replace('\\', '/') + "/" + ci.Name;
                        using (var entryStream = zip.CreateEntry(entryName).Open())
                        {
                            if (!ExplorerFacade.WriteDocumentRevisionContentItemToStream(view, ci.RevisionID, ci.ID, ci.ContentType, ci.ContentDataType, new StreamCallback(entryStream)))
                                return false;
                        }
                    }
                }
                BeginAttachment(context, Path.GetFileNameWithoutExtension(items[0].Name) + ".zip");
                context.Response.WriteFile(zipPath);
                context.Response.Flush();
                return true;
            }
            finally
            {
                File.Delete(zipPath);
            }
        }

        /// <summary>
        /// The items (PDF content) merged in their order into one PDF by PDFNet, which refuses
        /// without its licence.
        /// </summary>
        private static bool WriteMergedPdf(HttpContext context, ViewLayout view, List<ContentItem> items)
        {
            if (items.Count == 0)
                return false;
            var sourcePaths = new List<string>();
            string mergedPath = Path.GetTempFileName();
            try
            {
                foreach (var ci in items)
                {
                    string sourcePath = Path.GetTempFileName();
                    sourcePaths.Add(sourcePath);
                    using (var source = new FileStream(sourcePath, FileMode.Create))
                    {
                        if (!ExplorerFacade.WriteDocumentRevisionContentItemToStream(view, ci.RevisionID, ci.ID, ci.ContentType, ci.ContentDataType, new StreamCallback(source)))
                            return false;
                    }
                }
                PDFTronUtils.MergePdfDocuments(sourcePaths, mergedPath);
                BeginAttachment(context, Path.GetFileNameWithoutExtension(items[0].Name) + ".pdf");
                context.Response.WriteFile(mergedPath);
                context.Response.Flush();
                return true;
            }
            finally
            {
                sourcePaths.ForEach(File.Delete);
                File.Delete(mergedPath);
            }
        }

        /// <summary>
        /// Writes the streamed content to a stream (a zip entry, a temporary file).
        /// </summary>
        private class StreamCallback : IContentStreamCallback
        {
            private readonly Stream _stream;

            public StreamCallback(Stream stream)
            {
                _stream = stream;
            }

            public void Write(byte[] buffer, int offset, int count)
            {
                if (count > 0)
                    _stream.Write(buffer, offset, count);
            }
        }
    }
}
