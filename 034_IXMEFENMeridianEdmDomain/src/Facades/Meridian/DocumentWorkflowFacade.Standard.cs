using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Server;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    public partial class DocumentWorkflowFacade
    {
        /// <summary>
        /// A transition of the standard document workflow to the target state. It has no
        /// designer settings: no comment, signature or wizard is required, and the document goes
        /// to the user who moves it, so no to-do person may be sent.
        /// </summary>
        private GetDocumentWorkflowTransitionResponse GetStandardWfTransition(BCDocument document, BCServiceProvider services, DocumentWorkflowFlags targetState)
        {
            var transition = new GetDocumentWorkflowTransitionResponse
            {
                Id = targetState.ToString(),
                ToDoPersonAssignment = GetDocumentWorkflowTransitionResponse.UserAssignmentKind.DefaultValue
            };
            transition.ToDoPersons.Add(new GetDocumentWorkflowTransitionResponse.User { Name = document.Repository.User, IsDefault = true });
            return transition;
        }
    }
}
