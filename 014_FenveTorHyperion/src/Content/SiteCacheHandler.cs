/*
 * Streams a stored content item back to a site-cache caller that must run as the application pool
 * identity. Without a BCRequestID header, the request is first authorized against the user named
 * in BCSiteCacheUser, the requested view and the revision. WriteContent then finds the item by
 * content ID or by revision, and SetContentHeaders sets the caching headers and may answer 304.
 * The publish service then pushes the bytes back through this class's
 * IContentStreamCallback.Write. ProcessRequestCore maps exceptions to status codes: 403 for access
 * failures, 400 for argument errors and 500 for anything else.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Net;
using System.Security;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.ExplorerServer;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.ExplorerServer.Services.Import;
using FenveTor.Hyperion.Abstracts;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Content
{
    /// <summary>
    ///  Handles HTTP Requests from the Site Cache.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class SiteCacheHandler : BCHandlerBase, IHttpHandler, IContentStreamCallback
    {
        protected override void ProcessRequestCore(HttpContext context)
        {
            try
            {
                // This check runs for every request, whether or not BCRequestID is present; only
                // the per-user checks are skipped when it is.
                SecurityUtils.DemandCallerIsAppPoolIdentity();

                if (String.IsNullOrWhiteSpace(context.Request.Headers.Get("BCRequestID"))) //BCRequestID not handled use old authentication method
                {
                    CheckUserPermissions(context); // !!! this call must be always before accessing query strings
                }

                WriteContent(context);
            }
            catch (UnauthorizedAccessException ex)
            {
                LogFacade.WriteError(ex);
                context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                context.Response.End();
                return;
            }
            catch (SecurityException ex)
            {
                LogFacade.WriteError(ex);
                context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                context.Response.End();
                return;
            }
            catch (ArgumentException ex)
            {
                LogFacade.WriteError(ex);
                context.Response.StatusCode = (int)HttpStatusCode.BadRequest;
                context.Response.End();
                return;
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex);
                context.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
                context.Response.End();
                return;
            }

            // Reached only on the normal path, which also covers the 400, 404 and 304 statuses
            // that WriteContent sets without throwing.
            context.Response.Flush();
        }

        private void WriteContent(HttpContext context)
        {
            // Repository is the only query value required here; a missing one returns 400 before
            // any lookup.
            IPublishService publishService = DaldeVik.Application.Resolve<IPublishService>();

            string repositoryName = GetContextQueryString(QueryString.Repository);
            if (string.IsNullOrEmpty(repositoryName))
            {
                context.Response.StatusCode = (int)HttpStatusCode.BadRequest;
                return;
            }

            ContentItem ci = GetContentItem(context, repositoryName, publishService);
            if (null == ci)
            {
                context.Response.StatusCode = (int)HttpStatusCode.NotFound;
                return;
            }

            // A 304 from the conditional headers stops here, so no content is streamed.
            HttpStatusCode statusCode = SetContentHeaders(context, ci);
            if (statusCode != HttpStatusCode.OK)
            {
                context.Response.StatusCode = (int)statusCode;
                return;
            }

            // Passing this as the callback makes the service write each chunk through
            // IContentStreamCallback.Write, which flushes to the client as it goes.
            if (!publishService.WriteContentItemToStream(repositoryName, Convert.ToInt32(ci.ID), this))
            {
                // Headers may already have been flushed with earlier chunks, and setting
                // StatusCode then throws, so the failure is ignored.
                try
                {
                    context.Response.StatusCode = (int)HttpStatusCode.NotFound;
                }
                catch (Exception) { }
            }
        }

        private void CheckUserPermissions(HttpContext context)
        {
            // All four values must be read before validation: the account comes from a header, and
            // the view and revision from the query string.
            string accountName = context.Request.Headers.Get("BCSiteCacheUser");
            string ViewID = QueryStrings.ViewID;
            int RevisionID = RequestedRevisionID;
            ContentType ContentType = RequestedContentType;

            // get and validate user and view parameters
            if (String.IsNullOrWhiteSpace(accountName) ||
                String.IsNullOrWhiteSpace(ViewID) ||
                RevisionID <= 0)
            {
                throw new UnauthorizedAccessException("Invalid request to SiteCacheHandler.");
            }

            // validate user
            EnterpriseUser user = ProxyFacade.GetUserManagementClientContract().Client.GetUserByAccountName(accountName, null);
            if (user == null)
            {
                throw new UnauthorizedAccessException("Invalid request to SiteCacheHandler (" + accountName + ").");
            }

            // validate view
            string applicationName;
            // The transaction and application names filled in by the view check scope both the
            // document check and the permission check below.
            string transactionName;
            LayoutFacade.CheckAccesToViewForUser(user, ViewID, out transactionName, out applicationName);

            // validate that the requested document is in viewed transaction 
            if (!ExplorerFacade.IsDocumentInViewForUser(transactionName, user, applicationName, RevisionID))
            {
                throw new UnauthorizedAccessException("The requested document is not available in view '" + ViewID + "'.");
            }


            // check permissions for viewed repository
            IExplorerClientService client = DaldeVik.Application.Resolve<IExplorerClientService>();
            // Convert.ToInt32 gives 0 for a null value, and the empty catch turns non-numeric text
            // into 0 as well, so only a positive number means viewing.
            string forViewing = GetContextQueryString(QueryString.ForViewing);
            int forViewingInt = 0;
            try
            {
                forViewingInt = Convert.ToInt32(forViewing);
            }
            catch { }
            bool isForViewing = forViewingInt > 0;
            // Blob content asks for ViewBLOB or DownloadBLOB and every other type for the
            // rendition pair; with no CT value, the type defaults to ContentStreamData and a
            // rendition permission is checked.
            ItemPermission securityFlags = ContentType == ContentType.BlobContent
                ? isForViewing ? ItemPermission.ViewBLOB : ItemPermission.DownloadBLOB
                : isForViewing ? ItemPermission.ViewRendition : ItemPermission.DownloadRendition;
            if (!client.CheckPermissionForUser(transactionName, user, BusinessObjectCategory.Content, securityFlags, RevisionID))
            {
                throw new UnauthorizedAccessException("Download denied");
            }
        }

        private HttpStatusCode SetContentHeaders(HttpContext context, ContentItem contentItem)
        {
            // Clearing first discards any earlier headers and output, so only the caching and file
            // headers set below are sent.
            context.Response.Buffer = true;
            context.Response.ClearContent();
            context.Response.ClearHeaders();

            // Allow browsers to cache file for two minutes before checking if modified
            context.Response.Cache.SetCacheability(HttpCacheability.Public);
            // Public caching with a two-minute max age lets browsers reuse the file before they
            // revalidate.
            context.Response.Cache.SetMaxAge(new TimeSpan(0, 2, 0));

            // Set Last-Modified header
            if (contentItem.ModificationDate.HasValue)
            {
                context.Response.Cache.SetLastModified(contentItem.ModificationDate.Value);

                string reqIfModifiedSince = context.Request.Headers.Get("If-Modified-Since");
                if (!String.IsNullOrEmpty(reqIfModifiedSince))
                {
                    // HTTP dates carry whole seconds, so the stored date is truncated before
                    // comparison: 10:15:30.250 becomes 10:15:30.000. The parsed header is
                    // converted to UTC, and DateTime equality compares ticks only. A header
                    // DateTime.Parse cannot read throws FormatException, which ProcessRequestCore
                    // reports as 500.
                    var reqIfModifiedSinceDate = DateTime.Parse(reqIfModifiedSince).ToUniversalTime();
                    var tmpDate = contentItem.ModificationDate.Value;
                    if (tmpDate.Millisecond > 0)
                    {
                        tmpDate = tmpDate.Subtract(new TimeSpan(0, 0, 0, 0, tmpDate.Millisecond));
                    }
                    if (tmpDate == reqIfModifiedSinceDate)
                    {
                        context.Response.StatusCode = 304;
                        return HttpStatusCode.NotModified;
                    }
                }
            }

            // Set Etag header
            if (!String.IsNullOrWhiteSpace(contentItem.Hash))
            {
                // The hash is quoted to form a strong ETag. If-None-Match must equal it as a whole
                // string, ignoring case, so a list of tags or a weak W/ form does not match.
                var etag = "\"" + contentItem.Hash + "\"";
                context.Response.Cache.SetETag(etag);

                string reqIfNoneMatch = context.Request.Headers.Get("If-None-Match");
                if (!String.IsNullOrEmpty(reqIfNoneMatch) &&
                    reqIfNoneMatch.Equals(etag, StringComparison.OrdinalIgnoreCase))
                {
                    context.Response.StatusCode = 304;
                    return HttpStatusCode.NotModified;
                }
            }

            // Set Encoding, Content-Disposition
            var name = contentItem.Name;
            // The extension without its dot becomes the subtype: "report.pdf" gives
            // application/pdf, and a name with no extension gives "application/".
            var type = Path.GetExtension(name);
            if (!String.IsNullOrEmpty(type))
            {
                type = type.Substring(1);
            }

            context.Response.ContentType = string.Format("application/{0}", type);

            // Note that this has to "Encod ed with the RFC 3986 encoding defined in RFC 2047. This is equivalent to calling "
            // http://msdn2.microsoft.com/en-us/library/system.web.httpresponse.addheader.aspx
            context.Response.AddHeader("content-disposition", String.Format("attachment; filename=\"{0}\"; filename*=UTF-8\'\'{0}", HttpUtility.UrlEncode(name)));

            return HttpStatusCode.OK;
        }

        private ContentItem GetContentItem(HttpContext context, string repositoryName, IPublishService publishService)
        {
            // A positive content ID takes priority; otherwise a positive revision ID is used, and
            // with neither the result is null, which WriteContent reports as 404.
            int requestedContentID = RequestedContentID;
            if (requestedContentID > 0)
            {
                return publishService.GetContentItemForSiteCacheById(repositoryName, requestedContentID);
            }

            int requestedRevisionID = RequestedRevisionID;
            if (requestedRevisionID > 0)
            {
                // IsLatest counts only when it equals "True" in any letter case; PartName is
                // passed on as read, possibly null.
                var isLatestStr = GetContextQueryString(QueryString.IsLatest);
                bool isLatest = !string.IsNullOrWhiteSpace(isLatestStr) && isLatestStr.Equals("True", StringComparison.OrdinalIgnoreCase);
                return publishService.GetContentItemForSiteCache(repositoryName, requestedRevisionID, RequestedContentType, GetContextQueryString(QueryString.PartName), isLatest);
            }

            return null;
        }

        private ContentType RequestedContentType
        {
            get
            {
                string ct = GetContextQueryString(QueryString.CT);
                ContentType retVal;
                if (!String.IsNullOrWhiteSpace(ct) && Enum.TryParse<ContentType>(ct, true, out retVal))
                {
                    return retVal;
                }
                // A missing value, or one that names no ContentType member, falls back to
                // ContentStreamData; matching ignores case.
                return ContentType.ContentStreamData;
            }
        }

        private int RequestedRevisionID
        {
            get
            {
                return GetRequestedID(QueryString.RevID);
            }
        }

        private int RequestedContentID
        {
            get
            {
                return GetRequestedID(QueryString.ContID);
            }
        }

        private int GetRequestedID(QueryString queryString)
        {
            string id = GetContextQueryString(queryString);
            int retVal;
            if (!String.IsNullOrWhiteSpace(id) && Int32.TryParse(id, out retVal))
            {
                return retVal;
            }
            // -1 marks a missing or non-numeric ID. A parsed 0 is returned as is, but callers test
            // for greater than zero, so they treat it as absent too.
            return -1;
        }

        void IContentStreamCallback.Write(byte[] buffer, int offset, int count)
        {
            try
            {
                // Each chunk is flushed at once. Chunks are dropped once the client disconnects,
                // and exceptions never reach the publish service.
                HttpResponse response = HttpContext.Current.Response;
                if (response.IsClientConnected)
                {
                    if (count > 0)
                        response.OutputStream.Write(buffer, offset, count);

                    response.Flush();
                }
            }
            catch (Exception) { }
        }
    }
}
