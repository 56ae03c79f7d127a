namespace FenveTor.ExplorerServer.Services.Comments
{
	using System.Collections.Generic;
	using System.Linq;
	using FenveTor.Explorer.Common.BusinessObjects.Comments;
	using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

	/// <summary>
	/// Every operation is scoped by repository name, and lookups by comment ID also take the
	/// business object category, so the same ID is read together with its category.
	/// </summary>
	public interface ICommentService
	{
		/// <summary>
		/// Adds Comment to database
		/// </summary>
		/// <param name="comment"></param>
		int AddComment(string repositoryName, Comment comment);

		/// <summary>
		/// Adds Comment as well as attachments to database
		/// </summary>
		/// <param name="comment"></param>
		/// <param name="attachment"></param>
		int AddComment(string repositoryName, Comment comment, Attachment attachment);

		/// <summary>
		/// Deletes Comment from database 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="commentID"></param>
		void DeleteComment(string repositoryName, BusinessObjectCategory category, int commentID);

		/// <summary>
		/// Loads comment from database  
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="commentID"></param>
		/// <returns></returns>
		Comment LoadComment(string repositoryName, BusinessObjectCategory category, int commentID);

		/// <summary>
		/// Updates comment text
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="commentID"></param>
		/// <param name="modifiedBy"></param>
		void UpdateCommentText(string repositoryName, BusinessObjectCategory category, int commentID, int modifiedBy, string text);

		/// <summary>
		/// Updates the status of the comment
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="commentID"></param>
		/// <param name="modifiedBy"></param>
		void UpdateCommentStatus(string repositoryName, BusinessObjectCategory category, int commentID, int modifiedBy, CommentStatus status);

		/// <summary>
		/// Loads Comments from database 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="itemID"></param>
		/// <param name="revisionID"></param>
		/// <returns></returns>
		List<Comment> GetItemComments(string repositoryName, BusinessObjectCategory category, int itemID, int revisionID, bool includeClosed);

		/// <summary>
		/// Gets count of comments for a specified document or a tag
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="itemID"></param>
		/// <param name="status"></param>
		/// <returns></returns>
		int GetCommentsCount(string repositoryName, BusinessObjectCategory category, int itemID, CommentStatus? status);

		/// <summary>
		/// Gets count of comments for a specified document or a tag revision
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="itemID"></param>
		/// <param name="revisionID"></param>
		/// <param name="status"></param>
		/// <returns></returns>
		int GetRevisionCommentsCount(string repositoryName, BusinessObjectCategory category, int itemID, int revisionID, CommentStatus? status);

		/// <summary>
		/// Loads Attachment from database 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="commentID"></param>
		/// <returns></returns>
		Attachment LoadAttachment(string repositoryName, BusinessObjectCategory category, int commentID);

		/// <summary>
		/// Updates Attachment from database  
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="attachment"></param>
		void UpdateAttachment(string repositoryName, BusinessObjectCategory category, Attachment attachment);

		/// <summary>
		/// Loads attachments without attachment content from database
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="commentsWithAttachments"></param>
		/// <returns></returns>
		List<Attachment> LoadAttachmentWithoutContent(string repositoryName, BusinessObjectCategory category, List<int> commentsWithAttachments);
	}
}
