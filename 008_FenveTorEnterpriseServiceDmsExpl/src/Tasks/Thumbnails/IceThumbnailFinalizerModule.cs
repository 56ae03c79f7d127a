/*
 * Last module of the thumbnail task. It adds only the display name "Finalization" to
 * ExplorerUpdateFinalizerModule, so any finalization work comes from that base class.
 */
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Support;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Abstract;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Supports;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using static FenveTor.EnterpriseService.TaskManagement.TaskExecution;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.Explorer.Common.BusinessObjects;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Thumbnails
{
	public sealed class IceThumbnailFinalizerModule : ExplorerUpdateFinalizerModule
    {
        protected override string GetModuleDisplayName()
        {
            return "Finalization";
        }
	}
}
