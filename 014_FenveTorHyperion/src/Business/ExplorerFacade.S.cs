namespace FenveTor.Hyperion.Business
{
    using System.Collections.Generic;

    using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Items;
    using FenveTor.Hyperion.Business.WebCache;

    /// <summary>
    /// Content members used by the site-cache download and the content handlers.
    /// </summary>
    public static partial class ExplorerFacade
    {
        /// <summary>
        /// The content items of the revision's hybrid parts (empty when it has none).
        /// </summary>
        public static List<ContentItem> GetHybridPartContentItems(ViewLayout view, string documentID, string revisionID)
        {
            return ExplorerService(view).GetDocumentRevisionHybridPartContentItems(view.RepositoryName, view.PreconditionID, documentID, revisionID)
                   ?? new List<ContentItem>();
        }

        /// <summary>
        /// Whether the user may list the revision within the repository and the view's
        /// precondition (see LayoutFacade.CheckAccesToViewForUser), i.e. the view shows it to him.
        /// </summary>
        public static bool IsDocumentInViewForUser(string repositoryName, EnterpriseUser user, string preconditionID, int revisionID)
        {
            return ExplorerService().GetDocumentRevisionForUser(repositoryName, preconditionID, string.Empty, revisionID.ToString(), new List<string>(), user) != null;
        }

        /// <summary>
        /// The revision with the given properties (none when propertyNames is null), or null when
        /// the view does not show it to the user.
        /// </summary>
        public static Document GetDocumentRevisionWithProperties(ViewLayout view, string revisionID, List<string> propertyNames)
        {
            return ExplorerService(view).GetDocumentRevision(view.RepositoryName, view.PreconditionID, string.Empty, revisionID, propertyNames);
        }

        /// <summary>
        /// The import source of the view's repository with the given name, or null.
        /// </summary>
        public static ImportSource GetImportSource(ViewLayout view, string sourceName)
        {
            return ExplorerService(view).GetImportSource(view.RepositoryName, sourceName);
        }

        /// <summary>
        /// The hot-spot data of the revision: that of its rendition, else that of its native
        /// content; null when it has none.
        /// </summary>
        public static ContentItem GetHotspotContentItem(ViewLayout view, string revisionID)
        {
            return ExplorerService(view).GetDocumentRevisionContentItem(view.RepositoryName, view.PreconditionID, string.Empty, revisionID, ContentType.Rendition, ContentDataType.HotSpots)
                ?? ExplorerService(view).GetDocumentRevisionContentItem(view.RepositoryName, view.PreconditionID, string.Empty, revisionID, ContentType.Native, ContentDataType.HotSpots);
        }

        /// <summary>
        /// The PDFTron XOD data kept beside the revision's content of the given type, or null.
        /// </summary>
        public static ContentItem GetXODContentItem(ViewLayout view, string revisionID, ContentType contentType)
        {
            return ExplorerService(view).GetDocumentRevisionContentItem(view.RepositoryName, view.PreconditionID, string.Empty, revisionID, contentType, ContentDataType.PDFTronXOD);
        }
    }
}
