/*
 * Contract to list a document's workflow transitions and to execute one by id, with a comment and
 * a list of to-do persons.
 */
using System.Collections.Generic;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface IDocumentWorkflowFacade
    {
        List<GetDocumentWorkflowTransitionResponse> GetWorkflowTransitions(string documentId);
        void ExecuteDocumentWorkflowTransition(string documentId, string transitionId, string comment, List<string> toDoPersons);
    }
}
