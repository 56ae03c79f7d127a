using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Streams;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    /// <summary>
    /// There is no route prefix here, so each action's route is a full path, shared by the document
    /// and asset variants.
    /// </summary>
    public class CommentsController : ApiController
    {
        private readonly ICommentFacade _facade;

        public CommentsController(ICommentFacade facade)
        {
            _facade = facade;
        }

        /// <summary>
        /// Gets the document comments.
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        [HttpGet]
        [Route("documents/{documentId}/comments")]
        public IHttpActionResult GetDocumentComments(string documentId)
        {
            var comments = _facade.GetDocumentComments(documentId);
            return Ok(comments);
        }

        /// <summary>
        /// Gets the document comment attachment.
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <param name="commentId">The comment identifier.</param>
        /// <param name="attachmentId">The attachment identifier.</param>
        [HttpGet, HttpHead]
        [Route("documents/{documentId}/comments/{commentId}/attachments/{attachmentId}/content")]
        public IHttpActionResult GetDocumentCommentAttachment(string documentId, int commentId, int attachmentId)
        {
            return GetCommentAttachment(documentId, commentId, attachmentId, ItemType.Document);
        }

        /// <summary>
        /// Gets the asset comments.
        /// </summary>
        /// <param name="assetId">The asset identifier.</param>
        [HttpGet]
        [Route("assets/{assetId}/comments")]
        public IHttpActionResult GetAssetComments(string assetId)
        {
            var comments = _facade.GetAssetComments(assetId);
            return Ok(comments);
        }

        /// <summary>
        /// Gets the asset comment attachment.
        /// </summary>
        /// <param name="assetId">The asset identifier.</param>
        /// <param name="commentId">The comment identifier.</param>
        /// <param name="attachmentId">The attachment identifier.</param>
        [HttpGet, HttpHead]
        [Route("assets/{assetId}/comments/{commentId}/attachments/{attachmentId}/content")]
        public IHttpActionResult GetAssetCommentAttachment(string assetId, int commentId, int attachmentId)
        {
            return GetCommentAttachment(assetId, commentId, attachmentId, ItemType.Asset);
        }

        /// <summary>
        /// Posts a document comment.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        /// <param name="request">The request.</param>
        [HttpPost]
        [Route("documents/{documentId}/comments")]
        public IHttpActionResult PostDocumentComment(string documentId, [FromBody] Models.Responses.Comment request)
        {
            var response = _facade.AddDocumentComment(documentId, request);
            // When Url is null the Location header is empty. When set, it points at the comments
            // collection, not at the new comment.
            var uriPath = Url?.Content($"~/documents/{documentId}/comments") ?? "";
            return Created(uriPath, response);

        }

        /// <summary>
        /// Posts an asset comment.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="request">The request.</param>
        [HttpPost]
        [Route("assets/{assetId}/comments")]
        public IHttpActionResult PostAssetComment(string assetId, [FromBody] Models.Responses.Comment request)
        {
            var response = _facade.AddAssetComment(assetId, request);
            var uriPath = Url?.Content($"~/assets/{assetId}/comments") ?? "";
            return Created(uriPath, response);
        }

        /// <summary>
        /// Puts a document comment.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        /// <param name="commentId">The comment id.</param>
        /// <param name="request">The request.</param>
        [HttpPut]
        [Route("documents/{documentId}/comments/{commentId}")]
        public IHttpActionResult PutDocumentComment(string documentId, int commentId, [FromBody] Models.Responses.Comment request)
        {
            // UpdateComment takes the item id before the comment id. DeleteComment below takes the
            // comment id first, so keep the argument order per method.
            var response = _facade.UpdateComment(documentId, ItemType.Document, commentId, request);
            return Ok(response);
        }

        /// <summary>
        /// Puts an asset comment.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="commentId">The comment id.</param>
        /// <param name="request">The request.</param>
        [HttpPut]
        [Route("assets/{assetId}/comments/{commentId}")]
        public IHttpActionResult PutAssetComment(string assetId, int commentId, [FromBody] Models.Responses.Comment request)
        {
            var response = _facade.UpdateComment(assetId, ItemType.Asset, commentId, request);
            return Ok(response);
        }

        /// <summary>
        /// Deletes the document comment.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        /// <param name="commentId">The comment id.</param>
        [HttpDelete]
        [Route("documents/{documentId}/comments/{commentId}")]
        public IHttpActionResult DeleteDocumentComment(string documentId, int commentId)
        {
            // Comment id comes first here, unlike UpdateComment.
            _facade.DeleteComment(commentId, documentId, ItemType.Document);
            return Ok();
        }

        /// <summary>
        /// Deletes the asset comment.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="commentId">The comment id.</param>
        [HttpDelete]
        [Route("assets/{assetId}/comments/{commentId}")]
        public IHttpActionResult DeleteAssetComment(string assetId, int commentId)
        {
            _facade.DeleteComment(commentId, assetId, ItemType.Asset);
            return Ok();
        }

        /// <summary>
        /// Gets the comment attachment.
        /// </summary>
        /// <param name="itemId">The item identifier.</param>
        /// <param name="commentId">The comment identifier.</param>
        /// <param name="attachmentId">The attachment identifier.</param>
        /// <param name="itemType">Type of the item.</param>
        private IHttpActionResult GetCommentAttachment(string itemId, int commentId, int attachmentId, ItemType itemType)
        {
            // The facade writes the attachment into the callback stream. The response is built
            // only after it returns.
            var responseMessage = new HttpResponseMessage();
            var streamCallback = new ContentStreamCallback();

            _facade.GetCommentAttachment(itemId, itemType, commentId, attachmentId, streamCallback);

            // Zero bytes are answered with 204 and no content headers instead of an empty typed
            // body.
            if (streamCallback.Length == 0)
            {
                responseMessage.StatusCode = HttpStatusCode.NoContent;
                return ResponseMessage(responseMessage);
            }

            // StreamContent sends from the current position. Without rewinding after the facade
            // has written, the body would start at the position the write left.
            streamCallback.Seek(0, SeekOrigin.Begin);
            responseMessage.Content = new StreamContent(streamCallback);
            // The media type comes from the callback. An empty or malformed value makes this
            // constructor throw.
            responseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue(streamCallback.MediaType);
            // The whole stream is sent after the rewind, so its total length matches the body.
            responseMessage.Content.Headers.ContentLength = streamCallback.Length;

            return ResponseMessage(responseMessage);
        }
    }
}
