/*
 * Resolves, for a document id, which keyed implementation of the document, workflow or annotations
 * facade serves it. Each getter passes the id to GetSourceKind. GetSourceKind takes the id's
 * source, loads the production layouts from the Explorer administration service, and looks for a
 * repository view with that internal id, compared without regard to case. The key it returns,
 * "Explorer" or "Meridian", then indexes the Autofac keyed registrations. The layouts are loaded
 * anew on every call, and the injected indexes are the only state the calls share.
 */
using System;
using System.Linq;
using Autofac.Features.Indexed;
using FenveTor.ExplorerServer.Services.Administration;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Models;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    /// <summary>
    /// Picks the facades of a document by its source: an id whose source is a repository view of
    /// the Explorer's production layouts is an Explorer item; any other source is a vault.
    /// </summary>
    public class FacadeFactory : IFacadeFactory
    {
        /// <summary>
        /// These two strings are the keys under which each of the three indexes must hold a facade
        /// registration.
        /// </summary>
        private const string Explorer = "Explorer";
        private const string Meridian = "Meridian";

        private readonly IIndex<string, IDocumentFacade> _documentFacades;
        private readonly IIndex<string, IDocumentWorkflowFacade> _workflowFacades;
        private readonly IIndex<string, IDocumentAnnotationsFacade> _annotationsFacades;
        private readonly IEnterpriseServiceProvider _services;

        public FacadeFactory(IIndex<string, IDocumentFacade> documentFacades, IIndex<string, IDocumentWorkflowFacade> workflowFacades,
            IIndex<string, IDocumentAnnotationsFacade> annotationsFacades, IEnterpriseServiceProvider services)
        {
            _documentFacades = documentFacades;
            _workflowFacades = workflowFacades;
            _annotationsFacades = annotationsFacades;
            _services = services;
        }

        public IDocumentFacade GetDocumentFacade(string documentId)
        {
            return _documentFacades[GetSourceKind(documentId)];
        }

        public IDocumentWorkflowFacade GetDocumentWorkflowFacade(string documentId)
        {
            return _workflowFacades[GetSourceKind(documentId)];
        }

        public IDocumentAnnotationsFacade GetDocumentAnnotationsFacade(string documentId)
        {
            return _annotationsFacades[GetSourceKind(documentId)];
        }

        private string GetSourceKind(string documentId)
        {
            var sourceId = ItemIdentifier.Parse(documentId).SourceId;
            var layouts = _services.GetExplorerService<IServerAdministrationService>().LoadProductionLayouts();
            // SelectMany flattens the views of all layouts, so a match in any one layout makes the
            // source an Explorer one; with no layouts or no views the answer is Meridian.
            var isRepositoryView = layouts.Layouts.SelectMany(x => x.RepositoryViews)
                .Any(x => string.Equals(x.InternalID, sourceId, StringComparison.OrdinalIgnoreCase));
            return isRepositoryView ? Explorer : Meridian;
        }
    }
}
