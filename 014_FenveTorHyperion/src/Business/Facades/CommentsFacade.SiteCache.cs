namespace FenveTor.Hyperion.Business.Facades
{
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Comments;
    using FenveTor.Hyperion.Business.WebCache;
    using FenveTor.Hyperion.Supports;

    public static partial class CommentsFacade
    {
        /// <summary>
        /// Saves redlines drawn on a document revision of the view as a comment's redline
        /// attachment: into the given comment when it exists, else into a new comment of the
        /// signed-in user. Returns the comment's ID.
        /// </summary>
        public static int SaveRedlineComment(ViewLayout view, int revisionID, int documentID, int commentID, byte[] redlineData)
        {
            var attachment = new Attachment
            {
                Category = BusinessObjectCategory.Document,
                CommentID = commentID,
                AttachmentType = AttachmentType.Redline,
                DisplayName = "Redline",
                Content = redlineData
            };

            if (commentID > 0 && CommentService.LoadComment(view.RepositoryName, BusinessObjectCategory.Document, commentID) != null)
            {
                CommentService.UpdateAttachment(view.RepositoryName, BusinessObjectCategory.Document, attachment);
                return commentID;
            }

            var comment = new Comment
            {
                Category = BusinessObjectCategory.Document,
                ItemID = documentID,
                RevisionID = revisionID,
                CreatedBy = SecurityUtils.UserID,
                AttachmentType = AttachmentType.Redline
            };
            return CommentService.AddComment(view.RepositoryName, comment, attachment);
        }
    }
}
