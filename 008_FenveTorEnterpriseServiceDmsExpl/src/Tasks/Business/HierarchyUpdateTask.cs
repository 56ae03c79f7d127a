/*
 * Task that resolves the requesting user through the WCF user management service and asks Explorer
 * security to update that user's security property levels for the repository, category and area
 * given in its input, relaying progress into the task's context. Cancellation is checked only
 * once, before any work starts.
 */
using System;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.TaskManagement.Tasks;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Business
{
    [TaskDefinition("ES.Explorer.HierarchyUpdateTask", typeof(HierarchyUpdateTaskInput))]
    public class HierarchyUpdateTask : TaskBase
    {
        protected override void ExecuteCore(EnterpriseService.TaskManagement.Tasks.ExecutionContext context)
        {
            var taskInput = (HierarchyUpdateTaskInput)context.InputPayload;

            // This is the only cancellation check; once the security update has started this task
            // does not stop it.
            if (CancellationPending)
            {
                return;
            }

            var userService = Wcf.Catalog.GetService<IUserManagementService>();
            var user = userService.GetUserByID(taskInput.RequestedByUserID);
            // An unknown user ID aborts the task with an ArgumentException that names the input
            // field.
            if (user == null)
            {
                throw new ArgumentException("RequestedByUserID");
            }

            // AreaID is passed as a string, and each progress value and message from the update is
            // forwarded as is to the task's progress reporter.
            ExplorerServerHelper.SecurityService.UpdateSecurityPropertyLevelsForUser(taskInput.Repository,
                user,
                taskInput.Category,
                taskInput.AreaID.ToString(),
                taskInput.LevelValues,
                (progress, message) => context.Progress.ReportProgress(progress, message));
        }
    }
}
