/*
 * Provider base for Explorer update tasks that always initializes successfully and reads the
 * repository name through the subclass's GetRepositoryName on every access.
 */
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Abstract
{
    public abstract class ExplorerUpdateProviderModule : ProviderModuleBase
    {
        protected abstract string GetRepositoryName();

        protected string RepositoryName => GetRepositoryName();

        protected override bool InitializeModuleCore()
        {
            return true;
        }
    }
}
