/*
 * Declares storage for comments and their attachments, addressed by a BusinessObjectCategory and a
 * comment ID once created. AddComment takes an optional attachment that defaults to null and
 * returns an int. Text and status updates both record who modified the comment and when.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Comments;

namespace FenveTor.ExplorerServer.Data.Comments
{
	public interface ICommentDao
	{
		int AddComment(Comment comment, Attachment attachment = null);
		void DeleteComment(BusinessObjectCategory category, int commentID);
		Comment LoadComment(BusinessObjectCategory category, int commentID);
		void UpdateCommentText(BusinessObjectCategory category, int commentID, int modifiedBy, DateTime modificationDate, string text);
		void UpdateCommentStatus(BusinessObjectCategory category, int commentID, int modifiedBy, DateTime modificationDate, CommentStatus status);
		List<Comment> GetComments(BusinessObjectCategory category, int itemID, int revisionID, bool includeClosed);
		Attachment LoadAttachment(BusinessObjectCategory category, int commentID);
		void UpdateAttachment(BusinessObjectCategory category, int commentID, AttachmentType attachmentType, string displayName, byte[] content);
		/// <summary>
		/// status is nullable, so callers may pass null as well as a specific CommentStatus.
		/// </summary>
		int GetRevisionCommentsCount(BusinessObjectCategory category, int itemID, int revisionID, CommentStatus? status);
        /// <summary>
        /// Takes a list of comment IDs and returns a list of attachments in one call rather than
        /// one per comment.
        /// </summary>
        List<Attachment> LoadAttachmentWithoutContent(BusinessObjectCategory category, List<int> commentsWithAttachments);
    }
}
