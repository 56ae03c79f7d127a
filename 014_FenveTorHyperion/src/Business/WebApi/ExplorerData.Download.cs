using System.Collections.Generic;

using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.LocalDtos;

namespace FenveTor.Hyperion.Business.WebApi
{
    public partial class ExplorerData : ExplorerClientJsonServiceBase
    {
        /// <summary>
        /// Loads a document revision (with the extra properties) and its content item of the
        /// requested type (the hybrid part of that name, for hybrid content) for viewing or
        /// download. UserHasAccess is false when the revision is not in the view or, with
        /// checkPermission, the user may not view (or, forDownload, download) that content;
        /// ContentAvailable is false when the revision has no such content. document and
        /// contentItem are null where they could not be had.
        /// </summary>
        private ViewOrDownloadDataResponse LoadViewOrDownloadData(ViewLayout view, string revisionID, ContentType contentType, string hybridPartName,
                                                                  out Document document, out ContentItem contentItem, bool checkPermission, bool forDownload,
                                                                  List<string> extraPropertyNames = null)
        {
            contentItem = null;
            var response = new ViewOrDownloadDataResponse { ViewID = view.ClientViewID, RevisionID = revisionID };

            document = ExplorerFacade.GetDocumentRevision(view, string.Empty, revisionID, extraPropertyNames ?? new List<string>());
            if (document == null)
                return response;
            response.RevisionFileName = document.Name;

            response.UserHasAccess = !checkPermission || ExplorerFacade.RequestDocumentContentPermission(view, document.ID, revisionID, contentType, forDownload);
            if (!response.UserHasAccess)
                return response;

            contentItem = ExplorerFacade.GetDocumentRevisionContentItemForView(view, document.ID, revisionID, contentType, hybridPartName, forDownload);
            response.ContentAvailable = contentItem != null;
            if (contentItem != null)
                response.ContentFileName = contentItem.Name;
            if (contentType == ContentType.Native)
                response.NativeAvailable = contentItem != null;
            else if (contentType == ContentType.Rendition)
                response.RenditionAvailable = contentItem != null;
            return response;
        }
    }
}
