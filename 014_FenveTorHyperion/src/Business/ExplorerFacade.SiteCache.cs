namespace FenveTor.Hyperion.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Collections;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch;
    using FenveTor.Explorer.Common.BusinessObjects.Items;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts.Results;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Extensions.WaterFallSearch;
    using FenveTor.Hyperion.Business.WebCache;
    using FenveTor.Hyperion.LocalDtos;
    using FenveTor.Hyperion.Supports;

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
    

        /// <summary>
        /// The columns of the grid of the view's side for the mode (document, object tag or
        /// area): the first of the side's grid schemas that the repository's production layout
        /// holds, with client property names; empty when there is none.
        /// </summary>
        public static List<ColumnSchema> GetGridColumns(ViewLayout view, BusinessObjectCategory mode)
        {
            var layout = LayoutFacade.GetProductionLayout(view.RepositoryName);
            ViewSchemaBase schema;
            List<GridViewSchema> grids;
            switch (mode)
            {
                case BusinessObjectCategory.ObjectTag:
                    schema = view.RepositoryView.ObjectTagViewSchema;
                    grids = layout?.ObjectTagResultSchemas;
                    break;
                case BusinessObjectCategory.Area:
                    schema = view.RepositoryView.AreaViewSchema;
                    grids = layout?.AreaResultSchemas;
                    break;
                default:
                    schema = view.RepositoryView.DocumentViewSchema;
                    grids = layout?.DocumentResultSchemas;
                    break;
            }

            var grid = schema == null || grids == null ? null : schema.GridSchemas
                .Select(name => grids.FirstOrDefault(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase)))
                .FirstOrDefault(g => g != null);
            if (grid == null)
                return new List<ColumnSchema>();

            return grid.Columns.Select(c => new ColumnSchema
            {
                PropertyName = c.PropertyName.ToClientPresentation(),
                Caption = c.Caption,
                IsHiddenColumn = c.IsHiddenColumn,
                IsHotProperty = c.IsHotProperty,
                AllowSorting = c.AllowSorting,
                DisplayInToolTip = c.DisplayInTooltip,
                ThumbnailWidth = grid.ThumbnailWidth,
                ThumbnailHeight = grid.ThumbnailHeight
            }).ToList();
        }

        /// <summary>The waterfall search service of the in-process Explorer server.</summary>
        public static IWaterfallSearchService WaterfallSearchService()
        {
            return DaldeVik.Application.Resolve<IWaterfallSearchService>();
        }

        /// <summary>
        /// The view's documents that the waterfall filters lead to (each step searching from the
        /// result of the one before), within the view's document precondition and the collection
        /// collectionID when given: one page of them, with the requested properties.
        /// optimizationIdentity names the client's grid query; the in-process Explorer server
        /// keeps no query to reuse by it.
        /// </summary>
        public static DocumentCollection GetWFDocuments(ViewLayout view, List<string> propertyNames, List<WaterFallExpression> filters, string collectionID,
                                                        SortDefinition sortDefinition, int pageIndex, int pageSize, string optimizationIdentity)
        {
            return WaterfallSearchService().FindDocuments(view.RepositoryName, view.PreconditionID, filters, collectionID,
                                                          propertyNames, sortDefinition, pageIndex, pageSize, true);
        }

        /// <summary>The view's object tags that the waterfall filters lead to (within the view's object tag precondition), as GetWFDocuments.</summary>
        public static ObjectTagCollection GetWFObjectTags(ViewLayout view, List<string> propertyNames, List<WaterFallExpression> filters, string collectionID,
                                                          SortDefinition sortDefinition, int pageIndex, int pageSize, string optimizationIdentity)
        {
            return WaterfallSearchService().FindObjectTags(view.RepositoryName, view.RepositoryView.ObjectTagViewSchema?.PreconditionID, filters, collectionID,
                                                           propertyNames, sortDefinition, pageIndex, pageSize, true);
        }
    }
}
