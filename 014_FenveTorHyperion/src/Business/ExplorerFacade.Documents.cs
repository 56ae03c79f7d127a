namespace FenveTor.Hyperion.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
    using FenveTor.Explorer.Common.BusinessObjects.Security;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Explorer;
    using FenveTor.Hyperion.Business.WebCache;

    /// <summary>
    /// Document members: calls of the in-process Explorer client service within a view
    /// (its repository and precondition), as the signed-in user.
    /// </summary>
    public static partial class ExplorerFacade
    {
        /// <summary>
        /// The Explorer client service (in process; the same for every view).
        /// </summary>
        public static IExplorerClientService ExplorerService(ViewLayout view = null)
        {
            return DaldeVik.Application.Resolve<IExplorerClientService>();
        }

        public static Document GetDocumentRevision(ViewLayout view, string documentID, string revisionID, List<string> propertyNames)
        {
            return ExplorerService(view).GetDocumentRevision(view.RepositoryName, view.PreconditionID, documentID, revisionID, propertyNames);
        }

        /// <summary>
        /// Streams a revision's content to the callback: the content item contentItemID when
        /// given, else the content of the given type.
        /// </summary>
        public static bool WriteDocumentRevisionContentItemToStream(ViewLayout view, string revisionID, string contentItemID, ContentType contentType,
                                                                    ContentDataType contentDataType, IContentStreamCallback callback, int startOffset = 0, int count = -1)
        {
            if (!string.IsNullOrEmpty(contentItemID))
                return ExplorerService(view).WriteDocumentRevisionContentItemToStreamByContentID(view.RepositoryName, view.PreconditionID, string.Empty, revisionID,
                                                                                          contentItemID, contentDataType, callback, startOffset, count);
            return ExplorerService(view).WriteDocumentRevisionContentItemToStream(view.RepositoryName, view.PreconditionID, string.Empty, revisionID,
                                                                           contentType, contentDataType, callback, startOffset, count);
        }
    
        public static bool CheckPermission(ViewLayout view, BusinessObjectCategory category, string itemID, string revisionID, ItemPermission permission)
        {
            return ExplorerService(view).CheckPermission(view.RepositoryName, category, permission, itemID, revisionID);
        }

        /// <summary>
        /// The revision's content item of the given type: for a hybrid part, the part named
        /// partName; else the main content. Null when the revision has none.
        /// </summary>
        public static ContentItem GetDocumentRevisionContentItemForView(ViewLayout view, string documentID, string revisionID, ContentType contentType,
                                                                        string partName = null, bool forDownload = false)
        {
            if (contentType == ContentType.Hybrid && !string.IsNullOrEmpty(partName))
            {
                return ExplorerService(view).GetDocumentRevisionHybridPartContentItems(view.RepositoryName, view.PreconditionID, documentID, revisionID)
                    ?.FirstOrDefault(p => partName.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
            }
            return ExplorerService(view).GetDocumentRevisionContentItem(view.RepositoryName, view.PreconditionID, documentID, revisionID, contentType, ContentDataType.MainContent);
        }

        /// <summary>
        /// Streams the rendition content item with its redlines merged in.
        /// </summary>
        public static bool WriteRenditionWithReldines(ViewLayout view, string revisionID, ContentItem renditionItem, IContentStreamCallback callback)
        {
            return ExplorerService(view).WriteDocumentRevisionContentItemToStreamByContentID(view.RepositoryName, view.PreconditionID, string.Empty, revisionID,
                                                                                           renditionItem.ID, ContentDataType.RenditionWithRedlines, callback, 0, -1);
        }
    }
}
