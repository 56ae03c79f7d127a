namespace FenveTor.Hyperion.Business
{
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Collections;
    using FenveTor.Hyperion.Business.WebCache;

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
    }
}
