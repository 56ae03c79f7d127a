/*
 * Contract for reading, adding, updating and deleting comments on documents and assets.
 * Attachments are written to an IContentStreamCallback, not returned; update and delete name the
 * item by id plus ItemType and the comment by its integer id.
 */
using System.Collections.Generic;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Streams;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface ICommentFacade
    {
        List<Comment> GetDocumentComments(string documentId);
        void GetCommentAttachment(string itemId, ItemType itemType, int commentId, int attachmentId, IContentStreamCallback callbackStream);
        List<Comment> GetAssetComments(string asssetId);
        Comment AddDocumentComment(string documentId, Comment comment);
        void DeleteComment(int commentId, string itemId, ItemType mode);
        Comment UpdateComment(string itemId, ItemType itemType, int commentId, Comment comment);
        Comment AddAssetComment(string assetId, Comment comment);
    }
}
