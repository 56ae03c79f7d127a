namespace FenveTor.ExplorerServer.Business.Comments
{
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects.Comments;

    using EnterpriseObjects = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

    /// <summary>
    /// Represents manager of comments and attachements
    /// </summary>
    public interface ICommentManager
    {
        /// <summary>
        /// Saves Comment in repository under core. Only RevisionID related to the comment are accepted.
        ///     ItemID (not having known metadata) not accepted
        /// <para>Exceptions are:
        /// <list type="table">
        /// <listheader>
        ///     <term>Exception Type</term>
        ///     <description>Condition</description>
        /// </listheader>
        /// <item>
        ///     <term>EngineRepositoryException</term>
        ///     <description>An Entire R1 repo exceptions, may encapsulate other specitif exception</description>
        /// </item>
        /// <item>
        ///     <term>GarveTiaValidationException</term>
        ///     <description>For business validation such as</description>
        /// </item>
        /// </list>
        /// </para>
        /// </summary>
        /// <param name="comment">Comment to update</param>
        int AddComment(Comment comment);

        /// <summary>
        /// Saves Comment and the attachment in repository under core. Only RevisionID related to the comment are accepted.
        ///     ItemID (not having known metadata) not accepted
        /// </summary>
        /// <param name="comment">Comment to update</param>
        /// <param name="attachment">The attachment related to the comment</param>
        /// <returns>The unique identifier of the comment</returns>
        int AddComment(Comment comment, Attachment attachment);

        /// <summary>
        /// Deletes a comment
        /// </summary>
        /// <param name="category">Comment category</param>
        /// <param name="commentID">The identifier of the comment to delete</param>
        void DeleteComment(EnterpriseObjects.BusinessObjectCategory category, int commentID);

        /// <summary>
        /// Updates the comment text
        /// </summary>
        /// <param name="category">Comment category</param>
        /// <param name="commentID">Unique identifier of the comment to be updated</param>
        /// <param name="modifiedBy">The user modifying the comment</param>
        /// <param name="text">The new text</param>
        void UpdateCommentText(EnterpriseObjects.BusinessObjectCategory category, int commentID, int modifiedBy, string text);
        
        /// <summary>
        /// Updates the comment status (open/close)
        /// </summary>
        /// <param name="category">Comment category</param>
        /// <param name="commentID">Unique identifier of the comment to be updated</param>
        /// <param name="modifiedBy">The user modifying the comment</param>
        /// <param name="status">The new status (0=open, 1=close)</param>
        void UpdateCommentStatus(EnterpriseObjects.BusinessObjectCategory category, int commentID, int modifiedBy, CommentStatus status);

        /// <summary>
        /// Loads a comment from database
        /// </summary>
        /// <param name="category">Comment category</param>
        /// <param name="commentID">ID of comment to be loaded</param>
        /// <returns>Comment object that was just loaded</returns>
        Comment LoadComment(EnterpriseObjects.BusinessObjectCategory category, int commentID);

        /// <summary>
        /// Gets a list of comments of a given item
        /// </summary>
        /// <param name="category">Comment category</param>
        /// <param name="itemID">Unique identifier of the revisioned item (file, folder, )</param>
        /// <param name="revisionID">Unique identifier of the revision</param>
        /// <param name="includeClosed">Flag indicating whether will include closed comments (True = include)</param>
        /// <returns>List of comments</returns>
        List<Comment> GetComments(EnterpriseObjects.BusinessObjectCategory category, int itemID, int revisionID, bool includeClosed);

        /// <summary>
        /// Returns the count of comments for a revision
        /// </summary>
        /// <param name="category">Comment category</param>
        /// <param name="itemID">Unique identifier of the revisioned item (file, folder, )</param>
        /// <param name="revisionID">Unique identifier of the revision</param>
        /// <param name="status">Status of the comment [0, Open | 1, Close]</param>
        /// <returns>Number of comments with a certain file in a certain revision</returns>
        int GetRevisionCommentsCount(EnterpriseObjects.BusinessObjectCategory category, int itemID, int revisionID, CommentStatus? status);

        /// <summary>
        /// Returns the count of comments for an item, irrespective of revisions
        /// </summary>
        /// <param name="category">Comment category</param>
        /// <param name="itemID">Unique identifier of the revisioned item (file, folder, )</param>
        /// <param name="status">Status of the comment [0, Open | 1, Close]</param>
        /// <returns>Number of comments of a certain item</returns>
        int GetCommentsCount(EnterpriseObjects.BusinessObjectCategory category, int itemID, CommentStatus? status);

        /// <summary>
        /// Loads an attachment from database of given ID
        /// </summary>
        /// <param name="category">Comment category</param>
        /// <param name="commentID">Comment ID</param>
        /// <returns>Attachment object just loaded from the database</returns>
        Attachment LoadAttachment(EnterpriseObjects.BusinessObjectCategory category, int commentID);

        /// <summary>
        /// Updates the given attachment
        /// </summary>
        /// <param name="category">Comment category</param>
        /// <param name="attachment">Attachment object containing the attachment to be upated</param>
        void UpdateAttachment(EnterpriseObjects.BusinessObjectCategory category, Attachment attachment);

        /// <summary>
        /// Attachments have file content, this returns all attachments
        /// </summary>
        /// <param name="category">Comment category</param>
        /// <param name="commentsWithAttachments">List of CommentIDs of comments expected to have attachments attached</param>
        /// <returns>All attachments without the contents, contents are returned null so as to improve performance and network bandwidth utilization</returns>
        List<Attachment> LoadAttachmentWithoutContent(EnterpriseObjects.BusinessObjectCategory category, List<int> commentsWithAttachments);
    }
}
