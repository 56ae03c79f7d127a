using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Services;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Hyperion.Abstracts;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Business.Facades;
using FenveTor.Hyperion.Business.Facades.Meridian;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.Supports;
using FenveTor.Supports;


namespace FenveTor.Hyperion.Content
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class RedLineWriterHandler : BCHandlerBase, IHttpHandler
    {
        protected override void ProcessRequestCore(HttpContext context)
        {
            string viewId = GetContextRequestParam(QueryString.ViewID.ToString()) + String.Empty;
            string revisionId = GetContextRequestParam(QueryString.RevID.ToString()) + String.Empty;
            ViewLayout view = LayoutFacade.GetServerViewLayout(viewId, true);
            byte[] data = new byte[0];
            if (context.Request.Files.Count > 0)
            {
                Stream fileStream = context.Request.Files[0].InputStream;
                data = new byte[fileStream.Length];
                fileStream.Read(data, 0, (int)fileStream.Length);
            }
            else
            {
                data = AddMarkUpsForPDF(context, data);
            }

            // pdf redlines in viewer
            if (QueryStrings.ShowMeridianRedlines)
            {
                SaveRedliningForPDF(revisionId, view, data);
                return;
            }

            
            // for comments on images
            int revId = -1;
            int.TryParse(revisionId, out revId);

            string documentId = GetContextRequestParam(QueryString.DocID.ToString());

            if (string.IsNullOrWhiteSpace(documentId))
            {
                documentId = ExplorerFacade.GetDocumentRevisionWithProperties(view, revisionId, null).ID;
            }

            int docId = int.Parse(documentId);
            string commentIdStr = GetContextRequestParam(QueryString.CommentID.ToString());
            int commentId = -1;
            if (!string.IsNullOrWhiteSpace(commentIdStr))
            {
                int.TryParse(commentIdStr, out commentId);
            }
            int savedCommentId = CommentsFacade.SaveRedlineComment(view, revId, docId, commentId, data);
            context.Response.ContentType = "text/html";
            context.Response.Write("CommentID=" + savedCommentId.ToString());
        }

        private static byte[] AddMarkUpsForPDF(HttpContext context, byte[] data)
        {
            string contentType = context.Request.ContentType;
            if (contentType.IndexOf("application/x-www-form-urlencoded") == 0)
            {
                string strData = GetContextRequestParam("data");
                data = System.Text.Encoding.UTF8.GetBytes(strData);
            }

            if (contentType.IndexOf("multipart/form-data") == 0)
            {
                if (context.Request.Form != null && context.Request.Form.Count > 0)
                {
                    string strData = context.Request.Form["data"];
                    data = System.Text.Encoding.UTF8.GetBytes(strData);
                }
            }
            return data;
        }

        private static void SaveRedliningForPDF(string revisionID, ViewLayout view, byte[] redlineData)
        {
            List<string> props = new List<string> { SystemProperty.DocumentImportSourceName.ToString(), SystemProperty.DocumentID.ToString(), SystemProperty.DocumentMimeType.ToString() };
            Document doc = ExplorerFacade.GetDocumentRevisionWithProperties(view, revisionID, props);
            ImportSource mImportSource = ExplorerFacade.GetImportSource(view, doc.GetPropertyValueString(SystemProperty.DocumentImportSourceName));
            bool showNativeContentIfAvailable = (view.ShowContentOption != ShowContentType.HybridOrRendition);
            if (showNativeContentIfAvailable && !doc.GetPropertyValueBool(SystemProperty.DocumentMimeType) && doc.Name.ToLower().EndsWith(".pdf"))
            {
                // some documents are incorrectly marked as native components
                // and they are really rendition
                showNativeContentIfAvailable = false;
            }
            ExplorerFeedbackFacade.UpdateRedlineStream(mImportSource.Name, mImportSource.Server, doc.GetPropertyValueString(SystemProperty.DocumentID), showNativeContentIfAvailable, redlineData);
        }
    }
}
