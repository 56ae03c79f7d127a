namespace FenveTor.Hyperion.Business.Facades
{
    using System.Collections.Generic;
    using FenveTor.Explorer.Common.BusinessObjects.Comments;
    using FenveTor.Hyperion.Business.WebCache;
    using FenveTor.Hyperion.Supports;

    /// <summary>
    /// Comments of the items of a view (documents or object tags, by the view's mode).
    /// </summary>
    public static partial class CommentsFacade
    {
        /// <summary>
        /// Stores the comment (with its attachment, when given) and sets its new ID.
        /// </summary>
        public static void AddComment(ViewLayout view, Comment comment, Attachment attachment)
        {
            comment.ID = attachment == null
                ? CommentService.AddComment(view.RepositoryName, comment)
                : CommentService.AddComment(view.RepositoryName, comment, attachment);
        }

        public static Comment LoadComment(ViewLayout view, int commentID)
        {
            return CommentService.LoadComment(view.RepositoryName, view.Mode, commentID);
        }

        public static void DeleteComment(ViewLayout view, Comment comment)
        {
            CommentService.DeleteComment(view.RepositoryName, comment.Category, comment.ID);
        }

        /// <summary>
        /// Saves the comment's status when statusChanged, else its text; the signed-in user is
        /// recorded as its last editor.
        /// </summary>
        public static void UpdateComment(ViewLayout view, Comment comment, bool statusChanged)
        {
            if (statusChanged)
                CommentService.UpdateCommentStatus(view.RepositoryName, comment.Category, comment.ID, SecurityUtils.UserID, comment.Status);
            else
                CommentService.UpdateCommentText(view.RepositoryName, comment.Category, comment.ID, SecurityUtils.UserID, comment.Text);
        }

        /// <summary>
        /// The number of the item's comments in the given status: of one revision when revisionID
        /// is positive, else of all its revisions.
        /// </summary>
        public static int GetCommentsCount(ViewLayout view, int itemID, int revisionID, CommentStatus status)
        {
            return revisionID > 0
                ? CommentService.GetRevisionCommentsCount(view.RepositoryName, view.Mode, itemID, revisionID, status)
                : CommentService.GetCommentsCount(view.RepositoryName, view.Mode, itemID, status);
        }

        public static List<Comment> GetItemComments(ViewLayout view, int itemID, int revisionID, bool includeClosed)
        {
            return CommentService.GetItemComments(view.RepositoryName, view.Mode, itemID, revisionID, includeClosed);
        }

        /// <summary>
        /// The attachments (names and types, no content) of the given comments.
        /// </summary>
        public static List<Attachment> LoadAttachmentWithoutContent(ViewLayout view, List<int> commentIDs)
        {
            return CommentService.LoadAttachmentWithoutContent(view.RepositoryName, view.Mode, commentIDs);
        }
    }
}
