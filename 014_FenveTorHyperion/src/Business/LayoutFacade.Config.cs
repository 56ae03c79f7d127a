namespace FenveTor.Hyperion.Business
{
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects.Layouts;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Administration;

    public static partial class LayoutFacade
    {
        /// <summary>
        /// The enabled views of all repositories' production layouts (cached).
        /// </summary>
        public static List<RepositoryView> GetProductionViews()
        {
            return GetRepositoryViews();
        }

        /// <summary>
        /// The production layout of the repository (its views, grid and page schemas); null when
        /// it has none.
        /// </summary>
        public static RepositoryLayoutConfiguration GetProductionLayout(string repositoryName)
        {
            return DaldeVik.Application.Resolve<IServerAdministrationService>().LoadProductionLayout(repositoryName);
        }
    }
}
