using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.Explorer.Common.BusinessObjects.Comments;
namespace FenveTor.Explorer.Common.Meridian
{
    /// <summary>
    /// Hooks for comment changes. An implementation receives the document ID as a string, the
    /// comment text and one attachment kind. Only the delete and update hooks also receive the
    /// comment's status. commentsCount is passed in by the caller, not counted by the hook.
    /// </summary>
    public interface IExplorerComment
    {
        /// <summary>
        /// Will call after adding comment.
        /// <para>Need to stop any transaction,if you are making updates.</para>
        /// </summary>
        /// <param name="clientContext">The context of the user adding the comment</param>
        /// <param name="documentId">The id of the document relating to the comment</param>
        /// <param name="commentText">The added comment</param>
        /// <param name="attachmentType">Any attachments</param>
        /// <param name="commentsCount">The overall comment count</param>
        /// 
        void OnAddComment(MeridianClientContext clientContext, string documentId, string commentText, AttachmentType attachmentType, int commentsCount);

        /// <summary>
        /// Will call after deleting comment.
        /// <para>Need to stop any transaction,if you are making updates.</para>
        /// </summary>
        /// <param name="clientContext">The context of the user adding the comment</param>
        /// <param name="documentId">The id of the document relating to the comment</param>
        /// <param name="commentText">The added comment</param>
        /// <param name="attachmentType">Any attachments</param>
        /// <param name="commentsCount">The overall comment count</param>
        /// 
        void OnDeleteComment(MeridianClientContext clientContext, string documentId, CommentStatus state, string commentText, AttachmentType attachmentType, int commentsCount);

        /// <summary>
        /// Will call after updating comment.
        /// <para>Need to stop any transaction,if you are making updates.</para>
        /// </summary>
        /// <param name="clientContext">The context of the user adding the comment</param>
        /// <param name="documentId">The id of the document relating to the comment</param>
        /// <param name="commentText">The added comment</param>
        /// <param name="attachmentType">Any attachments</param>
        /// <param name="commentsCount">The overall comment count</param>
        /// 
        void OnUpdateComment(MeridianClientContext clientContext, string documentId, CommentStatus state, string commentText, AttachmentType attachmentType, int commentsCount);

    }
}
