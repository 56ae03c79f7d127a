/*
 * Registers the thumbnail task with ThumbnailTaskInput as its input type. The task is built from
 * three modules yielded in this order: the provider collects work items, the thumbnail module
 * processes each one, and the finalizer comes last.
 */
using System.Collections.Generic;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Thumbnails
{
    [TaskDefinition("ES.DaldeVik.ThumbnailTask", typeof(ThumbnailTaskInput))]
    public class ThumbnailTask : ModularizedTaskBase
    {
        protected override IEnumerable<IModule> GetModules(global::FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext context)
        {
			yield return new IceThumbnailProviderModule();
            yield return new IceThumbnailModule();
            yield return new IceThumbnailFinalizerModule();
        }
    }
}
