using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Server;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    [ExcludeFromCodeCoverage]
    static class NavigationViewExtensions
    {
        /// <summary>
        /// Returns false when the view's name is on the list for the repository's current mode: the
        /// global list when work isolation is off, the project list when it is on. Names outside
        /// the active list are allowed.
        /// </summary>
        public static bool IsViewAllowed(this BCNavigationView view)
        {
            bool workIsolationMode = view.Repository.WorkIsolationMode;
            var enabledGlobalViews = new List<string> { "S_NAVVIEW_2_NAME" };
            var enabledProjectsViews = new List<string> { "AllToDoLists", "MyToDoList", "StatusPerson" };
            if (!workIsolationMode)
                return !enabledGlobalViews.Contains(view.Name);
            else
                return !enabledProjectsViews.Contains(view.Name);
        }

        /// <summary>
        /// Lists one page of documents in the view under viewPath. Meta.TotalCount always holds the
        /// full match count, even when the page is empty.
        /// </summary>
        public static GetViewItemsResponse GetNavigationViewItems(this BCNavigationView view, ILocalizedValuesProvider localization, string vaultId, List<object> viewPath, DateTime? updatedSince, int offset, int limit)
        {
            var response = new GetViewItemsResponse
            {
                Id = view.Name,
                Name = view.DisplayName,
                Url = "/Meridian/?ChangeContext&view=" + view.ID,
                Data = new List<GetViewItemsResponse.DataItem>(),
                Meta = new GetViewItemsResponse.ViewMeta()
            };

            var environment = view.Repository.Environment;
            var properties = EdmHelpers.GetPropertyDefs(environment, view);
            var propertyNames = properties.Select(x => x.FullName).ToList();
            var navigationItems = SearchNavigationItems(view, viewPath, updatedSince, propertyNames);

            response.Meta.TotalCount = navigationItems.Count;

            // An offset past the end returns the response with metadata and no data. An offset
            // equal to the count falls through and asks for rows starting at the end.
            if (offset > navigationItems.Count)
                return response;

            // -1 asks for all rows from offset onward, so a page that would run past the end is
            // cut short. For example, with 25 items, offset 20 and limit 10, rows 20 to 24 are
            // returned.
            var itemsToTake = offset + limit > navigationItems.Count ? -1 : limit;
            var rows = navigationItems.GetMultipleRowColumns(offset, itemsToTake);
            for (int row = rows.GetLowerBound(0); row <= rows.GetUpperBound(0); row++)
            {
                // Each row has the document id in column 0 and the name in column 3. Property
                // values start at column 4, in the same order as properties.
                var values = (object[])rows.GetValue(row);
                var docId = Convert.ToString(values[0]);
                var docName = Convert.ToString(values[3]);

                // Matches values to definitions by index (iDef + 4). This depends on ExecuteQuery
                // returning columns in the order of propertyNames.
                var allProperties = properties.Select((property, iDef) => new GetViewItemsResponse.Property
                {
                    Id = property.FullName,
                    Name = property.DisplayName,
                    Type = property.TypeName,
                    Value = EdmHelpers.ConvertPropertyValue(property.Type, values[iDef + 4]),
                }).ToList();

                // First throws if a definition's FullName is missing from allProperties. Every
                // entry of allProperties comes from properties, so the lookup always finds one.
                var propertyValues = properties
                    // only properties that need to be displayed in the Table
                    .Where(x => !x.ViewPathOnly && !x.Custom)
                    // Find matching property+value by type and name
                    .Select(x => allProperties.First(p => p.Id == x.FullName)).ToList();

                // Property.Value as Viewpath property
                var itemViewPath = properties
                    .Where(x => x.ViewPathIndex >= 0)
                    .OrderBy(x => x.ViewPathIndex)
                    // Find matching property+value by type and name
                    .Select(x => allProperties.First(p => p.Id == x.FullName).Value).ToList();

                var docIdentifier = new ItemIdentifier(vaultId, docId);

                var dataItem = new GetViewItemsResponse.DataItem
                {
                    Id = docIdentifier.Id,
                    Name = docName,
                    Url = "/Meridian/?Main&vault=" + view.Repository.WebAccessLocationID + "&view=" + view.ID + "&oid=" + docId,
                    Properties = propertyValues,
                    ViewPath = itemViewPath
                };

                response.Data.Add(dataItem);

                // Permissions
                var permissions = EdmHelpers.GetDocumentPermissions(environment, docIdentifier, localization);
                dataItem.Permissions = new GetViewItemsResponse.ItemPermissions
                {
                    View = permissions.View,
                    ViewContent = permissions.ViewContent,
                    EditContent = permissions.EditContent,
                    ViewRendition = permissions.ViewRendition,
                    EditRendition = permissions.EditRendition,
                    ViewAnnotations = permissions.ViewAnnotations,
                    EditAnnotations = permissions.EditAnnotations
                };

                // Document Log
                var lockProperty = allProperties.First(x => x.Id == "AMDocumentWorkFlowPropertySet._COMMENT");
                dataItem.DocumentLog = Convert.ToString(lockProperty.Value);

                // Rendition
                var renditionProperty = allProperties.First(x => x.Id == "BCRenditionPropertySet._FORMAT");
                var updateProperty = allProperties.First(x => x.Id == "AMDocumentPropertySet._RENDITION_UPDATED");
                // Trimming dots and adding one back accepts the format as either "PDF" or ".PDF".
                // The flag is set only if a rendition update date is also present.
                string extension = Convert.ToString(renditionProperty.Value).ToUpperInvariant();
                if ("." + extension.Trim('.') == ".PDF" && updateProperty.Value is DateTime)
                    dataItem.HasPdfRendition = true;
            }

            return response;
        }

        public static List<GetViewLevelsResponse.DataItem> GetNavigationLevelItems(this BCNavigationView view, List<object> viewPath)
        {
            var repository = view.Repository;
            var viewLevels = new List<GetViewLevelsResponse.DataItem>();
            var path = viewPath.ToArray();
            var levelCount = view.Levels.Count;

            // When the path already reaches the deepest level there are no further levels, so the
            // list is empty.
            if (path.Length == levelCount)
                return new List<GetViewLevelsResponse.DataItem>();

            var navigationLevels = repository.GetNavigationItems(view, path);
            var rows = navigationLevels.GetMultipleRowColumns(0, -1);

            for (int row = rows.GetLowerBound(0); row <= rows.GetUpperBound(0); row++)
            {
                // Column 0 holds the level value. DBNull stands for uncategorised documents, is
                // kept in the path and is shown as a null Value.
                var value = ((object[])rows.GetValue(row))[0];

                var currentViewPath = new List<object>(path) { value };
                bool hasSubLevels = levelCount - currentViewPath.Count > 0;
                // Runs one more search for each level value, so the cost grows with the number of
                // values.
                var docCount = GetViewDocumentCount(view, currentViewPath);

                var levelItem = new GetViewLevelsResponse.DataItem
                {
                    Value = value == DBNull.Value ? null : Convert.ToString(value),
                    ViewPath = currentViewPath,
                    HasNextLevel = hasSubLevels,
                    DocumentCount = docCount
                };

                viewLevels.Add(levelItem);
            }

            return viewLevels;
        }
        public static int GetViewDocumentCount(this BCNavigationView view, List<object> viewPath, DateTime? updatedSince = null)
        {
            // Asks for a single property because only the count is used.
            var navigationItems = SearchNavigationItems(view, viewPath, updatedSince, new[] { "AMFSObjectPropertySet._ISFOLDER" });
            return navigationItems.Count;
        }

        public static BCNavigationView GetView(this BCRepository connection, string viewId, ILocalizedValuesProvider localization)
        {
            var environment = connection.Environment;

            // Get the view collection
            if (!environment.NavigationViews.TryGetValue(viewId, out var view))
                throw new EdmResourceNotFoundException(string.Format(localization.GetString("Error_NotFoundView"), viewId));

            // Check if the view is allowed 
            if (!view.IsViewAllowed())
                throw new ArgumentException(string.Format(localization.GetString("Error_ArgumentViewNotAllowed"), viewId));

            // Check view authorised for user
            if (!environment.AvailableNavigationViews.Contains(viewId))
                throw new System.UnauthorizedAccessException(string.Format(localization.GetString("Error_UnauthorizedAccessNavigationView"), viewId));

            return view;
        }

        /// <summary>
        /// Builds two queries: one copies the view's own document type and property filters, the
        /// other limits results to the chosen path and applies not-categorised exclusions. Both are
        /// passed to ExecuteQuery.
        /// </summary>
        private static BCReadOnlyCollection<BCDocument> SearchNavigationItems(BCNavigationView view, List<object> viewPath, DateTime? updatedSince, IEnumerable<string> propertyNames)
        {
            var repository = view.Repository;
            var viewSearch = repository.NewSearchQuery();
            if (updatedSince != null)
                viewSearch.OnlyIncludeDocumentsChangedSince = Utils.ToUniversalTime(updatedSince.Value);

            viewSearch.ShowOutOfScopeDocs = view.ShowOutOfScopeDocs;
            viewSearch.LogicalOR = view.LogicalOR;

            foreach (var documentType in view.DocumentTypeFilters)
                viewSearch.DocumentTypeFilters.Add(documentType);

            foreach (var filter in view.PropertyFilters)
            {
                var newfilter = viewSearch.NewPropertyFilter(filter.Name);
                newfilter.DisplayName = filter.DisplayName;
                newfilter.Operator = filter.Operator;
                newfilter.Value = filter.Value;
                try
                {
                    // Some views have filters whose Property cannot be set. The two listed COM
                    // error codes are ignored, so the filter stays without a Property; any other
                    // error is rethrown.
                    newfilter.Property = filter.Property;
                }
                catch (MeridianException e)
                {
                    var exception = e.InnerException as System.Runtime.InteropServices.COMException;
                    if (exception == null || (exception.ErrorCode != unchecked((int)0x8004201A) && exception.ErrorCode != unchecked((int)0x800420D9)))
                        throw;
                }
            }

            var viewLevelSearch = repository.NewSearchQuery();
            viewLevelSearch.LogicalOR = false;

            // Each path entry filters on the first property of the level at the same position. A
            // path longer than view.Levels throws.
            for (int i = 0; i < viewPath.Count; i++)
            {
                var value = viewPath[i];
                var prop = view.Levels[i].Properties[0];
                var filter = viewLevelSearch.NewPropertyFilter();
                filter.Property = prop;
                // DBNull needs NullEqual, because Equal would not match uncategorised documents.
                filter.Operator = value == DBNull.Value ? OperatorKind.NullEqual : OperatorKind.Equal;
                filter.Value = value;
            }

            // add filter for "Not Categorized" if IncludeNotCategorised = false
            var viewInfo = (FenveTor.IxvoRa.Interop.AMEdm.IAMNavigationView3)view.UnderlyingObject;
            // With a fixed depth, every level that excludes "Not Categorised" adds a Not filter on
            // its first property, so documents without a value are left out.
            if (!viewInfo.FlexibleDepth)
            {
                foreach (var level in view.Levels)
                {
                    if (!level.IncludeNotCategorised)
                    {
                        var prop = level.Properties[0];
                        var filterNC = viewLevelSearch.NewPropertyFilter();
                        filterNC.Property = prop;
                        filterNC.Operator = OperatorKind.Not;
                    }
                }
            }

            // Do the actual search
            return repository.ExecuteQuery(viewSearch, propertyNames, PropertyDefFlags.QueryableDisplayable, unchecked(SortKind.SortLatestRevisionBrief | SortKind.SortByName), viewLevelSearch);
        }
    }
}
