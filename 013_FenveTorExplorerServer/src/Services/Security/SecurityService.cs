/*
 * Exposes the security administration operations of the explorer server: user categories, roles,
 * security property hierarchies and their node profiles, per-area and per-project user
 * assignments, and repository-wide global assignments. Each public method takes a repository name
 * and delegates to SecurityManager, AreaManager, SystemManager or ConfigurationManager from
 * ServiceBase. Operations that change configuration run inside the scope from
 * WithGlobalPermission.WithConfigureRepositoryPermission, with the per-project assignment update
 * using item permission checks instead. Most changes write an audit record through
 * SystemManager.Audit with the current context's repository and user. Assignments move between the
 * enterprise contract types and the explorer-side types through the private conversion methods,
 * which map the enterprise "everyone" group to an Everyone flag and resolve users and groups to
 * numeric IDs and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenveTor.ExplorerServer.Services.Core;
using FenveTor.ExplorerServer.Business;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using Group = FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUserGroup;
using User = FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUser;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.ExplorerServer.Security;
using Resources = FenveTor.ExplorerServer.Properties.ExplorerServer;
using FenveTor.ExplorerServer.Data.UserManagement;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Common;

namespace FenveTor.ExplorerServer.Services.Security
{

    /// <summary>
    /// Service class whose public members are all virtual; the constructor only forwards its
    /// dependencies to ServiceBase, which supplies the managers and Context used below.
    /// </summary>
    public class SecurityService: ServiceBase,ISecurityService
    {
        public SecurityService(ServiceFacade sf, BusinessFacade facade, BusinessManagers bl, ILogger logger, bool requiresRepository)
            :base(sf, facade, bl, logger, requiresRepository)
        {}

        public virtual User GetCurrentUser( string repositoryName) 
        {
            // Ignores repositoryName and returns whatever user the current service context holds.
            return Context.User;
        }

        #region Roles and user categories

        public virtual int CreateUserCategory( string repositoryName, string name, string description)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                // Validation happens inside the permission scope but before anything is created,
                // so a blank or whitespace-only name leaves no category and no audit record.
                if (string.IsNullOrWhiteSpace(name))
                    throw new ArgumentException("name");

                int newItemDbid = SecurityManager.CreateUserCategory(name, description);
                AuditSecurityChange(AuditActionType.CreateUserCategory, name, description);
                return newItemDbid;
            }
        }

        public virtual List<SecUserCategory> GetAllUserCategories(string repositoryName)
        {
            return SecurityManager.GetAllUserCategories();
        }

        public virtual List<SecUserCategory> GetUserCategoriesForProject(string repositoryName, string projectID)
        {
            // The string ID is resolved as an Area item ID; the item is first tried as a project
            // and then as a security area.
            int id = SystemManager.ResolveItemID(BusinessObjectCategory.Area, projectID, string.Empty);
            Area project = AreaManager.GetProject(null,id, null);
            if (project == null)
            {
                // A security area that is not a project gets every user category in the repository
                // rather than a project-specific list.
                Area secArea = AreaManager.GetSecurityArea(null, id, null);
                if (secArea != null)
                    return SecurityManager.GetAllUserCategories();

                // Reached only when the ID is neither a project nor a security area.
                throw new Exception("The selected item is not a project or area");
            }

            return SecurityManager.GetUserCategoriesForProject(project);
        }

        public virtual SecUserCategory GetUserCategory(string repositoryName, int id)
        {
            return SecurityManager.GetUserCategory(id);
        }

        public virtual void DeleteUserCategory(string repositoryName, int id)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                // The category is loaded first so its name is available for the audit record after
                // deletion; an unknown id is a silent no-op with no audit entry.
                SecUserCategory userCat = SecurityManager.GetUserCategory(id);
                if (userCat != null)
                {
                    SecurityManager.DeleteUserCategory(id);
                    AuditSecurityChange(AuditActionType.DeleteUserCategory, userCat.Name);
                }
            }
        }

        public virtual void UpdateUserCategory(string repositoryName, int id, string name, string description)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                // The audit record carries the new name and description passed in, not the values
                // stored before the update.
                SecurityManager.UpdateUserCategory(id, name, description);
                AuditSecurityChange(AuditActionType.UpdateUserCategory, name, description);
            }
        }

        public virtual int CreateRole( string repositoryName, string name, string description, List<ItemPermission> permissions)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                // Unlike CreateUserCategory, the name is not checked here before being passed to
                // SecurityManager.
                int newItemDbid = SecurityManager.CreateRole(name, description, permissions);
                AuditSecurityChange(AuditActionType.CreateRole, name);
                return newItemDbid;
            }
        }

        /// <summary>
        /// Convenience overload that audits against an area's name, falling back to an empty object
        /// name when the area is null.
        /// </summary>
        void AuditSecurityChange(AuditActionType actionType, Area area, string actionArg1 = null, string actionArg2 = null, string actionArg3 = null)
        {
            AuditSecurityChange(actionType, area != null ? area.Name : string.Empty, actionArg1, actionArg2, actionArg3);
        }

        /// <summary>
        /// Builds one audit record for the current repository and user; ObjectName is set through
        /// the initializer because the constructor takes only the action type, context and the
        /// three free-form arguments.
        /// </summary>
        void AuditSecurityChange(AuditActionType actionType, string objectName, string actionArg1 = null, string actionArg2 = null, string actionArg3 = null)
        {
            SystemManager.Audit(new AuditRecord(actionType,Context.Repository.Name, Context.User, actionArg1, actionArg2, actionArg3)
                                {
                                    ObjectName = objectName
                                }
                               );
        }

        /// <summary>
        /// Summarises a list of user assignments as one audit record, e.g. a user "Ann" in category
        /// "Reviewer" and a group "QA" in "Editor" give ActionArg2 "User:Ann in Reviewer,Group:QA
        /// in Editor".
        /// </summary>
        void AuditSecurityChangeUserAssignment(string itemName, List<EnterpriseUserAssigment> assignments)
        {
            List<string> roleAss = new List<string>();
            if (assignments != null)
            {
                foreach (EnterpriseUserAssigment ass in assignments)
                {
                    // The category is looked up once per assignment to get its display name for
                    // the summary string.
                    SecUserCategory usrCat = SecurityManager.GetUserCategory(ass.SecCategoryID);

                    // An assignment with a user is logged as a user even if it also has a group;
                    // one with neither is left out of the summary.
                    if (ass.User != null)
                        roleAss.Add(string.Format("User:{1} in {0}", usrCat.Name, ass.User.Name));
                    else if (ass.Group != null)
                        roleAss.Add(string.Format("Group:{1} in {0}", usrCat.Name, ass.Group.Name));
                }
            }

            SystemManager.Audit(new AuditRecord(AuditActionType.UpdateUserAssigmentForArea, Context.Repository.Name, Context.User,null,null,null)
            {
                ObjectName = itemName,
                ActionArg2 = string.Join(",", roleAss.ToArray())
            });
        }


        public virtual List<SecRole> GetRoles( string repositoryName)
        {
            return SecurityManager.GetRoles();
        }

        public virtual SecRole GetRole( string repositoryName, int id)
        {
            return SecurityManager.GetRole(id);
        }

        public virtual void DeleteRole( string repositoryName, int id)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                // As with categories, the role is read first for its name and an unknown id
                // deletes and audits nothing.
                SecRole role = SecurityManager.GetRole(id);
                if (role != null)
                {
                    SecurityManager.DeleteRole(id);
                    AuditSecurityChange(AuditActionType.DeleteRole, role.Name);
                }
            }
        }

        public virtual void UpdateRole( string repositoryName, int id, string name, string description, List<ItemPermission> permissions)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                SecurityManager.UpdateRole(id, name, description, permissions);
                // Permissions are audited by their enum names, comma-joined, e.g. "Read,Write", as
                // the first action argument after the role name.
                string[] perms = permissions.Select(p => p.ToString()).ToArray();
                AuditSecurityChange(AuditActionType.UpdateRole, name, string.Join(",", perms) );
            }

        }

        #endregion Roles and user categories

        #region Security Hierarchy


        public virtual List<PropertyDefinition> GetSecurityPropertyLevels(string repositoryName, BusinessObjectCategory boc, string areaID)
        {
            // The area ID string is turned into an int by ValidateID before the levels for that
            // category and area are read.
            int iareaID = SystemManager.ValidateID(areaID);
            return SecurityManager.GetSecurityPropertyLevels(boc, iareaID);
        }

        public virtual void UpdateSecurityPropertyLevelsForUser(string repositoryName, User user, BusinessObjectCategory category, string areaID, List<string> newLevelNames, Action<int, string> feedbackCallback = null)
        {
            // Runs the regular update while the explorer context impersonates the given user; the
            // impersonation ends when the using block disposes, including when the update throws.
            using (ExplorerContext.Current.Impersonate(user))
            {
                UpdateSecurityPropertyLevels( repositoryName, category, areaID, newLevelNames, feedbackCallback);
            }
        }

        public virtual void UpdateSecurityPropertyLevels( string repositoryName, BusinessObjectCategory category, string areaID, List<string> newLevelNames, Action<int, string> feedbackCallback = null)
        {

            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                int iareaID = SystemManager.ValidateID(areaID);
                // Property names are validated and mapped to their database definitions before any
                // hierarchy rules are checked.
                List<DbPropertyDefinition> levelDefs = SystemManager.ValidatePropertyNames(category, newLevelNames);
                
                // The number of levels may not exceed DbSecurityDao.SUPPORTED_HIERARCHY_DEPTH.
                if (newLevelNames.Count > DbSecurityDao.SUPPORTED_HIERARCHY_DEPTH)
                    throw new Exception("To many levels defined.");

                // The duplicate check ignores case: ["Site", "site"] has two names but only one
                // distinct lower-cased name, so it is rejected.
                if (newLevelNames.Count != newLevelNames.Select(p => p.ToLower()).Distinct().ToList().Count)
                    throw new Exception("Duplicate level property defined.");

                // Every level property must pass DbUtil.SupportedForPropertyHierarchy; the first
                // one that fails stops the update before anything is written.
                foreach (DbPropertyDefinition levelDef in levelDefs)
                    if (!DbUtil.SupportedForPropertyHierarchy(levelDef))
                        throw new ArgumentException(string.Format("Property '{0}' cannot be used in the security hierarchy.", levelDef.Name));
                
                // Progress is reported only when a callback is supplied; 40 is the progress value
                // passed along with the message.
                if(feedbackCallback!=null)
                    feedbackCallback(40, Resources.MSG_UpdatingSecLevels);

                // All checks above come before this write, so a rejected request changes no levels
                // and writes no audit record.
                SecurityManager.UpdateSecurityPropertyLevels(category, iareaID, levelDefs);
                
                Area secArea = AreaManager.GetSecurityArea(null, iareaID, null);
                // The security area is looked up again only to name the audit record; the new
                // level names are logged comma-joined.
                AuditSecurityChange(AuditActionType.UpdateSecurityPropertyLevels, secArea, string.Join(",", newLevelNames.ToArray()) );
            }
        }

        /// <summary>
        /// Lists the properties that may serve as hierarchy levels for a category; only
        /// DocumentVersion and ObjectTag are handled and any other category throws
        /// NotSupportedException.
        /// </summary>
        public virtual List<PropertyDefinition> GetPropertyDefinitionsForHierarchy(string repositoryName, BusinessObjectCategory category)
        {
            List < PropertyDefinition > defs = null;
            if (category == BusinessObjectCategory.DocumentVersion)
                defs = ConfigurationManager.GetDocumentPropertyDefinitions(false);
            else if (category == BusinessObjectCategory.ObjectTag)
                defs = ConfigurationManager.GetObjectTagPropertyDefinitions(false);
            else
                throw new NotSupportedException(category.ToString());

            // Only the names are taken so they can go through the same ValidatePropertyNames path
            // used when levels are saved, which yields database definitions.
            List<string> names = defs.Select(p => (p).Name).ToList();

            // Filters with the same DbUtil.SupportedForPropertyHierarchy rule that
            // UpdateSecurityPropertyLevels enforces, then casts each database definition back to
            // PropertyDefinition.
            return SystemManager.ValidatePropertyNames(category, names)
                .Where(p=>DbUtil.SupportedForPropertyHierarchy(p))
                .ToList()
                .Select(p => (PropertyDefinition)p).ToList();
         }

        public virtual List<HierarchyNodeProfile> GetAllProfiles( string repositoryName, BusinessObjectCategory category, string areaID)
        {
            // Uses int.Parse rather than ValidateID, so a non-numeric areaID surfaces as a
            // FormatException.
            return SecurityManager.GetAllProfiles( category, int.Parse(areaID));
        }

        public virtual HierarchyNodeProfile GetProfileForHierarchyNode( string repositoryName, HierarchyNode node)
        {
            return SecurityManager.GetProfileForHierarchyNode(node);
        }

        public virtual void UpdateProfileForHierarchyNodeForUser( string repositoryName, User user, HierarchyNodeProfile profile, Action<int, string> feedbackCallback = null)
        {
            // Same impersonation pattern as UpdateSecurityPropertyLevelsForUser: the profile
            // update runs as the given user until the using block ends.
            using (ExplorerContext.Current.Impersonate(user))
            {
                UpdateProfileForHierarchyNode(repositoryName, profile, feedbackCallback);
            } 
        }

        public virtual void UpdateProfileForHierarchyNode( string repositoryName, HierarchyNodeProfile profile, Action<int, string> feedbackCallback = null)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                if(feedbackCallback!=null)
                    feedbackCallback(10, Resources.MSG_EvaluatePermission);

                if (feedbackCallback != null)
                    feedbackCallback(10, Resources.MSG_ApplyProfile);
                
                // The profile is stored before auditing, and the node's AreaID is then used to
                // find the security area that names the audit records.
                SecurityManager.UpdateProfileForHierarchyNode(profile);

                Area secArea = AreaManager.GetSecurityArea(null, profile.HierarchyNode.AreaID, null);
                profile.HierarchyNode.Category.ToString();
                // An inherited profile is audited without assignments, which
                // AuditUpdateSecurityProfile records as a single inherited entry; otherwise each
                // assignment is audited.
                if (profile.Inherited)
                {
                    AuditUpdateSecurityProfile(profile.HierarchyNode.LevelValues, null, secArea, profile.HierarchyNode.Category, feedbackCallback );
                }
                else
                {
                    AuditUpdateSecurityProfile(profile.HierarchyNode.LevelValues, profile.Assignments, secArea, profile.HierarchyNode.Category, feedbackCallback);
                }
            }
        }


        /// <summary>
        /// Writes audit records for a hierarchy node's profile, with the node path built from level
        /// values joined by "/", e.g. ["North", "Plant1"] gives "North/Plant1".
        /// </summary>
        void AuditUpdateSecurityProfile(List<string> levelNames, List<SecRoleAssignment> assignments,
            Area area, BusinessObjectCategory category, Action<int, string> feedbackCallback)
        {
            string levels = string.Join("/", levelNames.ToArray());
            // A null assignment list marks an inherited profile and yields exactly one
            // UpdateSecurityProfile record.
            if (assignments == null) //inherited
                AuditSecurityChange(AuditActionType.UpdateSecurityProfile, area, category.ToString(), levels);
            else
            {
                // One UpdateProfileWithRole record per assignment, each naming the role and user
                // category resolved from their IDs; an empty list writes no record.
                foreach (SecRoleAssignment ass in assignments)
                {
                    string actionArg2 = string.Format(Resources.MSG_RoleEnabledFor, SecurityManager.GetRole(ass.SecRoleID).Name, SecurityManager.GetUserCategory(ass.SecCategoryID).Name);
                    AuditSecurityChange(AuditActionType.UpdateProfileWithRole, area, category.ToString(), levels, actionArg2);
                    // Each audited assignment is also reported through the callback at progress
                    // 95.
                    if (feedbackCallback != null)
                        feedbackCallback(95, actionArg2);
                }
            }
        }

        public virtual PropertyValueCollection GetChildNodesForHierarchyNode( string repositoryName, HierarchyNode node, string levelFilter, int pageIndex, int pageSize)
        {
            // Paging and the level filter are passed through unchanged to SecurityManager.
            return SecurityManager.GetChildNodesForHierarchyNode( node, levelFilter, pageIndex, pageSize);
        }

        

        public virtual void DeleteHierarchyNode( string repositoryName, HierarchyNode node)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                // The node is deleted first and then audited as an UpdateSecurityProfile change
                // with its category and "/"-joined level path.
                SecurityManager.DeleteHierarchyNode(node);

                Area secArea = AreaManager.GetSecurityArea(null, node.AreaID, null);
                AuditSecurityChange(AuditActionType.UpdateSecurityProfile, secArea, node.Category.ToString(), string.Join("/", node.LevelValues.ToArray()));
            }
        }
        #endregion Security Hierarchy

        #region Project Based User Management

        public virtual List<EnterpriseUserAssigment> GetUserAssignment( string repositoryName, string areaID)
        {
            int iAreaID = SystemManager.ValidateID( areaID);
            // Assignments are read as explorer-side records and converted to the enterprise
            // contract types before returning.
            List<ExplorerUserAssigment> list = SecurityManager.GetUserAssignment(iAreaID);

            return ConvertToEnterpriseUserManagement(list);     
        }

        public virtual void UpdateUserAssignmentForArea( string repositoryName, string areaID, List<EnterpriseUserAssigment> assignments, bool resetAllProjectsAssignments)
        {
            int iAreaID = SystemManager.ValidateID( areaID);
            // Conversion happens before the permission scope is entered, and it resolves users and
            // groups to explorer IDs.
            List<ExplorerUserAssigment> newAss = ConvertToExplorerUserManagement(assignments);

            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                Area area = AreaManager.GetSecurityArea(null,iAreaID, null);
                // Only a security area is accepted here; projects go through
                // UpdateUserAssignmentForProject.
                if (area == null)
                    throw new ArgumentException("Area not found. ");

                string areaName = area.Name;
                // The audited name gets a suffix when the reset flag is set, so the log shows the
                // change also covered all projects.
                if (resetAllProjectsAssignments)
                    areaName += " " + Resources.MSG_IncludingAllProjects;
                // The audit record is written before SecurityManager applies the change, so it
                // exists even if the update then throws.
                AuditSecurityChangeUserAssignment(areaName, assignments);

                SecurityManager.UpdateUserAssignment(iAreaID, newAss, resetAllProjectsAssignments);
            }
        }

        public virtual void UpdateUserAssignmentForProject( string repositoryName, string projectID, List<EnterpriseUserAssigment> assignments, bool resetSubProjectAssignments)
        {
            int iprojectID = SystemManager.ValidateID(projectID);
            List<ExplorerUserAssigment> newAss = ConvertToExplorerUserManagement(assignments);

            // This path does not use the global configure-repository scope; it requires list
            // permission and ManageUserManagement on the project item instead.
            RequireListPermissionForItem(BusinessObjectCategory.Area,  iprojectID , true);
            RequirePermissionForItem(ItemPermission.ManageUserManagement, BusinessObjectCategory.Area, iprojectID, true);

            // The ID must resolve to a project; a security area alone is not accepted here.
            Area area = AreaManager.GetProject(null, iprojectID, null);
            if (area == null)
                throw new ArgumentException("Project not found. ");

            string areaName = area.Name;
            if (resetSubProjectAssignments)
                areaName += " " + Resources.MSG_IncludingAllSubProjects;
            AuditSecurityChangeUserAssignment(areaName, assignments);

            // As with areas, auditing precedes the update, and the reset flag is passed on to
            // cover sub-project assignments.
            SecurityManager.UpdateUserAssignment(iprojectID, newAss, resetSubProjectAssignments); 
        }

        public virtual List<SecRoleAssignment> GetAreaProfile(string repositoryName,string areaID)
        {
            int iAreaID = SystemManager.ValidateID(areaID);
            return SecurityManager.GetAreaProfile(iAreaID);            
        }

        public virtual void UpdateSecurityAreaProfile( string repositoryName, string areaID, List<SecRoleAssignment> assignments)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                int iAreaID = SystemManager.ValidateID(areaID);
                // Each assignment is counted against the whole list, so any user category that
                // appears twice, e.g. category 3 in two entries, rejects the request before
                // anything is saved.
                foreach (SecRoleAssignment item in assignments)
                {
                    if (assignments.Where(p => p.SecCategoryID == item.SecCategoryID).Count() > 1)
                        throw new ArgumentException("The profile can have only one role assignment per category.");
                }

                SecurityManager.UpdateSecurityAreaProfile(iAreaID, assignments);

                // The area profile is audited with an empty level list, so levels is an empty
                // string, and a no-op callback so no progress is reported.
                Area area = AreaManager.GetSecurityArea(null, iAreaID, null);
                AuditUpdateSecurityProfile(new List<string>(), assignments, area, BusinessObjectCategory.Area, (c,s) => { }  );
            }
        }

        #endregion Project Based User Management

        #region Archive Level User Management

        public virtual List<EnterpriseGlobalAssigment> GetGlobalAssignments( string repositoryName)
        {
            // Global assignments have no area; they are converted the same way as user assignments
            // but carry permission lists.
            List<ExplorerGlobalAssigment> list = SecurityManager.GetGlobalAssignments();

            return ConvertToEnterpriseUserManagement(list);
        }

        public virtual void UpdateGlobalAssignment( string repositoryName, List<EnterpriseGlobalAssigment> assignments)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                // Converted first so the permission check below works on explorer-side group and
                // user IDs.
                List<ExplorerGlobalAssigment> newAss = ConvertToExplorerUserManagement(assignments);

                //check for security-permission-deprivation
                List<int> currentUserGroupsIDs = new List<int>();
                // Collects the explorer group IDs of the current user's enterprise groups; groups
                // that resolve to an ID of zero or less are skipped.
                foreach (Group item in Context.ESGroups)
                {
                    int gid = SystemManager.ResolveToExplorerUserGroup(item);
                    if (gid > 0)
                        currentUserGroupsIDs.Add(gid);
                }

                // An unresolved current user (ID zero or less) is matched only through groups or
                // Everyone.
                int currentUserID = SystemManager.ResolveToExplorerUser(Context.User);
                // Keeps the new assignments that would still apply to the caller: one of their
                // groups, the Everyone entry, or their own user ID.
                List<ExplorerGlobalAssigment> remainingListForCurrentUser = newAss.Where(p => currentUserGroupsIDs.Contains(p.GroupID) || p.Everyone || (currentUserID > 0 && p.UserID == currentUserID)).ToList();
                // The update is refused unless one of those remaining assignments grants
                // ObjectFullControll, e.g. removing the caller's only full-control group entry
                // throws before anything is saved.
                if (!remainingListForCurrentUser.Exists(p => p.Permissions.Contains(ItemPermission.ObjectFullControll)))
                    throw new Exception("Failed to apply global permissions. You need to grant yourself the permission: " + ItemPermission.ObjectFullControll.ToString());

                SecurityManager.UpdateGlobalAssignment(newAss);

                // One audit record per submitted assignment, built from the enterprise objects,
                // with comma-joined permission names and empty strings for a missing user or
                // group.
                foreach (EnterpriseGlobalAssigment item in assignments)
                {
                    string[] perms = item.Permissions.Select(p => p.ToString()).ToArray();
                    string permissions = string.Join(",", perms);
                    string user = item.User != null ? item.User.Name : string.Empty;
                    string group = item.Group != null ? item.Group.Name : string.Empty;

                    // This record uses the repositoryName argument, not Context.Repository.Name as
                    // AuditSecurityChange does.
                    SystemManager.Audit(new AuditRecord(AuditActionType.UpdateGlobalAssignment, repositoryName, Context.User, permissions, user, group));
                }
            }
        }


        #region Conversions

        /// <summary>
        /// The four list conversions share one shape: a null input yields an empty list and every
        /// element goes through the matching single-item conversion.
        /// </summary>
        private List<EnterpriseUserAssigment> ConvertToEnterpriseUserManagement(List<ExplorerUserAssigment> assignments)
        {
            List<EnterpriseUserAssigment> ulist = new List<EnterpriseUserAssigment>();
            if (assignments != null)
            {
                foreach (ExplorerUserAssigment item in assignments)
                {
                    ulist.Add(ConvertToEnterpriseUserManagement(item));
                }
            }

            return ulist;
        }

        private List<ExplorerUserAssigment> ConvertToExplorerUserManagement(List<EnterpriseUserAssigment> assignments)
        {
            List<ExplorerUserAssigment> ulist = new List<ExplorerUserAssigment>();
            if (assignments != null)
            {
                foreach (EnterpriseUserAssigment item in assignments)
                {
                    ulist.Add(ConvertToExplorerUserManagement(item));
                }
            }

            return ulist;
        }

        private List<EnterpriseGlobalAssigment> ConvertToEnterpriseUserManagement(List<ExplorerGlobalAssigment> assignments)
        {
            List<EnterpriseGlobalAssigment> ulist = new List<EnterpriseGlobalAssigment>();
            if (assignments != null)
            {
                foreach (ExplorerGlobalAssigment item in assignments)
                {
                    ulist.Add(ConvertToEnterpriseUserManagement(item));
                }
            }

            return ulist;
        }

        private List<ExplorerGlobalAssigment> ConvertToExplorerUserManagement(List<EnterpriseGlobalAssigment> assignments)
        {
            List<ExplorerGlobalAssigment> ulist = new List<ExplorerGlobalAssigment>();
            if (assignments != null)
            {
                foreach (EnterpriseGlobalAssigment item in assignments)
                {
                    ulist.Add(ConvertToExplorerUserManagement(item));
                }
            }

            return ulist;
        }


        /// <summary>
        /// Maps an enterprise assignment to explorer IDs, where -1 means no group or no user.
        /// </summary>
        private ExplorerUserAssigment ConvertToExplorerUserManagement(EnterpriseUserAssigment assignment)
        {
            ExplorerUserAssigment mgmt = new ExplorerUserAssigment();
            // The everyone group is fetched on every call so it can be compared by BCID with the
            // assignment's group.
            Group everyone = SystemManager.GetEnterpriseUserGroupEveryOne();
            mgmt.AreaID = assignment.AreaID;
            mgmt.ID = assignment.ID;
            mgmt.SecCategoryID = assignment.SecCategoryID;
            mgmt.Everyone = false;
            mgmt.GroupID = -1;

            if (assignment.Group != null)
            {
                // A group whose BCID equals the everyone group's becomes the Everyone flag with
                // GroupID -1 rather than a resolved group ID.
                if (everyone.BCID == assignment.Group.BCID)
                {
                    mgmt.Everyone = true;
                    mgmt.GroupID = -1;
                }
                else
                {
                    mgmt.Everyone = false;
                    mgmt.GroupID = SystemManager.ResolveToExplorerUserGroup(assignment.Group);
                }
            }

            // The user is resolved independently of the group, so one record can carry both a
            // GroupID and a UserID.
            mgmt.UserID = assignment.User != null ? SystemManager.ResolveToExplorerUser(assignment.User) : -1;
            return mgmt;
        }

        /// <summary>
        /// Same mapping as the user-assignment version, with the permission list copied instead of
        /// area and category IDs.
        /// </summary>
        private ExplorerGlobalAssigment ConvertToExplorerUserManagement(EnterpriseGlobalAssigment assignment)
        {
            ExplorerGlobalAssigment mgmt = new ExplorerGlobalAssigment();
            Group everyone = SystemManager.GetEnterpriseUserGroupEveryOne();
            mgmt.ID = assignment.ID;
            mgmt.Permissions.AddRange(assignment.Permissions);
            mgmt.Everyone = false;
            mgmt.GroupID = -1;

            if (assignment.Group != null)
            {
                if (everyone.BCID == assignment.Group.BCID)
                {
                    mgmt.Everyone = true;
                    mgmt.GroupID = -1;
                }
                else
                {
                    mgmt.Everyone = false;
                    mgmt.GroupID = SystemManager.ResolveToExplorerUserGroup(assignment.Group);
                }
            }

            mgmt.UserID = assignment.User != null ? SystemManager.ResolveToExplorerUser(assignment.User) : -1;

            return mgmt;
        }

        /// <summary>
        /// Reverse mapping: the Everyone flag becomes the enterprise everyone group and any stored
        /// user or group IDs are ignored.
        /// </summary>
        private EnterpriseGlobalAssigment ConvertToEnterpriseUserManagement(ExplorerGlobalAssigment assignment)
        {
            EnterpriseGlobalAssigment ass = new EnterpriseGlobalAssigment();
            ass.ID = assignment.ID;
            ass.Permissions.AddRange(assignment.Permissions);
            ass.Group = null;
            ass.User = null;

            if (assignment.Everyone)
            {
                Group everyone = SystemManager.GetEnterpriseUserGroupEveryOne();
                ass.Group = everyone;
            }
            else
            {
                // Only positive IDs are resolved; -1 or 0 leaves Group or User null, e.g. GroupID
                // -1 with UserID 12 gives only a user.
                ass.Group = assignment.GroupID > 0 ? SystemManager.ResolveToEnterpriseUserGroup(assignment.GroupID): null;
                ass.User = assignment.UserID > 0 ? SystemManager.ResolveToEnterpriseUser(assignment.UserID) : null;
            }
            return ass;
        }

        /// <summary>
        /// Same reverse mapping for per-area user assignments, also copying AreaID and
        /// SecCategoryID.
        /// </summary>
        private EnterpriseUserAssigment ConvertToEnterpriseUserManagement(ExplorerUserAssigment assignment)
        {
            EnterpriseUserAssigment ass = new EnterpriseUserAssigment();
            ass.AreaID = assignment.AreaID;
            ass.ID = assignment.ID;
            ass.SecCategoryID = assignment.SecCategoryID;
            ass.Group = null;
            ass.User = null;

            // Everyone takes precedence, so the user and group IDs of an Everyone record are not
            // looked up.
            if (assignment.Everyone)
            {
                Group everyone = SystemManager.GetEnterpriseUserGroupEveryOne();
                ass.Group = everyone;
            }
            else
            {
                ass.Group = assignment.GroupID > 0 ? SystemManager.ResolveToEnterpriseUserGroup(assignment.GroupID) : null;
                ass.User = assignment.UserID > 0 ? SystemManager.ResolveToEnterpriseUser(assignment.UserID) : null;
            }
            return ass;
        }

        #endregion Conversions


        #endregion Archive Level User Management
    }
}
