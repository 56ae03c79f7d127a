/*
 * Names the final step of the full-text indexing run; all other behaviour is inherited.
 */
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Abstract;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Indexing
{
    public sealed class IceFTIFinalizerModule : ExplorerUpdateFinalizerModule
    {
        protected override string GetModuleDisplayName()
        {
            return "Finalization";
        }
    }
}
