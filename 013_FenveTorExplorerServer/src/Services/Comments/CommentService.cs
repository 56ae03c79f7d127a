/*
 * Exposes comment and attachment operations for repository items. Where a permission applies, it
 * first checks the caller's item permission through ServiceBase, then passes the call to an
 * ICommentManager resolved from the business facade on every call. Each method takes
 * repositoryName first but does not read it. ServiceBase.BeforeInvoke takes the first argument as
 * the repository name and sets the repository context when the service was built with
 * requiresRepository. RequirePermissionForItem reads that context, so it must be set before the
 * add, delete and close paths run.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Comments;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using System.Collections.Generic;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Services.Core;
using FenveTor.ExplorerServer.Business;
using FenveTor.ExplorerServer.Business.Comments;

namespace FenveTor.ExplorerServer.Services.Comments
{
    public class CommentService : ServiceBase, ICommentService
    {
        #region Private Properties

        /// <summary>
        /// Holds the facade passed to the constructor, the same one also handed to ServiceBase, and
        /// is used only to resolve ICommentManager.
        /// </summary>
        private BusinessFacade BusinessFacade
        {
            get;
            set;
        }

        #endregion

        #region Constructor

        public CommentService(ServiceFacade sf, BusinessFacade facade, BusinessManagers bm, ILogger logger, bool requiresRepository)
            : base(sf, facade, bm, logger, requiresRepository)
        {
            BusinessFacade = facade;
        }

        #endregion

        #region ICommentService

        public virtual int AddComment(string repositoryName, Comment comment)
        {
            // The check targets the commented item through comment.Category and comment.ItemID; a
            // denial throws UnauthorizedAccessException before the manager is reached.
            RequirePermissionForItem(ItemPermission.CreateComments, comment.Category, comment.ItemID, true);

            // Returns whatever int the manager produces for the new comment.
            return BusinessFacade.Resolve<ICommentManager>().AddComment(comment );
        }

        public virtual int AddComment(string repositoryName, Comment comment, Attachment attachment)
        {
            // Same check as the overload without an attachment; the attachment is handed on
            // unchanged.
            RequirePermissionForItem(ItemPermission.CreateComments, comment.Category, comment.ItemID, true);


            return BusinessFacade.Resolve<ICommentManager>().AddComment(comment, attachment );
        }

        public virtual void DeleteComment( string repositoryName, BusinessObjectCategory category, int commentID)
        {
            // The DeleteComments permission is checked with commentID passed in the item-ID
            // position of RequirePermissionForItem.
            RequirePermissionForItem(ItemPermission.DeleteComments, category, commentID, true);

            BusinessFacade.Resolve<ICommentManager>().DeleteComment(category, commentID);
        }

        public virtual void UpdateCommentText(string repositoryName, BusinessObjectCategory category, int commentID, int modifiedBy, string text)
        {
            BusinessFacade.Resolve<ICommentManager>().UpdateCommentText(category, commentID, modifiedBy, text);
        }

        public virtual void UpdateCommentStatus(string repositoryName, BusinessObjectCategory category, int commentID, int modifiedBy, CommentStatus status)
        {
            // Only closing needs UpdateCommentStatus; any other status goes straight to the
            // manager, so reopening a comment does not run this check.
            if (status == CommentStatus.Closed)
            {
                RequirePermissionForItem(ItemPermission.UpdateCommentStatus, category, commentID, true);
            }

            BusinessFacade.Resolve<ICommentManager>().UpdateCommentStatus(category, commentID, modifiedBy, status);
        }

        public virtual List<Comment> GetItemComments(string repositoryName, BusinessObjectCategory category, int itemID, int revisionID, bool includeClosed)
        {
            // A non-positive itemID is resolved from the revision, e.g. itemID 0 and revisionID 57
            // calls ResolveItemID(category, "", "57").
            if(itemID <= 0)
            {
                itemID = SystemManager.ResolveItemID(category, "", revisionID.ToString());
            }

            // Throws when the ID is still non-positive after resolving, so the manager never gets
            // an ID of zero or less.
            if (itemID <= 0)
            {
                throw new System.ArgumentException("itemID");
            }

            // revisionID only serves to find a missing itemID; the manager receives -1 in its
            // place.
            return BusinessFacade.Resolve<ICommentManager>().GetComments(category, itemID, -1, includeClosed);
        }

        public virtual Attachment LoadAttachment(string repositoryName, BusinessObjectCategory category, int commentID)
        {          
            return BusinessFacade.Resolve<ICommentManager>().LoadAttachment(category, commentID);
        }

        public virtual void UpdateAttachment(string repositoryName, BusinessObjectCategory category, Attachment attachment)
        {
            BusinessFacade.Resolve<ICommentManager>().UpdateAttachment(category, attachment);
        }

      

        public virtual Comment LoadComment( string repositoryName, BusinessObjectCategory category, int commentID)
        {
            return BusinessFacade.Resolve<ICommentManager>().LoadComment(category, commentID);
        }



        /// <summary>
        /// Counts for one revision of the item; a null status is passed through as is.
        /// </summary>
        public virtual int GetRevisionCommentsCount(string repositoryName, BusinessObjectCategory category, int itemID, int revisionID, CommentStatus? status)
        {
            return BusinessFacade.Resolve<ICommentManager>().GetRevisionCommentsCount(category, itemID, revisionID, status);
        }

        /// <summary>
        /// Same as the revision count but with no revision argument.
        /// </summary>
        public virtual int GetCommentsCount(string repositoryName, BusinessObjectCategory category, int itemID, CommentStatus? status)
        {
            return BusinessFacade.Resolve<ICommentManager>().GetCommentsCount(category, itemID, status);
        }

        /// <summary>
        /// Takes a list of comment IDs and returns the manager's attachment list for them.
        /// </summary>
        public virtual List<Attachment> LoadAttachmentWithoutContent(string repositoryName, BusinessObjectCategory category, List<int> commentsWithAttachments)
        {
            return BusinessFacade.Resolve<ICommentManager>().LoadAttachmentWithoutContent(category, commentsWithAttachments);
        }
        #endregion
    }
}
