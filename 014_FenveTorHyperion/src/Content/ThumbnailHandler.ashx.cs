/*
 * Serves a document revision's thumbnail as a JPEG download. ProcessRequestCore looks up the view
 * layout and revision from the query strings, sets short public caching and attachment headers,
 * then calls WriteContentToStream. That method asks the facade to stream the content, first with
 * the primary content type and then with the secondary one, passing this handler as the callback.
 * Each chunk arrives through the explicit Write implementation, which sets _contentExists. If no
 * attempt delivered data, a cached placeholder image is written instead, and errors are logged
 * rather than rethrown.
 */
using System;
using System.Web;
using System.Web.Services;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Hyperion.Abstracts;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.Supports;
using System.IO;

namespace FenveTor.Hyperion.Content
{ 
    /// <summary>
    /// Handles the requests for the thumbnail images
    /// </summary>
    public class ThumbnailHandler : BCHandlerBase, IHttpHandler, IContentStreamCallback
    {
        #region private properties
        /// <summary>
        /// Set by the stream callback and reset at the start of WriteContentToStream; together with
        /// the facade's return value it decides whether the placeholder image is needed.
        /// </summary>
        private bool _contentExists;
        #endregion

        private Document GetCurrentDocument(ViewLayout view)
        {
            return ExplorerFacade.GetDocumentRevision(view, QueryStrings.DocumentID, QueryStrings.RevisionID, null);
        }

        protected override void ProcessRequestCore(HttpContext context)
        {
            try
            {
                // Returns only when both IDs are missing; if either one is present the lookup goes
                // ahead.
                if (string.IsNullOrEmpty(QueryStrings.DocumentID) && string.IsNullOrEmpty(QueryStrings.RevisionID))
                {
                    return;
                }

                ViewLayout view = LayoutFacade.GetServerViewLayout(QueryStrings.ViewID, true);
                Document document = GetCurrentDocument(view);
                if (document != null)
                {
                    // For a document named "Report.pdf" this gives "Report.pdf.thumbnail.jpeg".
                    // The extension derived below is ".jpeg", and Substring(1) turns it into
                    // "jpeg", so the content type becomes "image/jpeg".
                    string tempFileName = string.Format("{0}.thumbnail.jpeg", document.Name);

                    string thumbnailExtension = Path.GetExtension(tempFileName);
                    if (!String.IsNullOrEmpty(thumbnailExtension)) thumbnailExtension = thumbnailExtension.Substring(1);

                    context.Response.Cache.SetCacheability(HttpCacheability.Public);
                    // Clients and proxies may reuse the response for 20 seconds.
                    context.Response.Cache.SetMaxAge(new TimeSpan(0, 0, 20));
                    context.Response.ClearContent();
                    context.Response.ClearHeaders();
                    context.Response.ContentType = string.Format("image/{0}", thumbnailExtension);
                    context.Response.Buffer = true;
                    // The name is URL-path-encoded before it goes into the header, so a space
                    // becomes %20.
                    tempFileName = HttpUtility.UrlPathEncode(tempFileName);
                    context.Response.AddHeader("content-disposition", string.Format("attachment; filename={0}", tempFileName));
                    // Uses the revision ID of the resolved document rather than the raw query
                    // string value.
                    WriteContentToStream(document.RevisionID);
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, Logging.LogCategory.UI);
            }
        }

        private void WriteContentToStream(string revisionID)
        {
            bool contentWriten = false;
            _contentExists = false;
            ContentType primaryContentType = ContentType.Thumbnail;
            ContentType secondaryContentType = ContentType.Native;
            // The view is fetched again here instead of being passed in from ProcessRequestCore.
            ViewLayout view = LayoutFacade.GetServerViewLayout(QueryStrings.ViewID, true);
            // These two view options swap the order, so native content is tried before the
            // thumbnail.
            if (view.ShowContentOption == ShowContentType.NativeOrHybrid || view.ShowContentOption == ShowContentType.NativeOrRendition)
            {
                primaryContentType = ContentType.Native;
                secondaryContentType = ContentType.Thumbnail;
            }
            try
            {
                try
                {
                    contentWriten = ExplorerFacade.WriteDocumentRevisionContentItemToStream(view, revisionID, string.Empty, primaryContentType,
                                                                                            ContentDataType.Thumbnail, this);
                }
                catch (Exception)
                {
                    // An exception from the first attempt is treated the same as a false return.
                    contentWriten = false; // if error, try with the secondary content type below
                }
                if (!contentWriten)
                {
                    contentWriten = ExplorerFacade.WriteDocumentRevisionContentItemToStream(view, revisionID, string.Empty, secondaryContentType,
                                                                                            ContentDataType.Thumbnail, this);
                }
            }
            catch (Exception)
            {
                contentWriten = false;
            }

            // if cant write content to stream, just write a "no content image"
            if (!contentWriten || !_contentExists)
            {
                // The cache entry is shared across requests. The first miss reads the file from
                // disk and stores its bytes for later requests.
                byte[] imageData = HttpRuntime.Cache["NO__CONTENT_IMAGE"] as byte[];
                if (imageData == null)
                {
                    imageData = System.IO.File.ReadAllBytes(HttpContext.Current.Server.MapPath("~/images/Dms/NoThumbnail.jpg"));
                    HttpRuntime.Cache["NO__CONTENT_IMAGE"] = imageData;
                }
                ((IContentStreamCallback)this).Write(imageData, 0, imageData.Length);
            }
        }

        #region IContentStreamCallback Members

        void IContentStreamCallback.Write(byte[] buffer, int offset, int count)
        {
            //Each Buffer of data will be written out to the response.
            try
            {
                HttpResponse response = HttpContext.Current.Response;

                // If the client has disconnected, the data is dropped, yet _contentExists is still
                // set, so no placeholder follows.
                if (response.IsClientConnected)
                {
                    // A zero-length chunk writes nothing but still flushes the response.
                    if (count > 0)
                    {
                        response.OutputStream.Write(buffer, offset, count);
                    }
                    response.Flush();
                }
                _contentExists = true;
            }
            catch (Exception)
            {
                //Swallow this error
            }
        }

        #endregion
    }
}
