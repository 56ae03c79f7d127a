/*
 * Serves comment operations for repository documents and assets: listing, adding, updating,
 * deleting and fetching a comment's attachment, translating between the web API comment model and
 * the explorer comment service. The item-level public methods parse the item identifier, choose a
 * business object category (DMSDocRevision for documents, ObjTag for assets), resolve a view
 * definition from the identifier's source id, and use that view's repository name for every
 * service call. Lookups of the document or asset yield its current revision id, which feeds
 * permission checks and comment queries. Mutations check permissions first, then raise script
 * events carrying a fresh comment count unless web config disables comment events, and finally
 * return the comment reloaded from the service.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Comments;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.ExplorerServer.Services.Comments;
using FenveTor.ExplorerServer.Services.Explorer;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Streams;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Comment = IXMEFEN.MeridianEdm.Web.Api.Models.Responses.Comment;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
    /// <summary>
    /// Stateless apart from the injected collaborators, so one instance can serve several calls;
    /// every method works out the repository and category again from the item id it is given.
    /// </summary>
    public class RepositoryCommentFacade : ICommentFacade
    {
        /// <summary>
        /// Explorer comment service used for all loading and writing of comments and attachments.
        /// </summary>
        private readonly ICommentService _commentServices;
        private readonly IEnterpriseServiceProvider _services;
        private readonly IRepositoryViewFactory _viewFactory;
        /// <summary>
        /// Explorer client service used for permission checks and for looking up document and asset
        /// revisions.
        /// </summary>
        private readonly IExplorerClientService _explorerClientService;
        private readonly ILocalizedValuesProvider _localization;
        private readonly IMimeTypeMapper _mimeMapper;
        private readonly IEnterpriseWebAppConfig _webConfig;
        private readonly IScriptEventFacade _scriptEvents;

        /// <summary>
        /// The comment and explorer client services are not injected directly but pulled from the
        /// enterprise service provider, so that provider must be usable at construction time.
        /// </summary>
        public RepositoryCommentFacade(IEnterpriseServiceProvider services,
            IRepositoryViewFactory viewFactory,
            ILocalizedValuesProvider localization,
            IMimeTypeMapper mimeMapper,
            IEnterpriseWebAppConfig webConfig,
            IScriptEventFacade scriptEvents)
        {
            this._services = services;
            this._commentServices = this._services.GetExplorerService<ICommentService>();
            this._localization = localization;
            this._viewFactory = viewFactory;
            this._explorerClientService = this._services.GetExplorerService<IExplorerClientService>();
            this._mimeMapper = mimeMapper;
            this._webConfig = webConfig;
            this._scriptEvents = scriptEvents;
        }

        /// <summary>
        /// Streams the attachment of one comment into the callback. Nothing is written, and nothing
        /// is thrown, when the comment has no attachment or when the loaded attachment's ID differs
        /// from attachmentId, because the service loads attachments by comment id alone.
        /// </summary>
        public void GetCommentAttachment(string itemId, ItemType itemType, int commentId, int attachmentId, IContentStreamCallback callbackStream)
        {
            // Any item type other than Document is handled as an asset.
            var bizCategory = (itemType == ItemType.Document) ? BusinessObjectCategory.DMSDocRevision : BusinessObjectCategory.ObjTag;
            var identity = ItemIdentifier.Parse(itemId);
            var viewDef = this._viewFactory.GetViewDefinition(identity.SourceId, bizCategory);

            // Throws not found unless the comment exists and belongs to this item, so an
            // attachment cannot be read through another item's id.
            this.ThrowIfCommentNotOfItem(commentId, identity, viewDef.View.RepositoryName, bizCategory);

            var attachment = this._commentServices.LoadAttachment(viewDef.View.RepositoryName, bizCategory, commentId);

            if (attachment != null && attachmentId == attachment.ID)
            {
                // The media type comes from the display name's extension: "report.pdf" gives
                // ".pdf", which is mapped; a name without an extension leaves the callback's media
                // type unchanged.
                var extension = System.IO.Path.GetExtension(attachment.DisplayName);
                if (!String.IsNullOrEmpty(extension))
                {
                    callbackStream.MediaType = this._mimeMapper.Map(extension);
                }

                var buffer = attachment.Content;
                // The whole content buffer is written in one call.
                callbackStream.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// The asset's revision is resolved before the item id is parsed, so a non-numeric id
        /// already fails inside GetAssetRevisionId with a not found error and never reaches the
        /// query with id 0.
        /// </summary>
        public List<Comment> GetAssetComments(string assetId)
        {
            var identity = ItemIdentifier.Parse(assetId);
            int identityId;
            var viewDef = this._viewFactory.GetViewDefinition(identity.SourceId, BusinessObjectCategory.ObjTag);
            var revisionId = this.GetAssetRevisionId(viewDef, identity);
            int.TryParse(identity.ItemId, out identityId);
            return this.GetComments(identityId, revisionId, viewDef.View.RepositoryName, BusinessObjectCategory.ObjTag);
        }

        /// <summary>
        /// Parses the item id before the revision lookup, but a non-numeric id still ends in the
        /// not found error thrown by GetDocumentRevisionId.
        /// </summary>
        public List<Comment> GetDocumentComments(string documentId)
        {
            var identity = ItemIdentifier.Parse(documentId);
            int identityId;
            int.TryParse(identity.ItemId, out identityId);
            var viewDef = this._viewFactory.GetViewDefinition(identity.SourceId, BusinessObjectCategory.DMSDocRevision);
            var revisionId = this.GetDocumentRevisionId(viewDef, identity);

            return this.GetComments(identityId, revisionId, viewDef.View.RepositoryName, BusinessObjectCategory.DMSDocRevision);
        }

        /// <summary>
        /// The original documentId string is passed on, and AddComment parses it again to get the
        /// numeric item id.
        /// </summary>
        public Comment AddDocumentComment(string documentId, Comment comment)
        {
            var identity = ItemIdentifier.Parse(documentId);
            var viewDef = this._viewFactory.GetViewDefinition(identity.SourceId, BusinessObjectCategory.DMSDocRevision);
            var revisionId = this.GetDocumentRevisionId(viewDef, identity);

            return this.AddComment(comment, documentId, revisionId, viewDef.View.RepositoryName, BusinessObjectCategory.DMSDocRevision);
        }

        public Comment AddAssetComment(string assetId, Comment comment)
        {
            var identity = ItemIdentifier.Parse(assetId);
            var viewDef = this._viewFactory.GetViewDefinition(identity.SourceId, BusinessObjectCategory.ObjTag);
            var revisionId = this.GetAssetRevisionId(viewDef, identity);

            return this.AddComment(comment, assetId, revisionId, viewDef.View.RepositoryName, BusinessObjectCategory.ObjTag);
        }

        /// <summary>
        /// Validates first, so a null comment fails before any repository lookup. The revision is
        /// resolved before the ownership check, so a missing item reports the item as not found
        /// rather than the comment.
        /// </summary>
        public Comment UpdateComment(string itemId, ItemType itemType, int commentId, Comment comment)
        {
            this.ValidateCommentParameters(comment);

            var bizCategory = (itemType == ItemType.Document) ? BusinessObjectCategory.DMSDocRevision : BusinessObjectCategory.ObjTag;
            var identity = ItemIdentifier.Parse(itemId);
            var viewDef = this._viewFactory.GetViewDefinition(identity.SourceId, bizCategory);
            var revisionId = (bizCategory == BusinessObjectCategory.DMSDocRevision) ? this.GetDocumentRevisionId(viewDef, identity) : this.GetAssetRevisionId(viewDef, identity);

            this.ThrowIfCommentNotOfItem(commentId, identity, viewDef.View.RepositoryName, bizCategory);

            // Text and status are updated in two separate service calls, each with its own
            // permission check; if the status check throws, the text update has already been
            // stored.
            this.UpdateCommentText(commentId, itemId, viewDef, revisionId, comment.Text, bizCategory);
            this.UpdateCommentStatus(commentId, itemId, viewDef, revisionId, comment.Status, bizCategory);

            if (!this._webConfig.DisableCommentEvents)
            {
                // Reloads the full comment list of the item only to get the count passed to the
                // events.
                int commentCount = bizCategory == BusinessObjectCategory.DMSDocRevision ? this.GetDocumentComments(itemId).Count : this.GetAssetComments(itemId).Count;

                // The attachment type reported in the events comes from the request model, not
                // from the stored comment.
                var attachmentType = (comment.AttachmentItem != null) ? (AttachmentType)comment.AttachmentItem.Type : AttachmentType.None;
                this._scriptEvents.RaiseUpdateCommentEvent(itemId, bizCategory, comment.Text, attachmentType, commentCount);

                // The close event is raised in addition to the update event whenever the requested
                // status is Closed, whatever the comment's status was before.
                if (comment.Status == Comment.CommentStatus.Closed)
                {
                    this._scriptEvents.RaiseCloseCommentEvent(itemId, bizCategory, comment.Text, attachmentType, commentCount);
                }
            }

            // Returns the stored comment, so the caller sees the modification date and user names
            // set by the service.
            return this.GetComment(viewDef.View.RepositoryName, bizCategory, commentId);
        }

        /// <summary>
        /// Deleting needs FullControl on the item revision, a stronger right than adding or editing
        /// requires.
        /// </summary>
        public void DeleteComment(int commentId, string itemId, ItemType itemType)
        {
            var bizCategory = (itemType == ItemType.Document) ? BusinessObjectCategory.DMSDocRevision : BusinessObjectCategory.ObjTag;
            var identity = ItemIdentifier.Parse(itemId);
            var viewDef = this._viewFactory.GetViewDefinition(identity.SourceId, bizCategory);
            var revisionId = (bizCategory == BusinessObjectCategory.DMSDocRevision) ? this.GetDocumentRevisionId(viewDef, identity) : this.GetAssetRevisionId(viewDef, identity);

            this.ThrowIfCommentNotOfItem(commentId, identity, viewDef.View.RepositoryName, bizCategory);

            if (!this._explorerClientService.CheckPermission(viewDef.View.RepositoryName, bizCategory, ItemPermission.FullControl, null, revisionId.ToString()))
            {
                var errorMessageKey = (bizCategory == BusinessObjectCategory.DMSDocRevision) ? "Error_UnauthorizedDeleteDocumentComment" : "Error_UnauthorizedDeleteAssetComment";
                throw new UnauthorizedAccessException(String.Format(this._localization.GetString(errorMessageKey), itemId));
            }

            // Loaded before deletion so the delete event can still report the comment's text and
            // attachment type.
            var comment = GetComment(viewDef.View.RepositoryName, bizCategory, commentId);
            this._commentServices.DeleteComment(viewDef.View.RepositoryName, bizCategory, commentId);

            if (!this._webConfig.DisableCommentEvents)
            {
                // Counted after the deletion, so the deleted comment is not included.
                int commentCount = bizCategory == BusinessObjectCategory.DMSDocRevision ? this.GetDocumentComments(itemId).Count : this.GetAssetComments(itemId).Count;

                var attachmentType = (comment.AttachmentItem != null) ? (AttachmentType)comment.AttachmentItem.Type : AttachmentType.None;
                this._scriptEvents.RaiseDeleteCommentEvent(itemId, bizCategory, comment.Text, attachmentType, commentCount);
            }
        }

        /// <summary>
        /// Checks only for null; a comment with empty or null text passes.
        /// </summary>
        public void ValidateCommentParameters(Comment comment)
        {
            if (comment == null)
            {
                throw new ArgumentException(String.Format(this._localization.GetString("Error_ArgumentCommentRequired")));
            }
        }

        #region Helpers

        /// <summary>
        /// Creates the comment in the service and returns it reloaded. mode selects both the
        /// service category and the document or asset wording of the error message.
        /// </summary>
        private Comment AddComment(Comment comment, string itemId, int revisionId, string repositoryName, BusinessObjectCategory mode)
        {
            int identityId;
            var identity = ItemIdentifier.Parse(itemId);

            int.TryParse(identity.ItemId, out identityId);
            this.ValidateCommentParameters(comment);

            // Adding a comment needs NewSubObject permission on the item revision.
            if (!this._explorerClientService.CheckPermission(repositoryName, mode, ItemPermission.NewSubObject, null, revisionId.ToString()))
            {
                var errorMessageKey = (mode == BusinessObjectCategory.DMSDocRevision) ? "Error_UnauthorizedAddDocumentComment" : "Error_UnauthorizedAddAssetComment";
                throw new UnauthorizedAccessException(String.Format(this._localization.GetString(errorMessageKey), itemId));
            }

            // The creator is the current user; the comment is bound to both the numeric item id
            // and the revision id.
            var explorerCmt = new FenveTor.Explorer.Common.BusinessObjects.Comments.Comment
            {
                Text = comment.Text,
                Category = mode,
                ItemID = identityId,
                RevisionID = revisionId,
                CreatedBy = this._services.GetCurrentUserId(),
                AttachmentType = (comment.AttachmentItem == null) ? AttachmentType.None : (AttachmentType)comment.AttachmentItem.Type
            };

            Attachment attachment = null;
            if (comment.AttachmentItem != null)
            {
                attachment = new Attachment
                {
                    Category = mode,
                    Content = Convert.FromBase64String(comment.AttachmentItem.Content ?? String.Empty),
                    DisplayName = comment.AttachmentItem.DisplayName,
                    AttachmentType = (FenveTor.Explorer.Common.BusinessObjects.Comments.AttachmentType)comment.AttachmentItem.Type
                };
            }

            // The service overload taking an attachment is used only when the request carries one.
            var commentId = (attachment == null) ? this._commentServices.AddComment(repositoryName, explorerCmt) : this._commentServices.AddComment(repositoryName, explorerCmt, attachment);

            if (!this._webConfig.DisableCommentEvents)
            {
                // Counted after the add, so the count includes the new comment.
                int commentCount = mode == BusinessObjectCategory.DMSDocRevision ? this.GetDocumentComments(itemId).Count : this.GetAssetComments(itemId).Count;
                this._scriptEvents.RaiseAddCommentEvent(itemId, mode, explorerCmt.Text, explorerCmt.AttachmentType, commentCount);
            }

            return this.GetComment(repositoryName, mode, commentId);
        }

        /// <summary>
        /// Builds the API model from two service calls, one for the comment and one for its
        /// attachment; unlike the list in GetComments, the attachment content is included here,
        /// encoded as Base64.
        /// </summary>
        private Comment GetComment(string repositoryName, BusinessObjectCategory mode, int commentId)
        {
            var commentSvcResult = this._commentServices.LoadComment(repositoryName, mode, commentId);
            var fileSvcResult = this._commentServices.LoadAttachment(repositoryName, mode, commentId);

            Comment resComment = new Comment
            {
                Id = commentSvcResult.ID,
                Text = commentSvcResult.Text,
                RevisionId = commentSvcResult.RevisionID,
                ItemId = commentSvcResult.ItemID,
                Status = (Comment.CommentStatus)commentSvcResult.Status,
                CreationDate = commentSvcResult.CreationDate,
                ModificationDate = commentSvcResult.ModificationDate,
                CreatedBy = this._services.GetUserNameByUserId(commentSvcResult.CreatedBy),
                ModifiedBy = this._services.GetUserNameByUserId(commentSvcResult.ModifiedBy),
            };

            if (fileSvcResult != null)
            {
                resComment.AttachmentItem = new Comment.Attachment
                {
                    Id = fileSvcResult.ID,
                    CommentId = fileSvcResult.CommentID,
                    Content = Convert.ToBase64String(fileSvcResult.Content),
                    DisplayName = fileSvcResult.DisplayName,                    
                    Type = (Comment.AttachmentType)fileSvcResult.AttachmentType
                };
            }
            return resComment;
        }
        
        /// <summary>
        /// Editing text needs ModifyResourceInfo permission; the current user is sent to the
        /// service along with the new text.
        /// </summary>
        private void UpdateCommentText(int commentId, string itemId, RepositoryViewDefinition viewDefinition, int revisionId, string text, BusinessObjectCategory mode)
        {
            if (!this._explorerClientService.CheckPermission(viewDefinition.View.RepositoryName, mode, ItemPermission.ModifyResourceInfo, null, revisionId.ToString()))
            {
                var errorMessageKey = (mode == BusinessObjectCategory.DMSDocRevision) ? "Error_UnauthorizedEditDocumentComment" : "Error_UnauthorizedEditAssetComment";
                throw new UnauthorizedAccessException(String.Format(this._localization.GetString(errorMessageKey), itemId));
            }

            int userId = this._services.GetCurrentUserId();
            this._commentServices.UpdateCommentText(viewDefinition.View.RepositoryName, mode, commentId, userId, text);
        }

        /// <summary>
        /// Permission is needed only to close a comment; setting it open is allowed without it. Any
        /// requested status other than Closed is stored as Open.
        /// </summary>
        private void UpdateCommentStatus(int commentId, string itemId, RepositoryViewDefinition viewDefinition, int revisionId, Comment.CommentStatus status, BusinessObjectCategory mode)
        {
            // The result of this check is only used when the requested status is Closed.
            var userHasAdminPermission = this._explorerClientService.CheckPermission(viewDefinition.View.RepositoryName, mode, ItemPermission.OpenClosePersonalQueryDefinition, null, revisionId.ToString());
            var commentStatus = (status == Comment.CommentStatus.Closed) ? FenveTor.Explorer.Common.BusinessObjects.Comments.CommentStatus.Closed : FenveTor.Explorer.Common.BusinessObjects.Comments.CommentStatus.Open;

            if (!userHasAdminPermission && commentStatus == FenveTor.Explorer.Common.BusinessObjects.Comments.CommentStatus.Closed)
            {
                var errorMessageKey = (mode == BusinessObjectCategory.DMSDocRevision) ? "Error_UnauthorizedCloseDocumentComment" : "Error_UnauthorizedCloseAssetComment";
                throw new UnauthorizedAccessException(String.Format(this._localization.GetString(errorMessageKey), itemId));
            }

            int userId = this._services.GetCurrentUserId();
            this._commentServices.UpdateCommentStatus(viewDefinition.View.RepositoryName, mode, commentId, userId, commentStatus);
        }

        /// <summary>
        /// Lists the comments of one item revision together with attachment metadata, leaving the
        /// attachment content out.
        /// </summary>
        private List<Comment> GetComments(int id, int revisionId, string repositoryName, BusinessObjectCategory mode)
        {
            List<FenveTor.Explorer.Common.BusinessObjects.Comments.Comment> comments = this._commentServices.GetItemComments(repositoryName, mode, id, revisionId, true);
            // Attachments are queried only for comments marked as having one, and the service is
            // not called at all when no comment has one.
            List<int> commentIds = comments.Where(comment => comment.AttachmentType != AttachmentType.None).Select(c => c.ID).ToList();

            List<Attachment> attachments = new List<Attachment>();
            if (commentIds.Count > 0)
            {
                var commentAttachments = this._commentServices.LoadAttachmentWithoutContent(repositoryName, mode, commentIds);
                attachments.AddRange(commentAttachments);
            }

            // GroupJoin followed by SelectMany with DefaultIfEmpty is a left outer join: comments
            // 5 (with attachment 9) and 6 (without) give two results, 5 with attachment 9 and 6
            // with a null AttachmentItem. A comment matching two attachment records would appear
            // twice.
            var resultComments = comments.GroupJoin(attachments,
                   c => c.ID,
                   a => a.CommentID,
                   (c, ps) => new { c, ps })
                   .SelectMany(a => a.ps.DefaultIfEmpty(),
                   (a, p) => new Comment
                   {
                       Id = a.c.ID,
                       Text = a.c.Text,
                       RevisionId = a.c.RevisionID,
                       ItemId = a.c.ItemID,
                       CreationDate = a.c.CreationDate,
                       ModificationDate = a.c.ModificationDate,
                       CreatedBy = this._services.GetUserNameByUserId(a.c.CreatedBy),
                       ModifiedBy = this._services.GetUserNameByUserId(a.c.ModifiedBy),
                       Status = (Comment.CommentStatus)a.c.Status,
                       AttachmentItem = (p == null) ? null : new Comment.Attachment { Id = p.ID, CommentId = p.CommentID, DisplayName = p.DisplayName, Type = (Comment.AttachmentType)p.AttachmentType }
                   }).ToList();

            return resultComments;
        }

        /// <summary>
        /// Returns the revision id of the document's current revision; a non-numeric item id or a
        /// missing document both end in the same not found error.
        /// </summary>
        private int GetDocumentRevisionId(RepositoryViewDefinition viewDef, ItemIdentifier identity)
        {
            FenveTor.Explorer.Common.BusinessObjects.Document document = null;

            int identityId;
            if (int.TryParse(identity.ItemId, out identityId))
            {
                // The document is only queried when the item id parses as an integer.
                document = this._explorerClientService.GetDocumentRevision(viewDef.View.RepositoryName, viewDef.Schema.PreconditionID, identity.ItemId, null, null);
            }

            if (document == null)
            {
                // The message uses identity.Id, not the numeric ItemId.
                throw new EdmResourceNotFoundException(String.Format(this._localization.GetString("Error_NotFoundRepositoryDocument"), identity.Id));
            }

            int docRevId;
            // A RevisionID that does not parse as an integer gives 0 instead of an error.
            int.TryParse(document.RevisionID, out docRevId);

            return docRevId;
        }

        /// <summary>
        /// Same steps as GetDocumentRevisionId, but for object tags and with the asset wording of
        /// the error message.
        /// </summary>
        private int GetAssetRevisionId(RepositoryViewDefinition viewDef, ItemIdentifier identity)
        {
            FenveTor.Explorer.Common.BusinessObjects.ObjectTag tag = null;
            int identityId;
            if (int.TryParse(identity.ItemId, out identityId))
            {
                tag = this._explorerClientService.GetObjectTagRevision(viewDef.View.RepositoryName, viewDef.Schema.PreconditionID, identity.ItemId, null, null);
            }

            if (tag == null)
            {
                throw new EdmResourceNotFoundException(String.Format(this._localization.GetString("Error_NotFoundRepositoryAsset"), identity.Id));
            }

            int tagRevId;
            int.TryParse(tag.RevisionID, out tagRevId);

            return tagRevId;
        }

        /// <summary>
        /// Throws not found when the service returns no comment for the id in this repository and
        /// category.
        /// </summary>
        private void ThrowIfCommentNotExist(int commentId, string repositoryName, BusinessObjectCategory mode)
        {
            var commentService = this._commentServices.LoadComment(repositoryName, mode, commentId);
            if (commentService == null)
            {
                throw new EdmResourceNotFoundException(String.Format(this._localization.GetString("Error_NotFoundComment"), commentId));
            }
        }

        /// <summary>
        /// Compares only the comment's ItemID with the parsed item id, not its revision. A missing
        /// comment, a non-numeric item id and a comment of another item (say ItemID 40 when asked
        /// through item 41) all give the same not found error, so callers cannot tell these cases
        /// apart.
        /// </summary>
        private void ThrowIfCommentNotOfItem(int commentId, ItemIdentifier identity, string repositoryName, BusinessObjectCategory mode)
        {
            var loadedComment = this._commentServices.LoadComment(repositoryName, mode, commentId);
            int identityId;
            if (loadedComment == null || !int.TryParse(identity.ItemId, out identityId) || loadedComment.ItemID != identityId)
            {
                throw new EdmResourceNotFoundException(String.Format(this._localization.GetString("Error_NotFoundComment"), commentId));
            }
        }

        #endregion
    }
}
