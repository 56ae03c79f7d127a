namespace FenveTor.Hyperion.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Collections;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Business;
    using FenveTor.ExplorerServer.Business.Core;
    using FenveTor.ExplorerServer.Business.Security;
    using FenveTor.ExplorerServer.Services.Collections;
    using FenveTor.Hyperion.Business.WebCache;
    using FenveTor.Hyperion.Supports;

    public static partial class ExplorerFacade
    {
        /// <summary>
        /// An object tag's revision (by tag ID or revision ID) within the view, with the given
        /// properties.
        /// </summary>
        public static ObjectTag GetObjectTagRevision(ViewLayout view, string objectTagID, string revisionID, List<string> propertyNames = null)
        {
            return ExplorerService(view).GetObjectTagRevision(view.RepositoryName, view.PreconditionID, objectTagID, revisionID, propertyNames);
        }
        /// <summary>
        /// The collections service of the in-process Explorer server.
        /// </summary>
        public static ICollectionsService CollectionsService()
        {
            return DaldeVik.Application.Resolve<ICollectionsService>();
        }

        /// <summary>The security areas of the view's repository, in the given order.</summary>
        public static AreaCollection GetSecurityAreas(ViewLayout view, SortDefinition sortDefinition)
        {
            return BusinessManager<ISecurityManager>().GetAllSecurityAreas(sortDefinition);
        }

        /// <summary>
        /// The root of the folder view when the view has no scope area: the root folder of the
        /// root security area, and that area's name.
        /// </summary>
        public static void GetRootForFolderView(ViewLayout view, out string folderID, out string name)
        {
            var system = BusinessManager<ISystemManager>();
            List<FolderWithID> folderPath;
            int areaID = system.GetSecurityAreaIDFromPath(new List<FolderWithID>(), out folderPath);
            folderID = system.ValidateFolderID(areaID, null).ToString();
            var area = BusinessManager<ISecurityManager>().GetSecurityAreaByID(areaID.ToString());
            name = area == null ? string.Empty : area.Name;
        }

        /// <summary>
        /// The nodes of one level of a property navigation tree: the distinct values (at most the
        /// view's PathNodeLimit) of propertyToLoad among the items of the view's mode that the
        /// filter selects. Without propertyToLoad, the level is the first property of the view's
        /// navigation schema of that name (the view's first navigation schema when no name is
        /// given). propertyName tells the property loaded, in the client's form; empty, with a
        /// null result, when there is none.
        /// </summary>
        public static PropertyValueCollection GetTreeNavigationData(ViewLayout view, List<PropertyDefinition> propertyDefinitions, string schemaName, string propertyToLoad,
                                                                    Expression filter, out string propertyName)
        {
            propertyName = propertyToLoad;
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                var schema = GetPropertyNavigationSchema(view, schemaName);
                var first = schema?.Properties?.FirstOrDefault();
                propertyName = first == null ? string.Empty : first.PropertyName.ToClientPresentation();
            }
            if (string.IsNullOrEmpty(propertyName))
                return null;

            string serverName = propertyName.ToServerPresentation();
            switch (view.Mode)
            {
                case BusinessObjectCategory.ObjectTag:
                    return GetDistinctObjectTagPropertyValues(view, false, filter, string.Empty, serverName, 0, view.PathNodeLimit);
                case BusinessObjectCategory.Area:
                    return GetDistinctAreaPropertyValues(view, false, filter, serverName, 0, view.PathNodeLimit);
                default:
                    return GetDistinctDocValues(view, false, filter, string.Empty, serverName, 0, view.PathNodeLimit);
            }
        }

        private static PropertyBasedNavigationSchema GetPropertyNavigationSchema(ViewLayout view, string schemaName)
        {
            if (string.IsNullOrEmpty(schemaName))
                schemaName = view.ViewSchema?.PropertyNavigationSchemas?.FirstOrDefault();
            if (string.IsNullOrEmpty(schemaName))
                return null;

            var layout = LayoutFacade.GetProductionLayout(view.RepositoryName);
            if (layout == null)
                return null;
            List<PropertyBasedNavigationSchema> schemas;
            switch (view.Mode)
            {
                case BusinessObjectCategory.ObjectTag: schemas = layout.ObjectTagPropertyNavigationSchemas; break;
                case BusinessObjectCategory.Area: schemas = layout.AreaPropertyNavigationSchemas; break;
                default: schemas = layout.DocumentPropertyNavigationSchemas; break;
            }
            return schemas?.FirstOrDefault(s => schemaName.Equals(s.Name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A manager of the in-process Explorer server's business layer.</summary>
        private static TManager BusinessManager<TManager>() where TManager : class
        {
            return DaldeVik.Application.Resolve<BusinessFacade>().Resolve<TManager>();
        }
    }
}
