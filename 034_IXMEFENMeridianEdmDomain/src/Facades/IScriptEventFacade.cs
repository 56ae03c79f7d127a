/*
 * Declares one call for each comment change, add, close, delete and update, and each passes the
 * item's id and category, the comment text, its attachment type and a comment count.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Comments;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    /// <summary>
    /// Raises the vault's script events for comment changes on an item.
    /// </summary>
    public interface IScriptEventFacade
    {
        /// <summary>
        /// The four share one parameter list, so only the method called tells an implementation
        /// which change happened.
        /// </summary>
        void RaiseAddCommentEvent(string itemId, BusinessObjectCategory category, string commentText, AttachmentType attachmentType, int commentsCount);
        void RaiseCloseCommentEvent(string itemId, BusinessObjectCategory category, string commentText, AttachmentType attachmentType, int commentsCount);
        void RaiseDeleteCommentEvent(string itemId, BusinessObjectCategory category, string commentText, AttachmentType attachmentType, int commentsCount);
        void RaiseUpdateCommentEvent(string itemId, BusinessObjectCategory category, string commentText, AttachmentType attachmentType, int commentsCount);
    }
}
