namespace FenveTor.Hyperion.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    using FenveTor.Explorer.Common.BusinessObjects.Layouts;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Administration;
    using FenveTor.Hyperion.Business.WebCache;
    using FenveTor.Hyperion.Supports;

    /// <summary>
    /// The views of the repositories' production layouts, as the web application caches them.
    /// </summary>
    public static partial class LayoutFacade
    {
        private const string VIEWS_CACHE_KEY = "HYPERION_SERVER_VIEW_LAYOUTS";

        private static List<RepositoryView> GetRepositoryViews()
        {
            var views = HttpRuntime.Cache[VIEWS_CACHE_KEY] as List<RepositoryView>;
            if (views == null)
            {
                var admin = DaldeVik.Application.Resolve<IServerAdministrationService>();
                views = new List<RepositoryView>();
                foreach (var repository in admin.GetRepositories(false, false))
                {
                    var layout = admin.LoadProductionLayout(repository.Name);
                    if (layout != null)
                        views.AddRange(layout.RepositoryViews.Where(p => !p.IsDisabled));
                }
                HttpRuntime.Cache[VIEWS_CACHE_KEY] = views;
            }
            return views;
        }

        /// <summary>
        /// The server view for a view ID the client sent; null (or, with throwIfNotFound, an
        /// ArgumentException) when no production layout holds it.
        /// </summary>
        public static ViewLayout GetServerViewLayout(string viewID, bool throwIfNotFound = false)
        {
            string serverID = viewID.ToServerViewRepresentation();
            var view = serverID == null ? null : GetRepositoryViews().FirstOrDefault(p => serverID.Equals(p.InternalID, StringComparison.OrdinalIgnoreCase));
            if (view == null)
            {
                if (throwIfNotFound)
                    throw new ArgumentException(string.Format("Repository View '{0}' is not recognized!", viewID));
                return null;
            }
            return new ViewLayout { ClientViewID = viewID, RepositoryView = view };
        }

        /// <summary>The mode that a client view ID marks (see ExplorerApplicationExtensions).</summary>
        public static FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory GetViewMode(string viewID)
        {
            return viewID.GetViewMode();
        }

        /// <summary>
        /// Drops the cached views, so the next request reads the production layouts again.
        /// </summary>
        public static void ResetCacheItems()
        {
            HttpRuntime.Cache.Remove(VIEWS_CACHE_KEY);
        }
    }
}
