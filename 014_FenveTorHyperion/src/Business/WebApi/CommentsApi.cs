/*
 * Serves JSON endpoints that list, count, add, edit, close and delete comments on the items of a
 * view, which may be documents or object tags. Each call resolves the view's layout through
 * LayoutFacade.GetServerViewLayout and passes it to every facade call. Attachments take two steps:
 * UPLOAD_ATTACHMENT_CONTENT stores the file in HyperionCache under a per-user key, and ADD_COMMENT
 * later takes that key, removes the entry and hands the attachment to AddCommentWithCore. Calls
 * that change a comment then broadcast a CommentChangedFeed through SendCommentNotification.
 * GetComments enriches each comment with permission flags, revision numbers, attachment names and
 * user display names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Comments;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Hyperion.Business.Facades;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.Feeds;
using FenveTor.Hyperion.LocalDtos.Comments;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.Themes;
using FenveTor.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
    public class CommentsApi : ExplorerClientJsonServiceBase
    {
        /// <summary>
        /// Works out a positive item ID, either from itemID or by looking it up from revisionID. It
        /// builds the comment, stamps it with the revision found for that item, saves it and sends
        /// a notification. Any exception is logged and returned as success false, with the
        /// exception message as the error.
        /// </summary>
        public object AddCommentWithCore(string viewID, string itemID, string revisionID, string text, Attachment attachment)
        {
            string error = "";
            try
            {
                var objectType = LayoutFacade.GetServerViewLayout(viewID, true);
                int iItemID = -1;
                // A failed TryParse already leaves 0 in iItemID, and 0 is handled the same way as
                // -1 by the checks below.
                if (!int.TryParse(itemID, out iItemID))
                {
                    iItemID = -1;
                }

                // Example: itemID "" and revisionID "57" parse to -1, so revision 57 is looked up
                // and its ID becomes the item ID.
                if (iItemID <= 0 && !string.IsNullOrEmpty(revisionID))
                {
                    if (objectType.Mode == BusinessObjectCategory.Document)
                    {
                        Document docRevision = ExplorerFacade.GetDocumentRevision(objectType, "", revisionID, null);
                        if (docRevision != null)
                        {
                            iItemID = int.Parse(docRevision.ID);
                        }
                    }
                    else if (objectType.Mode == BusinessObjectCategory.ObjectTag)
                    {
                        ObjectTag tagRevision = ExplorerFacade.GetObjectTagRevision(objectType, "", revisionID, null);
                        if (tagRevision != null)
                        {
                            iItemID = int.Parse(tagRevision.ID);
                        }
                    }
                }

                // Still not positive when the revision was not found or the view mode is neither
                // Document nor ObjectTag.
                if (iItemID <= 0)
                {
                    throw new ArgumentException("itemID");
                }

                // itemID is rewritten to the resolved number because the revision lookups below
                // take the ID as a string.
                itemID = iItemID.ToString();

                Comment comment = new Comment()
                {
                    ItemID = iItemID,
                    Category = objectType.Mode,
                    ModifiedBy = SecurityUtils.UserID,
                    CreatedBy = SecurityUtils.UserID,
                    Text = text
                };

                // Any mode other than Document is handled as an object tag here.
                if (objectType.Mode == BusinessObjectCategory.Document)
                {
                    Document revision = ExplorerFacade.GetDocumentRevision(objectType, itemID, null, null);
                    comment.RevisionID = int.Parse(revision.RevisionID);
                }
                else
                {
                    ObjectTag revision = ExplorerFacade.GetObjectTagRevision(objectType, itemID, null, null);
                    comment.RevisionID = int.Parse(revision.RevisionID);
                }

                if (attachment != null)
                {
                    comment.AttachmentType = attachment.AttachmentType;
                }

                // commentId in the response is read from the comment after this call, so it
                // carries the ID the facade set on it.
                CommentsFacade.AddComment(objectType, comment, attachment);

                // Reached only after a successful save; a failure jumps to the catch and sends no
                // notification.
                SendCommentNotification(comment);

                return new { success = true,  commentId = comment.ID};
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, Logging.LogCategory.Common);
                error = ex.Message;
            }
            return new { success = false, error = error };
        }

        [JsonMethod("POST_COMMENT_APP")]
        public object AppPostComment(string ViewID, string DocID, string img)
        {
            // This call sits outside AddCommentWithCore's try, so a string that is not valid
            // Base64 throws out of this method instead of producing the error result.
            byte[] array = System.Convert.FromBase64String(img);

            // The name uses six hex characters starting at index 1 of the 32-character GUID, for
            // example "3f09c1.jpg".
            Attachment attachment = new Attachment()
                {
                    AttachmentType = AttachmentType.InlineImage,
                    Content = array,
                    DisplayName = Guid.NewGuid().ToString("N").Substring(1, 6) + ".jpg"
                };

            // DocID is passed as the revision ID with an empty item ID, so AddCommentWithCore
            // finds the item through the revision lookup path.
            return AddCommentWithCore(ViewID, "", DocID, "Posted from iPad.", attachment);
        }

        [JsonMethod("DELETE_COMMENT")]
        public object DeleteComment(int commentID, string viewID)
        {
            ViewLayout objectType = LayoutFacade.GetServerViewLayout(viewID, true);
            Comment comment = CommentsFacade.LoadComment(objectType, commentID);
            if (comment != null)
            {
                CommentsFacade.DeleteComment(objectType, comment);
            }

            // Runs even when no comment was loaded, in which case the feed is sent with null Data.
            SendCommentNotification(comment);
            
            return new { success = true };
        }

        [JsonMethod("DELETE_ATTACHMENT_FROM_CACHE")]
        public object DeleteAttachmentContent(string key)
        {
            // Lets the client discard an uploaded attachment it will not post. The method reports
            // success whether or not the key existed.
            HyperionCache.Current.RemoveObjectFromCache(key);
            return new { success = true };
        }

        [JsonMethod("UPLOAD_ATTACHMENT_CONTENT")]
        public object UploadAttachmentContent()
        {
            try
            {
                // The comparison is case-sensitive against upper-case extensions, so the caller
                // upper-cases the name first. Example: "photo.png" becomes "PHOTO.PNG" and gives
                // InlineImage, while "report.pdf" gives File.
                Func<string, AttachmentType> getAttachTypeByFileName = fileName =>
                {
                    AttachmentType attachType = AttachmentType.File;
                    if (fileName.EndsWith(".JPG") || fileName.EndsWith(".JPEG") || fileName.EndsWith(".JPE") || fileName.EndsWith(".GIF") || fileName.EndsWith(".PNG") || fileName.EndsWith(".BMP"))
                    {
                        attachType = AttachmentType.InlineImage;
                    }
                    return attachType;
                };

                // Reads the multipart form field named "file" from the current HTTP request.
                var file = System.Web.HttpContext.Current.Request.Files["file"];
                
                if (file != null && file.ContentLength > 0)
                {
                    var fileName = System.IO.Path.GetFileName(file.FileName);
                    
                    //check if we have anything in stored in the whitelist
                    var whiteList = WebConfigDto.Current.CommentFileAttachmentFormats;
                    // Example: "Report.PDF" gives ".PDF", which becomes "pdf" after trimming the
                    // dot and lower-casing, and is then checked against the configured formats.
                    var extension = System.IO.Path.GetExtension(fileName).Trim(' ', '.').ToLower();
                    if (String.IsNullOrEmpty(extension) || !whiteList.Contains(extension))
                    {
                        // This ArgumentException is not an HttpException, so it is not caught
                        // below and propagates to the caller.
                        throw new ArgumentException("Only the following file extensions are allowed: " + string.Join(", ", whiteList));
                    }

                    // The limit is 52428800 bytes. It is checked only after the extension passes,
                    // so a disallowed type is rejected first even when it is oversized.
                    if (file.ContentLength > 52428800)
                    {
                        return new { success = false, fileName = fileName, tooBig = true };
                    }
                    
                    byte[] fileContent = null;
                    using (System.IO.BinaryReader reader = new System.IO.BinaryReader(file.InputStream))
                    {
                        fileContent = reader.ReadBytes(file.ContentLength);
                    }

                    // Example: user 42 gets "42_" followed by the current tick count. The client
                    // sends this key back to ADD_COMMENT or DELETE_ATTACHMENT_FROM_CACHE.
                    string key = string.Format("{0}_{1}", SecurityUtils.UserID, DateTime.Now.Ticks);
                    HyperionCache.Current.SetCachedObject(key, new Attachment() { DisplayName = fileName, AttachmentType = getAttachTypeByFileName(file.FileName.ToUpper()), Content = fileContent});
                    return new { success = true, key = key, fileName = fileName, fileClass = StyleManager.GetIconCSSName(fileName) };
                }
            }
            catch (System.Web.HttpException)
            {
                // Catch exception from http is typically due to file size. Return file size error.
                return new {success = false, tooBig = true};
            }

            // Reached when no file was posted or the posted file is empty.
            return new { success = false };
        }

        [JsonMethod("GET_COMMENTS_COUNT")]
        public object GetCommentsCount(string viewID, string itemID, string revisionID)
        {
            var objectType = LayoutFacade.GetServerViewLayout(viewID, true);
            // -1 marks an ID that was not supplied. A non-blank value that is not numeric makes
            // int.Parse throw. Only Open comments are counted.
            int iItemID = -1, iRevisionID=-1;
            if (!string.IsNullOrWhiteSpace(itemID))
            {
                iItemID = int.Parse(itemID);
            }
            if (!string.IsNullOrWhiteSpace(revisionID))
            {
                iRevisionID = int.Parse(revisionID);
            }
            int result = CommentsFacade.GetCommentsCount(objectType, iItemID, iRevisionID, CommentStatus.Open);
            return new { success = true, count = result };
        }

        [JsonMethod("GET_COMMENTS")]
        public List<CommentDto> GetComments(string viewID, string revisionID, string itemID, bool includeClosed)
        {
            // Unlike the count endpoint, this one requires both IDs to be numeric and throws
            // ArgumentException otherwise.
            var objectType = LayoutFacade.GetServerViewLayout(viewID, true);
            // Despite its name, isDoc holds the view's mode rather than a boolean.
            var isDoc = objectType.Mode;
            Int32 numberItemID = -1, numberRevisionID = -1;
            if (!Int32.TryParse(itemID, out numberItemID))
            {
                throw new ArgumentException("relatedItemID");
            }
            if (!Int32.TryParse(revisionID, out numberRevisionID))
            {
                throw new ArgumentException("revisionID");
            }

            var comments = CommentsFacade.GetItemComments(objectType, numberItemID, numberRevisionID, includeClosed);
            // Comments are ordered oldest first by modification date.
            comments = comments.OrderBy(p => p.ModificationDate).ToList();

            List<CommentDto> result = new List<CommentDto>();
            if (comments != null)
            {
                var userIDs = new List<int>();
                var attachIDs = new List<int>();
                var loginUserID = SecurityUtils.UserID;
                // The permissions are checked once per item, using the original string IDs, and
                // the same result applies to every comment in the list.
                var canAdd = ExplorerFacade.CheckPermission(objectType, isDoc, itemID, revisionID, ItemPermission.AddComment);
                var canDeleteAll = ExplorerFacade.CheckPermission(objectType, isDoc, itemID, revisionID, ItemPermission.DeleteComment);
                var canEditAll = ExplorerFacade.CheckPermission(objectType, isDoc, itemID, revisionID, ItemPermission.EditComment);
                var canClose = ExplorerFacade.CheckPermission(objectType, isDoc, itemID, revisionID, ItemPermission.CloseComment);

                foreach (var comment in comments)
                {
                    var jsComment = new CommentDto(comment);
                    var isOwner = comment.CreatedBy == loginUserID;
                    jsComment.CanEdit = comment.Status == CommentStatus.Open && (isOwner || canEditAll);// only an open comment can be edited, by its owner or by a user with the edit comment permission
                    jsComment.CanClose = canClose && comment.Status == CommentStatus.Open; // only an open comment can close
                    // Delete and add rights come from the item permissions alone; unlike editing,
                    // ownership plays no part.
                    jsComment.CanDelete = canDeleteAll;
                    jsComment.CanAdd = canAdd;
                    jsComment.RedlineEnabled = true;
                    // The revision number is fetched separately for each comment because comments
                    // can belong to different revisions of the item.
                    RevisionedItemBase revision = null;

                    if (isDoc == BusinessObjectCategory.Document)
                    {
                        revision = ExplorerFacade.GetDocumentRevision(objectType, comment.ItemID.ToString(), comment.RevisionID.ToString(),
                            new List<string>() { SystemProperty.RevisionNumber.ToString() });
                    }
                    else if (isDoc == BusinessObjectCategory.ObjectTag)
                    {
                        revision = ExplorerFacade.GetObjectTagRevision(objectType, comment.ItemID.ToString(), comment.RevisionID.ToString(),
                            new List<string>() { SystemProperty.RevisionNumber.ToString() });
                    }

                    if (revision != null)
                    {
                        // Appending string.Empty turns a null property value into "".
                        jsComment.RevisionNumber = revision.GetPropertyValueString(SystemProperty.RevisionNumber) + string.Empty;
                    }

                    result.Add(jsComment);

                    // The creator and modifier IDs are collected so that all user names can be
                    // fetched in one batch call below.
                    if (!userIDs.Contains(comment.CreatedBy))
                    {
                        userIDs.Add(comment.CreatedBy);
                    }

                    if (comment.CreatedBy != comment.ModifiedBy)
                    {
                        userIDs.Add(comment.ModifiedBy);
                    }

                    // Inline images are left out, so only comments with file-type attachments get
                    // a display name and icon class.
                    if (comment.AttachmentType != AttachmentType.None && comment.AttachmentType != AttachmentType.InlineImage)
                    {
                        attachIDs.Add(comment.ID);
                    }
                }

                if (attachIDs.Count > 0)
                {
                    // Only attachment metadata is loaded. Each attachment is matched back to its
                    // comment DTO through CommentID.
                    var list = CommentsFacade.LoadAttachmentWithoutContent(objectType, attachIDs);
                    foreach (Attachment attach in list)
                    {
                        CommentDto jsCommentWithAttach = result.FirstOrDefault(cmt => cmt.ID == attach.CommentID);
                        if (jsCommentWithAttach != null)
                        {
                            jsCommentWithAttach.AttachmentDisplayName = attach.DisplayName;
                            jsCommentWithAttach.AttachmentFileCssName = StyleManager.GetIconCSSName(attach.DisplayName);
                            jsCommentWithAttach.HasAttachment = true;
                        }
                    }
                }

                if (userIDs.Count > 0)
                {
                    // The using block disposes the user-management client wrapper once the names
                    // are filled in.
                    using (var userClient = ProxyFacade.GetUserManagementClientContract())
                    {
                        var users = userClient.Client.GetUsersByID(userIDs);
                        if (users != null && users.Count > 0)
                        {
                            foreach (CommentDto jsUser in result)
                            {
                                // Users are matched on BCID. DisplayName is used when it is
                                // present, otherwise the login Name.
                                var user = users.FirstOrDefault(u => u.BCID.Equals(jsUser.CreatedBy));
                                if (user != null)
                                {
                                    jsUser.CreatedByName = !string.IsNullOrEmpty(user.DisplayName) ? user.DisplayName : user.Name;
                                }

                                user = users.FirstOrDefault(u => u.BCID.Equals(jsUser.ModifiedBy));
                                if (user != null)
                                {
                                    jsUser.ModifiedByName = !string.IsNullOrEmpty(user.DisplayName) ? user.DisplayName : user.Name;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        [JsonMethod("ADD_COMMENT")]
        public object AddComment(string viewID, string itemID, string revisionID, string text, string attachmentKey)
        {
            // The cached attachment is removed before the comment is created, so a key can be used
            // only once. If the entry is missing or is not an Attachment, the comment is added
            // without one.
            Attachment attachment = null;
            if (!string.IsNullOrWhiteSpace(attachmentKey))
            {
                attachment = HyperionCache.Current.GetCachedObject(attachmentKey) as Attachment;
                HyperionCache.Current.RemoveObjectFromCache(attachmentKey);
            }

            return AddCommentWithCore(viewID, itemID, revisionID, text, attachment);
        }

        [JsonMethod("UPDATE_COMMENT")]
        public object UpdateCommentText(string viewID, int commentID, string text)
        {
            // Failures are logged and returned as success false without a message, unlike
            // AddCommentWithCore, which includes one.
            try
            {
                ViewLayout objectType = LayoutFacade.GetServerViewLayout(viewID, true);
                Comment comment = CommentsFacade.LoadComment(objectType, commentID);
                if (comment != null)
                {
                    comment.Text = text;
                    // Text edits pass false as the third argument, while status changes pass true.
                    CommentsFacade.UpdateComment(objectType, comment, false);
                }

                SendCommentNotification(comment);
                
                return new { success = true };
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, Logging.LogCategory.Common);
            }

            return new { success = false };
        }

        [JsonMethod("UPDATE_COMMENT_STATUS")]
        public object UpdateCommentStatus(string viewID, int commentID, string status)
        {
            ViewLayout objectType = LayoutFacade.GetServerViewLayout(viewID, true);
            CommentStatus parsedStatus = CommentStatus.Open;
            // Enum.TryParse matches member names case-sensitively, such as "Open", and also
            // accepts numeric strings.
            if (!Enum.TryParse<CommentStatus>(status, out parsedStatus))
            {
                throw new ArgumentException("status");
            }

            Comment comment = CommentsFacade.LoadComment(objectType, commentID);
            if (comment != null)
            {
                comment.Status = parsedStatus;
                CommentsFacade.UpdateComment(objectType, comment, true);
            }

            SendCommentNotification(comment);

            return new { success = true };
        }

        /// <summary>
        /// Broadcasts the changed comment to every connected streaming client inside
        /// SafeSendToStream. It is internal static, so other code in the assembly can send the same
        /// feed.
        /// </summary>
        internal static void SendCommentNotification(Comment comment)
        {
            StreamingConnection.SafeSendToStream(() =>
            {
                StreamingConnection.SendToConnectedClients(new CommentChangedFeed()
                {
                    Data = comment
                }, null);
            });
        }
    }
}
