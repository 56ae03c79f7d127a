/*
 * Applies a security profile to one hierarchy node of a repository on behalf of a requesting user.
 * The task turns its input into a HierarchyNode (area, category and level values) and wraps it in
 * a HierarchyNodeProfile that carries the Inherited flag and one role assignment per category/role
 * pair. It then looks up the requesting user through the user management service and hands the
 * repository, user and profile to the security service, forwarding that service's progress reports
 * to the task context.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Explorer.Common.BusinessObjects.Security;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Business
{
    [TaskDefinition("ES.Explorer.AssignSecurityProfileTask", typeof(AssignSecurityProfileTaskInput))]
    public class AssignSecurityProfileTask : TaskBase
    {
        protected override void ExecuteCore(TaskManagement.Tasks.ExecutionContext context)
        {
            var input = (AssignSecurityProfileTaskInput)context.InputPayload;

            // Cancellation is checked only here, before any work is done; this method does not
            // check it again once the update has been sent.
            if (CancellationPending)
                return;

            var node = new HierarchyNode
                            {
                                AreaID = input.AreaID,
                                Category = input.Category
                            };

            node.LevelValues.AddRange(input.LevelValues);

            var profile = new HierarchyNodeProfile(node)
                            {
                                Inherited = input.Inherited
                            };

            // Item1 of each pair becomes the security category ID and Item2 the role ID. Pairs are
            // added in input order, duplicates included.
            foreach (var item in input.CategoryRoleIDs)
            {
                profile.Assignments.Add(new SecRoleAssignment()
                {
                    SecCategoryID = item.Item1,
                    SecRoleID = item.Item2
                });
            }

            var user = ServerUtility.WcfServiceCatalog
                        .Wcf
                        .Catalog
                        .GetService<IUserManagementService>()
                        .GetUserByID(input.RequestedByUserID);
           
            // An unknown requesting user ends the task with an exception before any profile change
            // reaches the security service.
            if(user == default(EnterpriseUser))
                throw new ArgumentException("RequestedByUserID");
                
            ExplorerServerHelper
                .SecurityService
                .UpdateProfileForHierarchyNodeForUser(input.Repository, user,
                    profile, (progress, message) => context.Progress.ReportProgress(progress, message));
        }
    }
}
