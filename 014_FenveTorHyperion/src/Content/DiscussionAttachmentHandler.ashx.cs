/*
 * Returns the bytes of a comment attachment, chosen by the CommentID and ViewID query parameters,
 * as a downloadable file. FormatAttachmentHandlerUrl builds the matching link. Meridian redline
 * attachments get their own content type; every other attachment is sent as PNG. Any lookup
 * failure, exception or disconnected client ends in an empty flushed response.
 */
using System;
using System.Web;

using FenveTor.Logging;

using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Comments;

using FenveTor.Hyperion.Abstracts;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.Business.Facades;

namespace FenveTor.Hyperion.Content {
    public class DiscussionAttachmentHandler : BCHandlerBase {

        protected override void ProcessRequestCore(HttpContext context) {
            try {
                Attachment attachment = LoadAttachment();
                if (attachment != null) {
                    // An attachment without a display name is named from the current tick count
                    // with a .png extension.
                    string fileName = string.IsNullOrWhiteSpace(attachment.DisplayName) ?
                        string.Format("{0}.png", DateTime.Now.Ticks) : attachment.DisplayName;
                    // No-cache with a 20-second max-age keeps browsers from reusing a stale
                    // attachment for long.
                    context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                    context.Response.Cache.SetMaxAge(new TimeSpan(0, 0, 20));
                    context.Response.ClearContent();
                    context.Response.ClearHeaders();
                    context.Response.Buffer = true;

                    fileName = HttpUtility.UrlPathEncode(fileName);
                    context.Response.AddHeader("content-disposition",
                        string.Format("attachment; filename={0}", fileName));
                    if (attachment.AttachmentType == AttachmentType.meridianRedlines) 
                    {
                        context.Response.AddHeader("content-type", "application/x-AMMeridianRedlines");
                    }
                    else
                    {
                        context.Response.ContentType = "image/png";
                    }

                    var response = HttpContext.Current.Response;
                    // Content is written only if the client is still connected. A null or empty
                    // Content just flushes. A disconnected client falls through to the empty
                    // response below.
                    if (response.IsClientConnected) {
                        int length = (attachment.Content == null) ? 0 : attachment.Content.Length;
                        if (length > 0) {
                            response.OutputStream.Write(attachment.Content, 0, length);
                        }
                        response.Flush();
                        return;
                    }
                }
            } catch (Exception ex) {
                // Unlike ContentItemHandler, failures here are logged before the empty response is
                // sent.
                LogFacade.WriteError(ex, LogCategory.Worker);
            }
            context.Response.ClearContent();
            context.Response.Flush();
        }

        #region Private Functions
        /// <summary>
        /// Returns null when CommentID is missing, blank or not an integer. The view is resolved
        /// before these checks.
        /// </summary>
        private Attachment LoadAttachment() {
            int id = -1;
            var view = LayoutFacade.GetServerViewLayout(BCHandlerBase.QueryStrings.ViewID, true);

            if (string.IsNullOrWhiteSpace(GetContextQueryString(QueryString.CommentID))) {
                return null;
            }

            if (!int.TryParse(GetContextQueryString(QueryString.CommentID), out id)) {
                return null;
            }

            return CommentsFacade.LoadAttachment(view, id);
        }
        #endregion

        /// <summary>
        /// Builds the handler URL under the root's "Content/" folder, with RevID, ViewID and
        /// CommentID parameters. ForViewing is always added, and redline attachments also get the
        /// same fixed stream parameters that ContentItemHandler adds for redlines.
        /// </summary>
        internal static string FormatAttachmentHandlerUrl(string rootUrl, string viewID, string revisionID,
            FenveTor.Explorer.Common.BusinessObjects.Comments.Attachment attachment) {
            string url = rootUrl;
            if (!rootUrl.EndsWith("/", StringComparison.OrdinalIgnoreCase)) {
                url += "/";
            }
            if (!rootUrl.EndsWith("Content/", StringComparison.OrdinalIgnoreCase)) {
                url += "Content/";
            }
            url += "DiscussionAttachmentHandler.ashx/";

            url = BCHandlerBase.AppendQueryString(url, QueryString.RevID, revisionID);
            url = BCHandlerBase.AppendQueryString(url, QueryString.ViewID, viewID);
            url = BCHandlerBase.AppendQueryString(url, QueryString.CommentID, attachment.CommentID);
            if (attachment.AttachmentType == AttachmentType.meridianRedlines) {
                url += "&stream-kind=1&No_ErrorUI=1&for-view=1";
            }
            url = BCHandlerBase.AppendQueryString(url, QueryString.ForViewing, "1");
            return url;
        }
    }
}
