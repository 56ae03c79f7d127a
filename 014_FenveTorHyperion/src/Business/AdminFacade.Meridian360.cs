namespace FenveTor.Hyperion.Business
{
    using FenveTor.Explorer.Common.BusinessObjects.Security;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Administration;

    public partial class AdminFacade
    {
        /// <summary>
        /// Whether the signed-in user may send (export) the data packages of the repository.
        /// </summary>
        public static bool CanUserStartPackageExport(string repositoryName)
        {
            return ExplorerFacade.ExplorerService().CheckGlobalPermission(repositoryName, ItemPermission.SendPackage);
        }

        /// <summary>
        /// Whether the repository's production layout holds any view (such a repository is not deleted).
        /// </summary>
        public static bool HasLayoutsInProductionForRepository(string repositoryName)
        {
            var layout = DaldeVik.Application.Resolve<IServerAdministrationService>().LoadProductionLayout(repositoryName);
            return layout?.RepositoryViews != null && layout.RepositoryViews.Count > 0;
        }
    }
}
