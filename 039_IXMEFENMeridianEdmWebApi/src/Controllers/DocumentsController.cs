/*
 * Serves a document's metadata, logs and binary forms (thumbnail, XOD, rendition and stored
 * content) over HTTP. Each action gets a document facade from the factory by document id. Binary
 * actions pass a new ContentStreamCallback for the facade to fill, then rewind it and wrap it in a
 * StreamContent whose type and length come from the callback. An empty result becomes 204 No
 * Content. The XOD action also serves a single byte range, answering 206 with a Content-Range, or
 * 416 when the range cannot be served.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Streams;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    [RoutePrefix("documents/{documentId}")]
    public class DocumentsController : ApiController
    {
        private readonly IFacadeFactory _facadeFactory;

        public DocumentsController(IFacadeFactory facadeFactory)
        {
            _facadeFactory = facadeFactory;
        }

        [HttpGet]
        [Route("")]
        public IHttpActionResult GetDocument(string documentId, [FromUri] GetItemByIdRequest request)
        {
            var docFacade = _facadeFactory.GetDocumentFacade(documentId);
            // Guards against a null bound request, so ViewId and Fields are read from a default
            // instance instead of throwing.
            request = request ?? new GetItemByIdRequest();
            var response = docFacade.GetDocumentById(documentId, request.ViewId, request.Fields);
            return Ok(response);
        }

        [HttpGet]
        [Route("thumbnail")]
        public IHttpActionResult GetDocumentThumbnail(string documentId)
        {
            var docFacade = _facadeFactory.GetDocumentFacade(documentId);
            var message = new HttpResponseMessage();
            var content = new ContentStreamCallback();
            docFacade.GetDocumentThumbnail(documentId, content);

            // A zero length means the facade wrote nothing, so 204 is returned without content
            // headers. Otherwise the message keeps its default 200 status.
            if (content.Length == 0)
            {
                message.StatusCode = HttpStatusCode.NoContent;
                return ResponseMessage(message);
            }
            // Rewinding makes StreamContent copy from the first byte; without it, the copy starts
            // wherever the facade's writes left the position.
            content.Seek(0, System.IO.SeekOrigin.Begin);
            message.Content = new StreamContent(content);
            message.Content.Headers.ContentType = new MediaTypeHeaderValue(content.MediaType);
            message.Content.Headers.ContentLength = content.Length;

            return ResponseMessage(message);
        }

        [HttpGet]
        [Route("xod")]
        public IHttpActionResult GetDocumentXod(string documentId)
        {
            var docFacade = _facadeFactory.GetDocumentFacade(documentId);
            var message = new HttpResponseMessage();
            // Added before any branch, so every XOD response advertises byte-range support,
            // including the 204 and 416 answers.
            message.Headers.AcceptRanges.Add("bytes");
            var contentCallback = new ContentStreamCallback();
            var rangeHeader = Request.Headers.Range;

            if (rangeHeader == null || !rangeHeader.Ranges.Any())
            {
                // Partial content request is not possible, return whole document content
                docFacade.GetDocumentXod(documentId, contentCallback);
                if (contentCallback.Length == 0)
                {
                    message.StatusCode = HttpStatusCode.NoContent;
                    return ResponseMessage(message);
                }
                contentCallback.Seek(0, System.IO.SeekOrigin.Begin);
                message.Content = new StreamContent(contentCallback);
                message.Content.Headers.ContentLength = contentCallback.Length;
                message.Content.Headers.ContentType = new MediaTypeHeaderValue(contentCallback.MediaType);
                return ResponseMessage(message);
            }

            // Only the first range goes to the facade. A header with several ranges still causes a
            // read here but is rejected below with 416.
            var range = rangeHeader.Ranges.First();
            // The facade fills the callback with the requested slice. Through the out values it
            // reports the start and end it served, which are used below as inclusive bounds, and
            // the full document length.
            docFacade.TryReadXodPartialContent(documentId, range, contentCallback, out var serviceFrom, out var serviceTo, out var documentLength);

            if (documentLength == 0)
            {
                message.StatusCode = HttpStatusCode.NoContent;
                return ResponseMessage(message);
            }

            // Both bounds must fall inside the document. With a length of 1000, serving 0 to 999
            // passes, while an end of 1000 fails and leads to 416.
            bool rangeIsCorrect = serviceFrom < documentLength && serviceTo < documentLength;

            if (rangeHeader.Unit != "bytes" || rangeHeader.Ranges.Count > 1 || !rangeIsCorrect)
            {
                message.StatusCode = HttpStatusCode.RequestedRangeNotSatisfiable;
                message.Content = new StreamContent(Stream.Null);
                message.Content.Headers.ContentRange = new ContentRangeHeaderValue(documentLength);
                message.Content.Headers.ContentType = new MediaTypeHeaderValue(contentCallback.MediaType);
                return ResponseMessage(message);
            }


            // Partial content request
            message.StatusCode = HttpStatusCode.PartialContent;

            ContentRangeHeaderValue contentRange = new ContentRangeHeaderValue(serviceFrom, serviceTo, documentLength);

            contentCallback.Seek(0, System.IO.SeekOrigin.Begin);
            message.Content = new StreamContent(contentCallback);
            // Content-Length is the inclusive span: serving bytes 0 to 99 gives 99 - 0 + 1 = 100.
            message.Content.Headers.ContentLength = serviceTo - serviceFrom + 1;
            message.Content.Headers.ContentRange = contentRange;
            message.Content.Headers.ContentType = new MediaTypeHeaderValue(contentCallback.MediaType);

            return ResponseMessage(message);
        }

        /// <summary>
        /// GET and HEAD share this code path, so a HEAD request also makes the facade produce the
        /// whole rendition to learn its length.
        /// </summary>
        [HttpGet]
        [HttpHead]
        [Route("rendition")]
        public IHttpActionResult GetDocumentRendition(string documentId)
        {
            var docFacade = _facadeFactory.GetDocumentFacade(documentId);
            var message = new HttpResponseMessage();

            var contentCallback = new ContentStreamCallback();
            docFacade.GetDocumentRendition(documentId, contentCallback);

            if (contentCallback.Length == 0)
            {
                message.StatusCode = HttpStatusCode.NoContent;
                return ResponseMessage(message);
            }

            contentCallback.Seek(0, System.IO.SeekOrigin.Begin);
            message.Content = new StreamContent(contentCallback);
            message.Content.Headers.ContentType = new MediaTypeHeaderValue(contentCallback.MediaType);
            message.Content.Headers.ContentLength = contentCallback.Length;

            return ResponseMessage(message);
        }

        /// <summary>
        /// Works the same way as the rendition action but fetches the stored content; a HEAD
        /// request here also reads the content in full.
        /// </summary>
        [HttpGet]
        [HttpHead]
        [Route("content")]
        public IHttpActionResult GetDocumentContent(string documentId)
        {
            var docFacade = _facadeFactory.GetDocumentFacade(documentId);
            var message = new HttpResponseMessage();

            var contentCallback = new ContentStreamCallback();
            docFacade.GetDocumentContent(documentId, contentCallback);

            if (contentCallback.Length == 0)
            {
                message.StatusCode = HttpStatusCode.NoContent;
                return ResponseMessage(message);
            }

            contentCallback.Seek(0, System.IO.SeekOrigin.Begin);
            message.Content = new StreamContent(contentCallback);
            message.Content.Headers.ContentType = new MediaTypeHeaderValue(contentCallback.MediaType);
            message.Content.Headers.ContentLength = contentCallback.Length;

            return ResponseMessage(message);
        }

        [HttpGet]
        [Route("logs")]
        public IHttpActionResult GetDocumentLogs(string documentId)
        {
            var docFacade = _facadeFactory.GetDocumentFacade(documentId);
            var response = docFacade.GetDocumentLogs(documentId);
            return Ok(response);
        }
    }
}
