using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using FenveTor.EnterpriseService.CentralAdmin.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Hyperion.Abstracts;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.Content;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.Themes;
using FenveTor.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
    public partial class ExplorerData : ExplorerClientJsonServiceBase
    {
        /// <summary>
        /// Adds to the requested property names the system properties every grid row reads
        /// (type, workflow state, project copy state and count, archive and check-out marks;
        /// for documents also the file size), each once. The row code reads them with
        /// GetPropertyValue*, which fails for a property the server was not asked for.
        /// </summary>
        private static void AddSystemProperties(ViewLayout view, List<string> columns)
        {
            columns.AddIfNotPresent(SystemProperty.TypeName);
            columns.AddIfNotPresent(SystemProperty.WorkflowState);
            columns.AddIfNotPresent(SystemProperty.ProjectCopyStatus);
            columns.AddIfNotPresent(SystemProperty.ProjectMaster);
            columns.AddIfNotPresent(SystemProperty.IsArchived);
            columns.AddIfNotPresent(SystemProperty.CheckedOutCount);
            if (view.Mode == BusinessObjectCategory.Document)
                columns.AddIfNotPresent(SystemProperty.FileSize);
        }

        /// <summary>
        /// The item's summary (a document or object tag revision, by the view's mode): Name,
        /// revisionNumber, modifiedBy, revisionsCount, the related item count (relTagsCount for
        /// a document, relDocsCount for an object tag; the other is 0), inRefCount and
        /// outRefCount (ints) and thumbnailImageURL.
        /// </summary>
        public Dictionary<string, object> LoadBasicData(string viewID, string ID)
        {
            var view = LayoutFacade.GetServerViewLayout(viewID, true);
            var names = new List<string>();
            names.AddIfNotPresent(SystemProperty.RevisionNumber);
            names.AddIfNotPresent(SystemProperty.ModifiedByUserName);
            names.AddIfNotPresent(SystemProperty.RevisionCount);
            names.AddIfNotPresent(SystemProperty.RelatedItemCount);
            names.AddIfNotPresent(SystemProperty.IncomingReferenceCount);
            names.AddIfNotPresent(SystemProperty.OutgoingReferenceCount);

            RevisionedItemBase item;
            string thumbnail;
            if (view.Mode == BusinessObjectCategory.ObjectTag)
            {
                names.AddIfNotPresent(SystemProperty.TagName);
                var tag = ExplorerFacade.GetObjectTagRevision(view, string.Empty, ID, names);
                if (tag == null)
                    throw new UnauthorizedAccessException("The requested object tag is not available.");
                item = tag;
                thumbnail = StyleManager.GetObjectTagThumbnailImageName(tag);
            }
            else
            {
                var document = ExplorerFacade.GetDocumentRevision(view, string.Empty, ID, names);
                if (document == null)
                    throw new UnauthorizedAccessException("The requested document is not available.");
                item = document;
                thumbnail = string.Format("Content/ThumbnailHandler.ashx?{0}={1}&{2}={3}&{4}={5}",
                                          QueryString.ViewID, HttpUtility.UrlEncode(view.ClientViewID),
                                          QueryString.DocID, HttpUtility.UrlEncode(document.ID),
                                          QueryString.RevID, HttpUtility.UrlEncode(document.RevisionID));
            }

            var related = item.GetPropertyValueInt32(SystemProperty.RelatedItemCount);
            return new Dictionary<string, object>
            {
                { "Name", item.Name },
                { "revisionNumber", item.GetPropertyValueString(SystemProperty.RevisionNumber) },
                { "modifiedBy", item.GetPropertyValueString(SystemProperty.ModifiedByUserName) },
                { "revisionsCount", item.GetPropertyValueInt32(SystemProperty.RevisionCount) },
                { "relTagsCount", view.Mode == BusinessObjectCategory.ObjectTag ? 0 : related },
                { "relDocsCount", view.Mode == BusinessObjectCategory.ObjectTag ? related : 0 },
                { "inRefCount", item.GetPropertyValueInt32(SystemProperty.IncomingReferenceCount) },
                { "outRefCount", item.GetPropertyValueInt32(SystemProperty.OutgoingReferenceCount) },
                { "thumbnailImageURL", thumbnail },
            };
        }

        /// <summary>
        /// The values of the properties on the item's property page with the given header (the
        /// header compared ignoring case): Records holds one PropertyValueDto per page column,
        /// in page order, with its display name, grid value and property set; empty when the
        /// item has no such page.
        /// </summary>
        public object LoadPageProperties(string viewID, string pageHeader, string ID)
        {
            var view = LayoutFacade.GetServerViewLayout(viewID, true);
            var typeNames = new List<string> { SystemProperty.TypeName.ToString() };
            RevisionedItemBase item = view.Mode == BusinessObjectCategory.ObjectTag
                ? (RevisionedItemBase)ExplorerFacade.GetObjectTagRevision(view, string.Empty, ID, typeNames)
                : ExplorerFacade.GetDocumentRevision(view, string.Empty, ID, typeNames);
            if (item == null)
                throw new UnauthorizedAccessException("The requested item is not available.");

            var records = new List<PropertyValueDto>();
            var page = ExplorerFacade.GetPropertyPageDefinitions(view, ID, item.GetPropertyValueString(SystemProperty.TypeName))
                ?.FirstOrDefault(p => string.Equals(p.PageHeader, pageHeader, StringComparison.OrdinalIgnoreCase));
            if (page != null)
            {
                var names = page.Columns.Select(c => c.PropertyName.ToServerPresentation()).ToList();
                var definitions = ExplorerFacade.GetPropertyDefinitions(view, view.Mode, false);
                item = view.Mode == BusinessObjectCategory.ObjectTag
                    ? (RevisionedItemBase)ExplorerFacade.GetObjectTagRevision(view, string.Empty, ID, names)
                    : ExplorerFacade.GetDocumentRevision(view, string.Empty, ID, names);
                foreach (var name in names)
                {
                    var definition = definitions.FirstOrDefault(d => name.Equals(d.Name, StringComparison.OrdinalIgnoreCase));
                    var property = item.Properties.FirstOrDefault(p => name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                    var value = property == null ? null : ExplorerApplicationExtensions.FormatPropertyValue(property.Value, definition);
                    records.Add(new PropertyValueDto
                    {
                        Name = definition != null && !string.IsNullOrEmpty(definition.DisplayName) ? definition.DisplayName : name,
                        Value = value?.ToString() ?? string.Empty,
                        Group = definition?.PropertySet?.Name,
                    });
                }
            }

            return new { success = true, totalCount = records.Count, Records = records };
        }

        /// <summary>
        /// Viewing in Meridian Web Access: UrlWebAccess opens the revision there (its root, the
        /// revision's object ID (Name), the vault and the file name, with the view command);
        /// Web Access shows it with its own viewer. The link needs the revision's import source
        /// (ImportSourceName) and Name; without them WebAccessViewingAvailable is false.
        /// </summary>
        private static ViewOrDownloadDataResponse PrepareViewingData_WebAccess(ViewLayout view, ViewOrDownloadDataResponse responseObject, Document document, string fileName, bool isAMViewXInstalled)
        {
            var propertiesToLoad = new List<string>();
            propertiesToLoad.AddIfNotPresent(SystemProperty.Name);
            propertiesToLoad.AddIfNotPresent(SystemProperty.ImportSourceName);
            var revision = ExplorerFacade.GetDocumentRevision(view, string.Empty, document.RevisionID, propertiesToLoad);
            var winStationUri = revision == null ? null : revision.GetPropertyValueString(SystemProperty.ImportSourceName);
            var objectID = revision == null ? null : revision.GetPropertyValueString(SystemProperty.Name);
            var importSource = string.IsNullOrEmpty(winStationUri) || string.IsNullOrEmpty(objectID) ? null : ExplorerFacade.GetImportSource(view, winStationUri);

            responseObject.WebAccessViewingAvailable = importSource != null;
            if (importSource != null)
            {
                responseObject.ObjectIDs = new List<string> { objectID };
                responseObject.UrlWebAccess = string.Format(
                    "{0}/?InvokeCommand&oid={1}&vault={2}&workarea=Main_Area&view=Explorer&moment=&version=&filename={3}&cmd=View&for-explorer=1",
                    importSource.WebAccessRoot, HttpUtility.UrlEncode(objectID), importSource.WebAccessID, HttpUtility.UrlEncode(fileName));
            }
            return responseObject;
        }

        /// <summary>
        /// The PDFTron viewer: UrlExplorerHTTP is the content item link with PDFTron=1 for XOD
        /// content (the handler then serves byte ranges), else PDFTron=0, plus the redline
        /// mode; the hotspot styles go with it, and the compare revision's link to
        /// UrlExplorerDnl_CMP.
        /// </summary>
        private static ViewOrDownloadDataResponse PrepareViewingData_PDFTron(ViewLayout view, ViewOrDownloadDataResponse responseObject, bool isFeedbackPage, bool isCommentsDialog,
            ContentItem contentItem, string compareToRevisionID, Document document, bool enablePdfTronXod, double thickness, double opacity, string color, string hoverColor)
        {
            responseObject.ViewerType = ViewerType.PDFTron;
            var url = ContentItemHandler.FormatContentItemHandlerUrl(GetExplorerRootUrl(), view, contentItem, isFeedbackPage, false);
            url = BCHandlerBase.AppendQueryString(url, QueryString.PDFTron, enablePdfTronXod ? 1 : 0);
            responseObject.UrlExplorerHTTP = AppendRedlineMode(url, isFeedbackPage, isCommentsDialog, responseObject.ShowRedlines);
            responseObject.SbvAppletParam_FILENAME_INT = contentItem.Name;
            responseObject.HotspotsThickness = thickness;
            responseObject.HotspotsOpacity = opacity;
            responseObject.HotspotsColor = color;
            responseObject.HotspotsHoverColor = hoverColor;
            if (!string.IsNullOrEmpty(compareToRevisionID))
                responseObject.UrlExplorerDnl_CMP = FormatCompareUrl(view, contentItem, compareToRevisionID, contentItem.Name);
            return responseObject;
        }

        /// <summary>
        /// The PDFTron 3D viewer (IFC models): UrlExplorerHTTP is the content item link with
        /// PDFTron=0, and the hotspot styles go with it.
        /// </summary>
        private static ViewOrDownloadDataResponse PrepareViewingData_PDFTron3D(ViewLayout view, ViewOrDownloadDataResponse responseObject, bool isFeedbackPage, ContentItem contentItem,
            Document document, HotspotsStyles hotspotsStyles)
        {
            responseObject.ViewerType = ViewerType.PDFTron3D;
            var url = ContentItemHandler.FormatContentItemHandlerUrl(GetExplorerRootUrl(), view, contentItem, isFeedbackPage, false);
            responseObject.UrlExplorerHTTP = BCHandlerBase.AppendQueryString(url, QueryString.PDFTron, 0);
            responseObject.SbvAppletParam_FILENAME_INT = contentItem.Name;
            responseObject.HotspotsThickness = hotspotsStyles.Thickness;
            responseObject.HotspotsOpacity = hotspotsStyles.Opacity;
            responseObject.HotspotsColor = hotspotsStyles.Color;
            responseObject.HotspotsHoverColor = hotspotsStyles.HoverColor;
            return responseObject;
        }

        /// <summary>
        /// The AMViewX viewer on the client: UrlExplorerDnl is the content item link (Meridian
        /// redlines for the feedback page) with the redline mode, the file name goes to
        /// SbvAppletParam_FILENAME_INT, the compare revision's link and file name to
        /// UrlExplorerDnl_CMP, RevisionFileName_CMP and SbvAppletParam_FILENAME_CMP, and the
        /// user's hotspot preference to ViewHotspots.
        /// </summary>
        private static ViewOrDownloadDataResponse PrepareViewingData_AMViewX(ViewLayout view, ViewOrDownloadDataResponse responseObject, ContentItem contentItem,
            bool isFeedbackPage, bool isCommentsDialog, string compareToRevisionID, string compareToRevisionFileName)
        {
            responseObject.ViewerType = ViewerType.Meridian;
            var url = ContentItemHandler.FormatContentItemHandlerUrl(GetExplorerRootUrl(), view, contentItem, isFeedbackPage, false);
            responseObject.UrlExplorerDnl = AppendRedlineMode(url, isFeedbackPage, isCommentsDialog, responseObject.ShowRedlines);
            responseObject.SbvAppletParam_FILENAME_INT = contentItem.Name;
            if (!string.IsNullOrEmpty(compareToRevisionID))
            {
                responseObject.UrlExplorerDnl_CMP = FormatCompareUrl(view, contentItem, compareToRevisionID, compareToRevisionFileName);
                responseObject.RevisionFileName_CMP = compareToRevisionFileName;
                responseObject.SbvAppletParam_FILENAME_CMP = compareToRevisionFileName;
            }
            responseObject.ViewHotspots = UserPreferences.Load().ViewHotspots;
            return responseObject;
        }

        /// <summary>The URL with the redline mode (see BCHandlerBase.QueryStrings.GetRedlineMode) added, when there is one.</summary>
        private static string AppendRedlineMode(string url, bool isFeedbackPage, bool isCommentsDialog, bool showRedlines)
        {
            var mode = BCHandlerBase.QueryStrings.GetRedlineMode(isFeedbackPage, isCommentsDialog, showRedlines);
            if (string.IsNullOrEmpty(mode))
                return url;
            return url + (url.Contains("?") ? "&" : "?") + mode;
        }

        /// <summary>
        /// The link for viewing the compare revision's content of the same type: the document
        /// content handler with ForViewing=1.
        /// </summary>
        private static string FormatCompareUrl(ViewLayout view, ContentItem contentItem, string compareToRevisionID, string compareToRevisionFileName)
        {
            var compareItem = new ContentItem
            {
                RevisionID = compareToRevisionID,
                Name = compareToRevisionFileName,
                ContentType = contentItem.ContentType,
            };
            var url = DocumentContentHandler.FormatDocumentContentHandlerUrl(GetExplorerRootUrl(), view, compareItem);
            return BCHandlerBase.AppendQueryString(url, QueryString.ForViewing, 1);
        }
    }
}
