/*
 * Reads and writes a document's annotation XML through a facade the factory picks for the document
 * id. GET returns 204 No Content when the facade gives null or an empty string, and otherwise a
 * UTF-8 text/xml body. POST rejects a missing body or missing Data with 400 before any facade is
 * created.
 */
using System.Text;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using IXMEFEN.MeridianEdm.Domain.Facades;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    [RoutePrefix("documents/{documentId}/annotations")]
    public class DocumentAnnotationsController : ApiController
    {
        private readonly IFacadeFactory _facadeFactory;

        public DocumentAnnotationsController(IFacadeFactory facadeFactory)
        {
            _facadeFactory = facadeFactory;
        }

        [HttpGet]
        [Route("")]
        public IHttpActionResult GetDocumentAnnotations(string documentId)
        {
            var responseMessage = new HttpResponseMessage();
            // The facade is obtained per call for this document id rather than injected once.
            var facade = _facadeFactory.GetDocumentAnnotationsFacade(documentId);
            var annotations = facade.GetDocumentAnnotations(documentId);
            if (string.IsNullOrEmpty(annotations))
            {
                responseMessage.StatusCode = HttpStatusCode.NoContent;
                return ResponseMessage(responseMessage);
            }

            responseMessage.Content = new StringContent(annotations, Encoding.UTF8, "text/xml");

            return ResponseMessage(responseMessage);
        }

        [HttpPost]
        [Route("")]
        public IHttpActionResult PostDocumentAnnotations(string documentId, [FromBody] Models.Requests.PostDocumentAnnotationsRequest request)
        {
            // Catches both a body that failed to bind (null request) and a request without Data.
            if (request?.Data == null)
            {
                return BadRequest("Annotations data is required.");
            }

            var facade = _facadeFactory.GetDocumentAnnotationsFacade(documentId);
            facade.SetDocumentAnnotations(documentId, request.Data);

            return Ok();
        }

    }
}
