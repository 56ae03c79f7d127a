namespace FenveTor.Hyperion.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Collections;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
    using FenveTor.Explorer.Common.BusinessObjects.Security;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Explorer;
    using FenveTor.Hyperion.Business.WebCache;

    /// <summary>
    /// Search, type and permission members (CommandsApi): queries of the in-process Explorer
    /// server within a view (its repository and precondition), as the signed-in user.
    /// </summary>
    public static partial class ExplorerFacade
    {
        /// <summary>
        /// The properties of the view's items that a bulk edit may set: the custom properties
        /// shown to users (the Explorer server saves only custom properties on items and refuses
        /// system ones).
        /// </summary>
        public static List<PropertyDefinition> GetPropertyDefinitionsForBulkEdit(ViewLayout view)
        {
            var config = DaldeVik.Application.Resolve<IExplorerConfigurationService>();
            List<PropertyDefinition> definitions;
            switch (view.Mode)
            {
                case BusinessObjectCategory.ObjectTag:
                    definitions = config.GetObjectTagPropertyDefinitionsForDisplay(view.RepositoryName);
                    break;
                case BusinessObjectCategory.Area:
                    definitions = config.GetAreaPropertyDefinitionsForDisplay(view.RepositoryName);
                    break;
                default:
                    definitions = config.GetDocumentPropertyDefinitionsForDisplay(view.RepositoryName);
                    break;
            }
            return definitions.Where(IsBulkEditable).ToList();
        }

        /// <summary>A custom property (not a system, native, cloned or external one).</summary>
        private static bool IsBulkEditable(PropertyDefinition definition)
        {
            return definition != null && definition.PropertyType == PropertyType.Custom;
        }

        /// <summary>
        /// The view's documents that match the filter (and full-text key, within the collection
        /// collectionID when given) within the view's document precondition, one page of them,
        /// with the requested properties.
        /// optimizationIdentity names the client's grid query; the in-process Explorer server
        /// keeps no query to reuse by it.
        /// </summary>
        public static DocumentCollection GetDocuments(ViewLayout view, List<string> propertyNames, Expression filter, string fullTextSearchKey = null,
                                                      string collectionID = null, SortDefinition sortDefinition = null, int pageIndex = 0,
                                                      int pageSize = Int32.MaxValue - 1, string optimizationIdentity = null)
        {
            return ExplorerService(view).FindDocuments(view.RepositoryName, view.PreconditionID, filter, fullTextSearchKey, collectionID,
                                                       propertyNames, sortDefinition, pageIndex, pageSize, true);
        }

        /// <summary>The view's object tags that match (within the view's object tag precondition), as GetDocuments.</summary>
        public static ObjectTagCollection GetObjectTags(ViewLayout view, List<string> propertyNames, Expression filter, string fullTextSearchKey = null,
                                                        string collectionID = null, SortDefinition sortDefinition = null, int pageIndex = 0,
                                                        int pageSize = Int32.MaxValue - 1, string optimizationIdentity = null)
        {
            return ExplorerService(view).FindObjectTags(view.RepositoryName, view.RepositoryView.ObjectTagViewSchema?.PreconditionID, filter, fullTextSearchKey, collectionID,
                                                        propertyNames, sortDefinition, pageIndex, pageSize, true);
        }

        /// <summary>
        /// The view's areas (projects) that match the filter (within the view's area
        /// precondition), one page of them. optimizationIdentity names the client's grid query,
        /// as in GetDocuments (callers pass it last: ExplorerData's area rows pass the client's).
        /// </summary>
        public static AreaCollection GetProjects(ViewLayout view, List<string> propertyNames, Expression filter, SortDefinition sortDefinition = null,
                                                 int pageIndex = 0, int pageSize = Int32.MaxValue - 1, string optimizationIdentity = null)
        {
            return ExplorerService(view).FindProjects(view.RepositoryName, view.RepositoryView.AreaViewSchema?.PreconditionID, filter, null,
                                                      propertyNames, sortDefinition, pageIndex, pageSize, true);
        }

        /// <summary>The item types of the view's repository for items of the category (document types by default).</summary>
        public static IEnumerable<ItemTypeBase> GetAllTypes(ViewLayout view, BusinessObjectCategory category)
        {
            var config = DaldeVik.Application.Resolve<IExplorerConfigurationService>();
            switch (category)
            {
                case BusinessObjectCategory.ObjectTag:
                    return config.GetAllObjectTagTypes(view.RepositoryName);
                case BusinessObjectCategory.Area:
                    return config.GetAllProjectTypes(view.RepositoryName);
                default:
                    return config.GetAllDocumentTypes(view.RepositoryName);
            }
        }

        /// <summary>Whether the signed-in user holds the permission repository-wide.</summary>
        public static bool CheckGlobalPermission(ViewLayout view, ItemPermission permission)
        {
            return ExplorerService(view).CheckGlobalPermission(view.RepositoryName, permission);
        }
    }
}
