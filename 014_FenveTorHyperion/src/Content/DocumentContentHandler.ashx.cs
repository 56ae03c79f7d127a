/*
 * Serves the content of one document revision over HTTP and supplies the URL that points at this
 * handler. ProcessRequest checks authentication and then hands off to ProcessRequestCore. That
 * method resolves the view and revision, checks permission, writes an audit entry, sets caching
 * headers, and asks ExplorerFacade to stream the content item. The facade passes this instance as
 * the IContentStreamCallback, so each chunk comes back through Write and goes to the current
 * response. If any step fails or nothing is streamed, the request ends with a not-found page or a
 * 404 status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Explorer.Common.Localizations;
using FenveTor.Hyperion.Abstracts;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Business.WebCache;
using System.IO;
using FenveTor.Hyperion.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;

namespace FenveTor.Hyperion.Content
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    
    public class DocumentContentHandler : BCHandlerBase, IHttpHandler, IContentStreamCallback
    {
        #region IHttpHandler Members

        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="context">The context.</param>
        public void ProcessRequest(HttpContext context)
        {
            // Forms-authenticated callers are sent to the login page. Any other unauthenticated
            // caller gets a SecurityException, so ProcessRequestCore runs only for authenticated
            // users.
            if (!SecurityUtils.IsUserAuthenticated())
            {
                if (context.User != null && context.User.Identity != null && context.User.Identity is System.Web.Security.FormsIdentity)
                {
                    System.Web.Security.FormsAuthentication.RedirectToLoginPage();
                    context.Response.End();
                }
                else
                {
                    throw new System.Security.SecurityException(ExplorerClientErrorCodes.ERR_NOTAUTHENTICATED);
                }
            }

            ProcessRequestCore(context);
        }

        protected override void ProcessRequestCore(HttpContext context)
        {
            // View and revision IDs are both required. Without them the request is logged and left
            // with an empty response, and no not-found handling runs.
            if (String.IsNullOrEmpty(QueryStrings.ViewID) || String.IsNullOrEmpty(QueryStrings.RevisionID))
            {
                LogFacade.WriteError("The IceDocumentContentHandler was invoked but the required Query string variables were not present. ", Logging.LogCategory.UI);
                return;
            }
            bool forViewing = false;
            string forViewingQueryString = GetContextQueryString(QueryString.ForViewing);
            int forViewingInt = 0;
            // The ForViewing value decides between viewing and downloading. A null value converts
            // to 0 and non-numeric text is swallowed and left at 0, so for example "1" gives
            // viewing while "abc" or a missing value gives download.
            try
            { forViewingInt = Convert.ToInt32(forViewingQueryString); }
            catch {}
            forViewing = forViewingInt > 0;

            try
            {
                ViewLayout view = LayoutFacade.GetServerViewLayout(QueryStrings.ViewID, true);
                string requestedRevisionID = QueryStrings.RevisionID;
                List<string> properties = new List<string>() { SystemProperty.DocumentName.ToString(), SystemProperty.DocumentLastModifiedDateTime.ToString() };
                Document document = ExplorerFacade.GetDocumentRevision(view, string.Empty, requestedRevisionID, properties);
                // When UseLatest is set and the requested revision is outdated, the document is
                // fetched again by document ID with no revision. The later content lookup then
                // uses that latest revision ID.
                if (QueryStrings.UseLatest && !document.IsLatestRevision)
                {
                    document = ExplorerFacade.GetDocumentRevision(view, document.ID, string.Empty, properties);
                    requestedRevisionID = document.RevisionID;
                }

                ContentType contentType = (ContentType)Enum.Parse(typeof(ContentType), QueryStrings.ContentType);
                ItemPermission requiredPermission;
                // Native content needs View or Download permission, and every other content type
                // needs VersionView or VersionDownload. A failed check throws, which the outer
                // catch logs before the not-found handling.
                if (contentType == ContentType.Native)
                {
                    requiredPermission = forViewing ? ItemPermission.View : ItemPermission.Download;
                }
                else
                {
                    requiredPermission = forViewing ? ItemPermission.VersionView : ItemPermission.VersionDownload;
                }
                if (!ExplorerFacade.CheckPermission(view, BusinessObjectCategory.Document, document.ID, null, requiredPermission))
                {
                    throw new UnauthorizedAccessException("Download denied: " + document.Name);
                }

                AuditActionType auditActionType = contentType == ContentType.Native ? AuditActionType.Download : AuditActionType.GetDocumentVersion;
                // The audit entry is written before the content item is fetched, so it is recorded
                // even if no content is found or streamed afterwards.
                ExplorerFacade.ExplorerService(view).Audit(view.RepositoryName, BusinessObjectCategory.Document, document.ID, document.RevisionID, auditActionType);

                string partName = QueryStrings.HybridPartName;
                // The final argument is true only for downloads (not viewing). When this returns
                // null, nothing is written and control falls through to the not-found handling.
                ContentItem ci = ExplorerFacade.GetDocumentRevisionContentItemForView(view, string.Empty, requestedRevisionID, contentType, partName, !forViewing);
                if (ci != null)
                {
                    context.Response.ClearContent();
                    context.Response.ClearHeaders();
                    string tempFileName = ci.Name;

                    // Renditions with redlines are never cached. Other content is cached publicly
                    // for two minutes and is validated by Last-Modified and an ETag.
                    if (QueryStrings.RenditionWithRedlines)
                    {
                        context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                    }
                    else
                    {
                        context.Response.Cache.SetCacheability(HttpCacheability.Public);
                        context.Response.Cache.SetMaxAge(new TimeSpan(0,2,0));

                        string lastModifiedPropName = (contentType == ContentType.Native) ? SystemProperty.DocumentLastModifiedDateTime.ToString() : SystemProperty.DocumentName.ToString();
                        DateTime? lastModifiedDateTime = document.Properties.FirstOrDefault(p => p.Name.Equals(lastModifiedPropName, StringComparison.OrdinalIgnoreCase)).Value as DateTime?;
                        if (lastModifiedDateTime != null)
                        {
                            context.Response.Cache.SetLastModified((DateTime)lastModifiedDateTime);
                        }

                        string eTag = "\"" + ci.Hash + "\"";
                        context.Response.Cache.SetETag(eTag);
                        string ifNoneMatch = context.Request.Headers.Get("If-None-Match");
                        // The quoted content hash acts as the ETag. A matching If-None-Match
                        // header, compared case-insensitively, ends the request with 304 and no
                        // body.
                        if (!string.IsNullOrWhiteSpace(ifNoneMatch) && ifNoneMatch.Equals(eTag, StringComparison.OrdinalIgnoreCase))
                        {
                            context.Response.StatusCode = (int)System.Net.HttpStatusCode.NotModified;
                            context.Response.Flush();
                            return;
                        }
                    }

                    string contentDescription = tempFileName;
                    string contentExtension = Path.GetExtension(contentDescription);
                    if (!String.IsNullOrEmpty(contentExtension)) contentExtension = contentExtension.Substring(1);
                    // The MIME type is built from the file extension without its dot, so
                    // "plan.pdf" gives "application/pdf". A name with no extension gives
                    // "application/".
                    context.Response.ContentType = string.Format("application/{0}", contentExtension);
                    // The URL-encoded name goes into both filename and filename*.
                    context.Response.AddHeader("content-disposition", string.Format("attachment; filename=\"{0}\"; filename*=UTF-8''{0}", HttpUtility.UrlEncode(contentDescription)));
                    context.Response.Buffer = true;

                    if (QueryStrings.RenditionWithRedlines)
                    {
                        // Both write paths stream through this instance's Write method. They
                        // return only when the facade reports success; a false result falls
                        // through to the not-found handling below.
                        if (ExplorerFacade.WriteRenditionWithReldines(view, requestedRevisionID, ci, this))
                        {
                            context.Response.Flush();
                            return;
                        }
                    }
                    else if (ExplorerFacade.WriteDocumentRevisionContentItemToStream(view, requestedRevisionID, ci.ID, ci.ContentType, ContentDataType.Unspecified, this))
                    {
                        context.Response.Flush();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(@"IDocumentContentHandler::ProcessRequest()-->" + ex.ToString(), Logging.LogCategory.UI);
            }

            // Reached after any exception, a missing content item or a failed write. Viewers are
            // redirected to a static not-found page; download requests get a plain 404 status
            // instead.
            if (forViewing)
            {
                context.Response.Clear();
                try
                {
                    context.Response.Redirect("~/Content/NotFound.htm");
                }
                catch (Exception) { }
            }
            else
            {
                context.Response.StatusCode = (int)System.Net.HttpStatusCode.NotFound;
            }
            context.Response.ClearContent();
            context.Response.Flush();
        }

        #endregion

        #region IContentStreamCallback Members

        /// <summary>
        /// Called by the facade for each chunk of content. Chunks with zero length, or arriving
        /// after the client has disconnected, are dropped. Each written chunk is flushed at once,
        /// so the response is sent as it streams.
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            //Each Buffer of data will be written out to the response.
            try
            {

                if ((count > 0) && (HttpContext.Current.Response.IsClientConnected))
                {
                    HttpContext.Current.Response.OutputStream.Write(buffer, offset, count);
                    HttpContext.Current.Response.Flush();
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(@"IContentStreamCallback::Write()->" + ex.ToString(), Logging.LogCategory.UI);
            }
        }

        #endregion

        #region utility

        /// <summary>
        /// Format document content handler Url.
        /// </summary>
        /// <param name="view">The referencing view.</param>
        /// <param name="ci">The content item that the URL will point to.</param>
        /// <returns>The URL in a correct format</returns>
        internal static string FormatDocumentContentHandlerUrl(string rootUrl, ViewLayout view, ContentItem ci)
        {
            // Builds the handler URL from the content item: revision ID, client view ID and
            // content type, plus the part name for Hybrid items and a flag of 1 for renditions
            // with redlines. For example, rootUrl "/app" yields
            // "/app/Content/DocumentContentHandler.ashx" followed by those parameters.
            if (ci == null) throw new ArgumentNullException("contentItem");
            string documentContentHandlerUrl = null;
            documentContentHandlerUrl = string.Format("{0}/Content/DocumentContentHandler.ashx", rootUrl);
            // revision id
            documentContentHandlerUrl = AppendQueryString(documentContentHandlerUrl, QueryString.RevID, ci.RevisionID);
            // view id
            documentContentHandlerUrl = AppendQueryString(documentContentHandlerUrl, QueryString.ViewID, view.ClientViewID);
            // content type
            documentContentHandlerUrl = AppendQueryString(documentContentHandlerUrl, QueryString.CT, ci.ContentType.ToString());

            if (ci.ContentType == ContentType.Hybrid)
            {
                documentContentHandlerUrl = AppendQueryString(documentContentHandlerUrl, QueryString.PartName, ci.Name);
            }
            if (ci.ContentDataType == ContentDataType.RenditionWithRedlines)
            {
                documentContentHandlerUrl = AppendQueryString(documentContentHandlerUrl, QueryString.RenditionWithRedlines, 1);
            }

            return documentContentHandlerUrl;
        }

        #endregion
    }
}
