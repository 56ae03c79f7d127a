/*
 * Implements the document workflow facade without any working behaviour: listing transitions
 * returns a new empty list for any document id, and executing a transition always throws
 * NotSupportedException, whatever arguments are passed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using IXMEFEN.MeridianEdm.Domain.Extensions;
using FenveTor.Explorer.Common.BusinessObjects;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using log4net;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
    [ExcludeFromCodeCoverage]
    public class RepositoryDocumentWorkflowFacade : IDocumentWorkflowFacade
    {
        /// <summary>
        /// documentId is not read; each call returns a fresh list, so changes a caller makes to it
        /// are kept nowhere.
        /// </summary>
        public System.Collections.Generic.List<GetDocumentWorkflowTransitionResponse> GetWorkflowTransitions(string documentId)
        {
            return new System.Collections.Generic.List<GetDocumentWorkflowTransitionResponse>();
        }

        /// <summary>
        /// None of the arguments are read; callers must expect NotSupportedException on every call.
        /// </summary>
        public void ExecuteDocumentWorkflowTransition(string documentId, string transitionId, string comment, System.Collections.Generic.List<string> toDoPersons)
        {
            throw new NotSupportedException();
        }
    }
}
