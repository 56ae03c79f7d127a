using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Hyperion.Abstracts;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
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
    }
}
