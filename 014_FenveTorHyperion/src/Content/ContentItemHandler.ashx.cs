/*
 * Streams a document revision's content item (main file, redlines, hotspots or a byte range for a
 * PDFTron viewer) to the HTTP response, and builds the URLs that point back at this handler.
 * ProcessRequestCore reads revision, content, view, type and data-type parameters from the query
 * string, sets CORS and content headers, then picks a branch by data type. Every branch delivers
 * bytes through the IContentStreamCallback.Write implementation, because this handler passes
 * itself as the callback to the facade stream methods. Any missing parameter, missing item, failed
 * write or exception ends in an empty flushed response. FormatContentItemHandlerUrl writes the
 * same query parameter names that ProcessRequestCore reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;

using FenveTor.EnterpriseService.Common.Supports;

using FenveTor.Supports;

using FenveTor.Logging;
using FenveTor.Logging.Helpers;

using FenveTor.SiteCache.Models.Services;

using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Hyperion.Abstracts;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Business.Facades;
using FenveTor.Hyperion.Business.WebApi;
using FenveTor.Hyperion.Business.Facades.Meridian;

using FenveTor.Explorer.Common.BusinessObjects.Comments;

namespace FenveTor.Hyperion.Content {
    // The global namespace Nebula (stream-service client) would hide the settings class otherwise.
    using Nebula = FenveTor.EnterpriseService.Common.Supports.Nebula;

    /// <summary>
    /// Serves content items via HTTP requests.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ContentItemHandler : BCHandlerBase, IContentStreamCallback {
       
        /// <summary>
        /// Data type from the CD parameter: missing or empty means regular, and any other value is
        /// parsed by enum name ignoring case. A value that names no member throws, and
        /// ProcessRequestCore's catch turns that into an empty response.
        /// </summary>
        private FenveTor.Explorer.Common.BusinessObjects.ContentDataType RequestedContentDataType {
            get {
                string displayType = GetContextQueryString(QueryString.CD);
                if (string.IsNullOrEmpty(displayType)) {
                    return FenveTor.Explorer.Common.BusinessObjects.ContentDataType.regular;
                }
                return (FenveTor.Explorer.Common.BusinessObjects.ContentDataType)Enum.Parse(
                    typeof(FenveTor.Explorer.Common.BusinessObjects.ContentDataType), displayType, true);
            }
        }

        /// <summary>
        /// Unlike the data type, an unknown CT value falls back to defaultType instead of throwing.
        /// </summary>
        private FenveTor.Explorer.Common.BusinessObjects.ContentType GetRequestedContentType(
            FenveTor.Explorer.Common.BusinessObjects.ContentType defaultType) {
            if (HasContextQueryString(QueryString.CT)) {
                var ct = defaultType;
                if (Enum.TryParse(GetContextQueryString(QueryString.CT), true, out ct)) {
                    return ct;
                }
            }
            return defaultType;
        }

        private string RequestedContentID {
            get {
                return GetContextQueryString(QueryString.ContID);
            }
        }

        private string RequestedRevisionID {
            get {
                return GetContextQueryString(QueryString.RevID);
            }
        }

        /// <summary>
        /// The request needs both RevID and ContID; without either, only an empty text/plain body
        /// is sent. Branches: redline goes to the Meridian feedback stream or a comment attachment,
        /// hotspot writes the hotspot item, and anything else looks up the item and sets download
        /// headers. Except where a branch returns, the PDFTron block may then serve a byte range,
        /// and the final call writes the whole item.
        /// </summary>
        protected override void ProcessRequestCore(System.Web.HttpContext context) {
            bool forViewing = HasContextQueryString(QueryString.ForViewing);

            try {
                string revisionID = this.RequestedRevisionID;
                string id = this.RequestedContentID;
                FenveTor.Explorer.Common.BusinessObjects.ContentDataType dataType = this.RequestedContentDataType;
                FenveTor.Explorer.Common.BusinessObjects.ContentType type = GetRequestedContentType(FenveTor.Explorer.Common.BusinessObjects.ContentType.snapshot);
                // Caching and buffering are set up before any header or body so that nothing from
                // earlier pipeline stages is sent with the content.
                context.Response.Cache.SetCacheability(HttpCacheability.Public);
                context.Response.ClearContent();
                context.Response.ClearHeaders();
                context.Response.Buffer = true;
                string url = context.Request.Path.ToLower();

                #region Set Headers
                string origin = context.Request.Headers["Origin"];
                // A recognised Origin is echoed back with credentials allowed. Any other caller
                // gets the wildcard origin, which browsers do not accept for credentialed
                // requests.
                if (!string.IsNullOrEmpty(origin) && IsAllowedOrigin(context, origin)) {
                    //'Cors Start
                    context.Response.Headers.Remove("Access-Control-Allow-Origin");
                    context.Response.AddHeader("Access-Control-Allow-Origin", origin);
                    context.Response.AddHeader("Access-Control-Allow-Credentials", "true");
                    //'Cors End
                } else {
                    context.Response.AddHeader("Access-Control-Allow-Origin", "*");
                }
                #endregion

                if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(revisionID)) {
                    context.Response.ContentType = "text/plain";
                    context.Response.ClearContent();
                    context.Response.Flush();
                    return;
                }

                // The view layout is resolved from the ViewID parameter and then passed to every
                // facade call.
                var view = LayoutFacade.GetServerViewLayout(BCHandlerBase.QueryStrings.ViewID, true);

                if (dataType == FenveTor.Explorer.Common.BusinessObjects.ContentDataType.redline) {
                    context.Response.AddHeader("content-type", "application/x-AMMeridianRedlines");

                    // With the Meridian redline flag set, redlines are streamed from the
                    // document's import source, addressed by the IFD document OID. The handler
                    // itself is the write callback, and the request ends here whatever the
                    // outcome.
                    if (BCHandlerBase.QueryStrings.ShowMeridianRedlines) {
                        // Get IFD document oid and its import source
                        var doc = ExplorerFacade.GetDocumentRevisionWithProperties(view, revisionID,
                            new List<string> { SystemProperty.IFDImportSourceID.ToString(), SystemProperty.IFDDocumentOID.ToString() });

                        var importSource = ExplorerFacade.GetImportSource(view, doc.GetPropertyValueString(SystemProperty.IFDImportSourceID));

                        var isContentReference = type.Equals(FenveTor.Explorer.Common.BusinessObjects.ContentType.reference);
                        ExplorerFeedbackFacade.GetRedlineStream(importSource.Name, importSource.Server,
                                                   doc.GetPropertyValueString(SystemProperty.IFDDocumentOID), 
                                                   isContentReference, this);
                        return;
                    } else {
                        // Views that disable redlines get an empty body.
                        if (!view.EnableShowRedlines) {
                            context.Response.ClearContent();
                            context.Response.Flush();
                            return;
                        }

                        // Get IFD document oid and its import source
                        var doc = ExplorerFacade.GetDocumentRevisionWithProperties(view, revisionID,
                            new List<string> { SystemProperty.IFDImportSourceID.ToString(), SystemProperty.IFDDocumentOID.ToString() });

                        string commentID = GetContextQueryString(QueryString.CommentID);
                        int commentNumber = -1;
                        // Redlines stored as a comment attachment are written straight to the
                        // response when CommentID parses as an integer and the attachment is of
                        // the Meridian redline type. In every other case execution falls through
                        // to the PDFTron check and the final full write.
                        if (int.TryParse(commentID, out commentNumber)) {
                            var attachment = CommentsFacade.LoadAttachment(view, commentNumber);
                            if (attachment != null && attachment.AttachmentType == AttachmentType.meridianRedlines) {
                                ((IContentStreamCallback)this).Write(attachment.Content, 0, attachment.Content.Length);
                                return;
                            }
                        }
                    }
                } else if (dataType == FenveTor.Explorer.Common.BusinessObjects.ContentDataType.hotspot) {
                    context.Response.AddHeader("content-type", "application/x-BCHotSpot");
                    context.Response.ContentType = "text/plain";

                    // A hotspot request is answered with the revision's hotspot item, written
                    // under that item's own revision and content IDs instead of the requested
                    // ones. It uses offset 0 and count -1, the same pair the full write at the end
                    // uses.
                    var content = ExplorerFacade.GetHotspotContentItem(view, revisionID);
                    if(content == null){
                        context.Response.ClearContent();
                        context.Response.Flush();
                        return;
                    }

                    if (!ExplorerFacade.WriteDocumentRevisionContentItemToStream(view, content.RevisionID, content.ID, type,
                        dataType, this, 0, -1)) {
                        context.Response.ClearContent();
                        context.Response.Flush();
                    }
                    return;
                } else {
                    // The final argument is true unless ForViewing is present, so links built for
                    // viewing and links built for download resolve the item differently.
                    var ci = ExplorerFacade.GetDocumentRevisionContentItemForView(view, string.Empty, 
                        revisionID, type, GetContextQueryString(QueryString.PartName), !forViewing);

                    if (ci == null) {
                        context.Response.ClearContent();
                        context.Response.Flush();
                        return;
                    }

                    string fileName = ci.Name;
                    // The file extension without its dot, lower-cased, becomes the MIME subtype;
                    // for example "Plan.PDF" gives "application/pdf; name=\"Plan.PDF\"".
                    string ext = System.IO.Path.GetExtension(fileName);
                    if (!string.IsNullOrEmpty(ext)) {
                        ext = ext.Substring(1).ToLower();
                    }
                    context.Response.AddHeader("content-disposition",
                        string.Format("attachment; filename=\"{0}\"", HttpUtility.UrlPathEncode(fileName)));
                    context.Response.ContentType = string.Format("application/{0}; name=\"{1}\"", ext, HttpUtility.UrlPathEncode(fileName));
                }

                // Range handling runs only for the three type and data-type pairs listed, and only
                // when the PDFTron parameter is exactly "1". The comment's wording does not match
                // the condition; go by the condition.
                if (HasContextQueryString(QueryString.PDFTron)) {
                    //The rule is this, the content type = reference and content datatype = xod
                    //And the content type if snapshot and the datatype = pdf which means that the main rendition content is pdf
                    //Otherwise we'll return the normal content
                    if (type == FenveTor.Explorer.Common.BusinessObjects.ContentType.reference 
                            && dataType == FenveTor.Explorer.Common.BusinessObjects.ContentDataType.xod || 
                        type == FenveTor.Explorer.Common.BusinessObjects.ContentType.snapshot
                            && dataType == FenveTor.Explorer.Common.BusinessObjects.ContentDataType.pdf
                        || type == FenveTor.Explorer.Common.BusinessObjects.ContentType.reference
                            && dataType == FenveTor.Explorer.Common.BusinessObjects.ContentDataType.regular) {
                        string isPDFTron = GetContextQueryString(QueryString.PDFTron);
                        bool useRange = false;
                        if (!String.IsNullOrEmpty(isPDFTron) && String.Equals(isPDFTron, "1")) {
                            int offset = 0;
                            int count = -1;
                            // The Range header is read from the raw server variable, and a range
                            // is only honoured for non-regular data types such as xod or pdf.
                            string range = context.Request.ServerVariables["HTTP_RANGE"];
                            if (!string.IsNullOrEmpty(range) && dataType != FenveTor.Explorer.Common.BusinessObjects.ContentDataType.regular) {
                                var contentItem = dataType == FenveTor.Explorer.Common.BusinessObjects.ContentDataType.regular ?
                                    ExplorerFacade.GetDocumentRevisionContentItemForView(view, string.Empty, revisionID, type, string.Empty, false) :
                                    ExplorerFacade.GetXODContentItem(view, revisionID, type);
                                // The item's size sign carries meaning. A positive size is a file
                                // that can be streamed by range. A negative size is flipped
                                // positive here so that Content-Range reports the real length, but
                                // useRange stays false, so the computed offset and count go to the
                                // Meridian XOD stream instead.
                                if (contentItem != null && contentItem.Size != 0) {

                                    //Need this for moving back and forth
                                    if (contentItem.Size > 0) {
                                        useRange = true;
                                    } else {
                                        contentItem.Size = 0 - contentItem.Size;
                                    }

                                    //Range: bytes=11283-20664
                                    range = range.Remove(0, 6);
                                    // A suffix range asks for the last N bytes: for example "-500"
                                    // on a 2000-byte item gives count 500 and offset 1500, so end
                                    // is 1999.
                                    if (range.StartsWith("-")) {
                                        count = Convert.ToInt32(range.Substring(1));

                                        //Indexing begins at 0, everything else begins at 1
                                        //Example: A file has 20665 bytes, the point of view is from 0 - as shown in the Range: bytes=...
                                        //offset = (20665 - 0) - 1667  = 18998
                                        //count = 1667
                                        //Which represents the last 1667 bytes of the file 0-18997(18998) ... 18999-20665(1667)
                                        offset = (int)(contentItem.Size - count);
                                    } else {
                                        // For "100-199" the offset is 100 and count is 199 - 100 +
                                        // 1 = 100. When the end cannot be parsed, the item size is
                                        // used as the end instead. A start that does not parse as
                                        // an integer throws into the outer catch.
                                        string[] ranges = range.Split(Convert.ToChar("-"));
                                        offset = (Convert.ToInt32(ranges[0]));
                                        long rangeEnd = 0;
                                        count = (int)(ranges.Length > 1 && long.TryParse(ranges[1].ToString(), out rangeEnd) ?
                                            Convert.ToInt64(ranges[1]) : contentItem.Size) - offset + 1;
                                    }

                                    int end = offset + count - 1;
                                    // Status 206 and Content-Range are set before streaming, so
                                    // they apply whether the bytes come from the local item or
                                    // from the Meridian fallback.
                                    context.Response.StatusCode = 206;

                                    string contentRange = "bytes " + offset.ToString() + "-" + end.ToString() + "/" + contentItem.Size.ToString();
                                    context.Response.AddHeader("Content-Range", contentRange);
                                }
                            } else {
                                //Get the Contentitem to read in the size. If the size is greater than 0 then it's a regular
                                //file,it just needs to be written back to the user via a stream.  If the size is below 0 
                                //then it just needs its actual size and it's used a proxy for a BLOB
                                var contentItem = dataType == FenveTor.Explorer.Common.BusinessObjects.ContentDataType.regular ?
                                    ExplorerFacade.GetDocumentRevisionContentItemForView(view, string.Empty, revisionID, type, string.Empty, false) :
                                    ExplorerFacade.GetXODContentItem(view, revisionID, type);
                                // Without a Range header, a positive size still selects the local
                                // stream, written from offset 0 with count -1.
                                if (contentItem != null && contentItem.Size != 0 && contentItem.Size > 0) {
                                    //Since the Size is > 0, then we know it's a regular BCAFile which just needs to be streamed
                                    useRange = true;
                                }
                            }
                            // The local stream is tried first. If it is not used or returns false,
                            // the XOD is requested from the document's import source by its IFD
                            // revision, with the same offset and count. If that also fails,
                            // execution drops through to the full write below.
                            if (useRange && ExplorerFacade.WriteDocumentRevisionContentItemToStream(view, revisionID, id, type
                                , dataType, this, offset, count)) {
                                return;
                            } else {
                                //Add here for redline. we couldnt get access to the xod. We need to stream it from MAE
                                var doc = ExplorerFacade.GetDocumentRevisionWithProperties(view, revisionID,
                            new List<string> { SystemProperty.IFDImportSourceID.ToString(), SystemProperty.IFDDocumentOID.ToString(), SystemProperty.IFDRevision.ToString() });

                                var importSource = ExplorerFacade.GetImportSource(view, doc.GetPropertyValueString(SystemProperty.IFDImportSourceID));

                                if (ExplorerFeedbackFacade.GetMeridianXODStream(importSource.Name, importSource.Server, doc.GetPropertyValueString(SystemProperty.IFDRevision),
                                        this, offset, count, type == FenveTor.Explorer.Common.BusinessObjects.ContentType.reference)) {
                                    return;
                                }
                            }
                        }
                    }
                }

                // Default path for every case that did not return above. The whole item is
                // written, and a false result leaves an empty, flushed body.
                if (!ExplorerFacade.WriteDocumentRevisionContentItemToStream(view, revisionID, id, type, dataType, this, 0, -1)) {
                    context.Response.ClearContent();
                    context.Response.Flush();
                }
            } catch (Exception) {
                context.Response.ClearContent();
                context.Response.Flush();
            }
        }

        /// <summary>
        /// An origin is allowed when, with trailing slashes ignored and case ignored, it equals the
        /// scheme, host and port of this request. Failing that, it is allowed when it equals the
        /// authority of the default site cache server. Anything else, including a missing or
        /// malformed site cache URI, is rejected.
        /// </summary>
        private static bool IsAllowedOrigin(System.Web.HttpContext context, string origin) {
            string requestOrigin = context.Request.Url.GetLeftPart(UriPartial.Authority);
            if (string.Equals(origin.TrimEnd('/'), requestOrigin, StringComparison.OrdinalIgnoreCase)) {
                return true;
            }
            var siteCache = SiteCacheApi.GetDefaultInstance();
            Uri siteCacheUri;
            if (siteCache != null && siteCache.ServerUri != null
                && Uri.TryCreate(siteCache.ServerUri.ToString(), UriKind.Absolute, out siteCacheUri)) {
                return string.Equals(origin.TrimEnd('/'), siteCacheUri.GetLeftPart(UriPartial.Authority),
                    StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        /// <summary>
        /// Writes content to the output stream.
        /// </summary>
        /// <param name="buffer">The buffer that contains the content.</param>
        /// <param name="offset">The offset to begin writing to the stream.</param>
        /// <param name="count">The number of bytes from the buffer to write.</param>
        void IContentStreamCallback.Write(byte[] buffer, int offset, int count) {
            try {
                // The response comes from the current HTTP context rather than a stored one,
                // because facades call this method back during the request.
                var response = System.Web.HttpContext.Current.Response;
                // Bytes are written only while the client is still connected. A count of zero or
                // less skips the write but still flushes.
                if (response.IsClientConnected) {
                    if (count > 0) {
                        response.OutputStream.Write(buffer, offset, count);
                    }
                    // Flushing after each chunk pushes data to the client as it arrives instead of
                    // holding the whole item in the buffer.
                    response.Flush();
                }
            } catch (Exception) {
                // Swallow large number of exceptions we get when the client disconnects while 
                // downloading a document
            }
        }

        internal static bool UrlHostsEqual(string urlOne, string urlTwo) {
            if (string.IsNullOrWhiteSpace(urlOne)) {
                return false;
            }
            if (string.IsNullOrWhiteSpace(urlTwo)) {
                return false;
            }

            int c = urlOne.IndexOf("://");
            if (c < 0) {
                return false;
            }

            c += 3;
            int c2 = urlOne.IndexOf('/', c);
            if (c2 < c) {
                return false;
            }

            string urlHost1 = urlOne.Substring(c, (c2 - c));
            if (string.IsNullOrWhiteSpace(urlHost1)) {
                return false;
            }

            c = urlTwo.IndexOf("://");
            if (c < 0) {
                return false;
            }

            c += 3;
            c2 = urlTwo.IndexOf('/', c);
            if (c2 < c) {
                return false;
            }

            string urlHost2 = urlTwo.Substring(c, (c2 - c));
            if (string.IsNullOrWhiteSpace(urlHost2)) {
                return false;
            }

            return urlHost1.Equals(urlHost2, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Builds a link to this handler carrying the parameters ProcessRequestCore reads: RevID,
        /// ContID, ViewID, CT, CD, and PartName for parts. When forDownload is false it also adds
        /// ForViewing, which changes how the item is looked up.
        /// </summary>
        internal static string FormatContentItemHandlerUrl(string rootUrl, FenveTor.Hyperion.Business.WebCache.ViewLayout view,
            FenveTor.Explorer.Common.BusinessObjects.ContentItem ci, bool useMeridianRedlines, bool forDownload) {

            string directUrl = string.Empty;
            // Only regular content gets a direct site-cache URL, and only when a default site
            // cache exists and the deployment is not hosted. The revision ID fills both of the
            // last two route segments.
            if (ci.ContentDataType == FenveTor.Explorer.Common.BusinessObjects.ContentDataType.regular) {
                var siteCache = SiteCacheApi.GetDefaultInstance();
                if (siteCache != null && !Nebula.Custom.IsHosted) {
                    directUrl = string.Format("{0}/api/cache/{1}/{2}/{2}",
                        siteCache.ServerUri, EscapeRouteString(view.RepositoryName), ci.RevisionID);
                }
            }

            string url = rootUrl;
            // Ensures the root ends with a slash and with "Content/". For example a root ending in
            // "/app" becomes ".../app/Content/ContentItemHandler.ashx/" followed by the sanitised
            // item name.
            if (!rootUrl.EndsWith("/", StringComparison.OrdinalIgnoreCase)) {
                url += "/";
            }
            if (!rootUrl.EndsWith("Content/", StringComparison.OrdinalIgnoreCase)) {
                url += "Content/";
            }
            url += "ContentItemHandler.ashx/" + ci.Name.RemoveInvalidCharactersFromUrl();
            // With a direct URL, the handler URL is carried as its DirectURL parameter. The
            // remaining parameters are then appended to the cache URL rather than to the handler
            // URL.
            if (!string.IsNullOrWhiteSpace(directUrl)) {
                directUrl = BCHandlerBase.AppendQueryString(directUrl, QueryString.DirectURL, url);
                url = directUrl + "?";
            }

            url = BCHandlerBase.AppendQueryString(url, QueryString.RevID, ci.RevisionID);
            if (ci.ID != null) {
                url = BCHandlerBase.AppendQueryString(url, QueryString.ContID, ci.ID);
            }
            url = BCHandlerBase.AppendQueryString(url, QueryString.ViewID, view.ClientViewID);
            url = BCHandlerBase.AppendQueryString(url, QueryString.CT, ci.ContentType.ToString());
            url = BCHandlerBase.AppendQueryString(url, QueryString.CD, ci.ContentDataType.ToString());

            if (ci.ContentType == FenveTor.Explorer.Common.BusinessObjects.ContentType.part) {
                url = BCHandlerBase.AppendQueryString(url, QueryString.PartName, ci.Name);
            }

            if (ci.ContentDataType ==  FenveTor.Explorer.Common.BusinessObjects.ContentDataType.redline) {
                // These fixed parameters are appended as raw text after the parameters added
                // above, so they always follow an existing query.
                url += "&stream-kind=1&No_ErrorUI=1&for-view=1";
                if (useMeridianRedlines) {
                    url = BCHandlerBase.AppendQueryString(url, QueryString.meridianrdln, "1");
                }
            }

            // Download links omit ForViewing, so the handler passes true as the last lookup
            // argument.
            if (!forDownload) {
                url = BCHandlerBase.AppendQueryString(url, QueryString.ForViewing, "1");
            }
            return url;
        }
    }
}
