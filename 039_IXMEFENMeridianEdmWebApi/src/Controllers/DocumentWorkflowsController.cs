/*
 * Exposes a document's workflow transitions over HTTP: GET lists the transitions for a document
 * and PUT executes one by its transition id. Both actions get a workflow facade from the injected
 * factory, keyed by the document id, and hand the work to it.
 */
using System.Collections.Generic;
using System.Web.Http;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    [RoutePrefix("documents/{documentId}/workflow-transitions")]
    public class DocumentWorkflowsController : ApiController
    {
        private readonly IFacadeFactory _facadeFactory;

        public DocumentWorkflowsController(IFacadeFactory facadeFactory)
        {
            _facadeFactory = facadeFactory;
        }

        [HttpGet]
        [Route("")]
        public IHttpActionResult GetWorkflowTransitions(string documentId)
        {
            var workflowFacade = _facadeFactory.GetDocumentWorkflowFacade(documentId);
            var response = workflowFacade.GetWorkflowTransitions(documentId);
            return Ok(response);
        }

        [HttpPut]
        [Route("{transitionId}")]
        public IHttpActionResult ExecuteWorkflowTransition(string documentId, string transitionId, [FromBody] PutDocumentWorkflowTransitionRequest request)
        {
            var comment = request?.Comment;
            // A PUT with no body binds a null request. The null-conditional reads then pass a null
            // comment and an empty to-do list, so the facade always receives a non-null list.
            var toDoPersons = request?.ToDoPersons ?? new List<string>();
            var workflowFacade = _facadeFactory.GetDocumentWorkflowFacade(documentId);
            workflowFacade.ExecuteDocumentWorkflowTransition(documentId, transitionId, comment, toDoPersons);
            return Ok();
        }
    }
}
