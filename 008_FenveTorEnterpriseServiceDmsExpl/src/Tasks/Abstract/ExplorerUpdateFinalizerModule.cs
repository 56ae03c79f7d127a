/*
 * Finalizer base for Explorer update tasks whose finalize steps do nothing: work items pass
 * through unchanged and initialization always succeeds.
 */
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Abstract
{
    public abstract class ExplorerUpdateFinalizerModule : FinalizerModuleBase
    {
        protected override WorkItemBase FinalizeWorkItemCore(WorkItemBase workItem)
        {
            return workItem;
        }

        protected override void FinalizeCore()
        {
        }

        protected override bool InitializeModuleCore()
        {
            return true;
        }
    }
}
