/*
 * Serves Explorer's security administration screens as JSON methods. Each public method takes a
 * repository name plus area, role or hierarchy arguments, resolves ISecurityService or opens a
 * DaldeVik application client, and reshapes the results into client-side objects. Area names are
 * turned into IDs through RootAreaIDFromName. Client sentinel strings for null and empty level
 * values are translated into a real null or empty string before a HierarchyNode is built. Most
 * write methods also call ResetCacheItemsWhenSecurityChanges. Hierarchy level and profile saves go
 * out as task requests stamped with the current user, and they return a TaskToken.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;

using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Security;

using FenveTor.ExplorerServer;
using static FenveTor.ExplorerServer.DaldeVik;
using FenveTor.ExplorerServer.Services;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.ExplorerServer.Services.Security;

using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.LocalDtos.Security;


namespace FenveTor.Hyperion.Business.WebApi
{
    /// <summary>
    /// JSON-callable security endpoints. The class keeps no instance state; every call resolves its
    /// services afresh from DaldeVik.Application.
    /// </summary>
    public class ExplorerSecurityApi : ExplorerClientJsonServiceBase
    {
        #region Global Properties and Methods
        /// <summary>
        /// Resolved on each access rather than stored, so callers always get whatever the
        /// application container currently supplies.
        /// </summary>
        internal static ISecurityService ExplorerSecurityService
        {
            get
            {
                return DaldeVik.Application.Resolve<ISecurityService>();
            }
        }

        internal static IExplorerConfigurationService ExplorerConfigurationService
        {
            get
            {
                return DaldeVik.Application.Resolve<IExplorerConfigurationService>();
            }
        }

        /// <summary>
        /// Looks up the security area whose name matches areaName, ignoring case, and returns its
        /// ID as a string. Callers run int.Parse on that ID before putting it into a HierarchyNode
        /// or a task input.
        /// </summary>
        private static string RootAreaIDFromName(
            string repositoryName,
            string areaName
        )
        {
            // Only areas returned by GetAllSecurityAreas can match. FirstOrDefault takes the first
            // area whose name matches when two differ only in case.
            ItemBase val = ExplorerConfigurationService.GetAllSecurityAreas(repositoryName)
                .Items.FirstOrDefault<Area>(
                    a => a.Name.Equals(areaName, global::System.StringComparison.OrdinalIgnoreCase)
                );

            // An unknown or unconfigured area name stops the request here with an
            // ArgumentException, before any hierarchy node or task is built.
            if (val == null)
            {
                throw new global::System.ArgumentException(
                    string.Format(
                        "Security configuration is not supported on area '{0}'",
                        areaName
                    )
                );
            }

            return val.ID;
        }

        /// <summary>
        /// Cache items for Explorer must be cleared each time any change occurs to anything related to the
        /// Security layer within Explorer.  This method is provided to perform that on-demand when we make a
        /// change to any security constructs in Explorer.
        /// </summary>
        void ResetCacheItemsWhenSecurityChanges()
        {
            // Both caches are cleared so that permission checks and layouts read after a security
            // change are rebuilt from the new data.
            DaldeVik.Application.ClearCache();
            LayoutFacade.ResetCacheItems();
        }
        #endregion  //  End of (global) region

        #region Properties Security Methods

        [JsonMethod(
            "LOAD_SECURITY_HIERARCHY_PROPERTIES",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public object GetPropertyDefinitionsForHierarchy(
            string repositoryName,
            string viewID,
            string query,
            int start,
            int limit
        )
        {
            // The view ID picks the business object category (for example Document or Object)
            // whose hierarchy properties are listed.
            BusinessObjectCategory bc = LayoutFacade.GetViewMode(viewID);

            // The conversion is deferred: the filter, sort and paging below are all applied to
            // this admin-version sequence.
            var data = ExplorerSecurityService
                .GetPropertyDefinitionsForHierarchy(repositoryName, bc)
                .Select(p => ExplorerAdmin.ConvertToAdminVersion(p));

            // A blank or whitespace-only query leaves the list unfiltered. Otherwise a property is
            // kept if the query appears anywhere in its Name or DisplayName, ignoring case.
            if (!string.IsNullOrWhiteSpace(query))
            {
                data = data.Where(p =>
                    p.Name.Contains(query, global::System.StringComparison.OrdinalIgnoreCase)
                    || p.DisplayName.Contains(query, global::System.StringComparison.OrdinalIgnoreCase)
                );
            }

            // Rows are ordered by property set first, so properties of one set stay together on a
            // page, and then by display name within the set.
            data = data
                .OrderBy(p => p.PropertySetDisplayName)
                .ThenBy(p => p.DisplayName);

            // The total is counted after filtering but before paging, so the client can size its
            // pager. For example, 45 matches with start 20 and limit 10 return rows 21 to 30 with
            // totalRows 45.
            int totalRows = data.Count();
            int skip = start;
            data = data.Skip(skip).Take(limit);

            // Returns an anonymous object that serializes as { data, totalRows }, which is the
            // shape a paging grid expects.
            return new { data = data.ToList(), totalRows };
        }

        [JsonMethod(
            "LOAD_EXPLORER_GLOBAL_PERMISSIONS",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public List<PermissionDescriptor> GetGlobalPermissions(string repositoryName)
        {
            // Builds one PermissionDescriptor per global assignment. An empty assignment set
            // yields an empty list.
            List<PermissionDescriptor> list = new List<PermissionDescriptor>();

            foreach (EnterpriseGlobalAssigment assignment in ExplorerSecurityService.GetGlobalAssignments(repositoryName))
            {
                PermissionDescriptor descriptor = new PermissionDescriptor();

                descriptor.Group = assignment.Group;
                descriptor.User = assignment.User;
                // A new list is created and filled, so the descriptor does not hold the
                // assignment's own Permissions list.
                descriptor.Permissions = new List<ItemPermission>();
                descriptor.Permissions.AddRange(assignment.Permissions);

                list.Add(descriptor);
            }

            return list;
        }

        [JsonMethod(
            "SAVE_EXPLORER_GLOBAL_PERMISSIONS",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public object SetGlobalPermissions(string repositoryName, List<PermissionDescriptor> permissions)
        {
            // Maps each client descriptor back into an EnterpriseGlobalAssigment with the same
            // group, user and permissions. The whole set is then sent in one update call.
            List<EnterpriseGlobalAssigment> newAssign = new List<EnterpriseGlobalAssigment>();
            foreach (PermissionDescriptor assignment in permissions)
            {
                EnterpriseGlobalAssigment item = new EnterpriseGlobalAssigment();

                item.Group = assignment.Group;
                item.User = assignment.User;
                item.Permissions.AddRange(assignment.Permissions);

                newAssign.Add(item);
            }

            ExplorerSecurityService.UpdateGlobalAssignment(repositoryName, newAssign);
            // The cache is reset only after the update call returns. If the update throws, the
            // reset and the success result are both skipped.
            this.ResetCacheItemsWhenSecurityChanges();

            return new { success = true, message = string.Empty };
        }
        #endregion  //  End of Properties Security Methods region
        #region Area Default Profile Security

        [JsonMethod(
            "LOAD_AREA_SECURITY_DEFAULT_PROFILE",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public AreaProfileEditorData GetAreaProfile(string repositoryName, string areaID)
        {
            // Assembles the area profile editor: the list of user roles, the list of permission
            // levels, and one profile row per user role.
            AreaProfileEditorData data = new AreaProfileEditorData();

            ISecurityService service = DaldeVik.Application.Resolve<ISecurityService>();

            // The profile holds at most one relevant role assignment per user category. The loop
            // below takes the first one whose SecCategoryID matches.
            List<SecRoleAssignment> profile = service.GetAreaProfile(repositoryName, areaID);

            data.UserRoles.AddRange(service.GetAllUserCategories(repositoryName));
            data.PermissionLevels.AddRange(service.GetRoles(repositoryName));

            // These are the user assignments already made in this area. They are only used to
            // count how many users each user role has.
            List<ExplorerSecurityAssigment> grid = GetUserAssignments(repositoryName, areaID);

            // Worked example: categories A (ID 1) and B (ID 2), a profile entry {category 1, role
            // 5}, and three grid rows with UserRoleID 1. Row A gets level 5, the name of role 5
            // and count 3. Row B gets level 0, an empty name and count 0.
            foreach (SecUserCategory userRole in data.UserRoles)
            {
                SecRoleAssignment profileObj = profile
                    .FirstOrDefault(p => p.SecCategoryID.Equals(userRole.ID));

                // A permission level ID of 0 marks a user role that has no default profile in this
                // area.
                int roleID = profileObj == null ? 0 : profileObj.SecRoleID;
                string roleName = string.Empty;
                int count = 0;

                count = grid.Count(p => p.UserRoleID == userRole.ID);

                if (profileObj != null)
                {
                    // The role named in the profile must be one of the roles GetRoles returned.
                    // FirstOrDefault would return null for an unknown ID, and reading Name on it
                    // would throw.
                    roleName = data.PermissionLevels
                        .FirstOrDefault(p => p.ID.Equals(profileObj.SecRoleID))
                        .Name;
                }

                data.Profiles.Add(
                    new AreaProfile()
                    {
                        UserRoleID = userRole.ID,
                        PermissionLevelID = roleID,
                        PermissionLevel = roleName,
                        UserRole = userRole.Name,
                        AssignmentCount = count
                    }
                );
            }

            return data;
        }

        [JsonMethod(
            "SAVE_AREA_SECURITY_DEFAULT_PROFILE",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public AreaProfileEditorData SaveAreaProfile(
            string repositoryName,
            string areaID,
            List<ExplorerAssignments> assignments
        )
        {
            var service = DaldeVik.Application.Resolve<ISecurityService>();
            // Turns the client rows into role assignments before the area profile is updated in
            // one call.
            var list = ExplorerAssignments.Convert(assignments);
            service.UpdateSecurityAreaProfile(repositoryName, areaID, list);
            //  Must clear cache whenever a change like this takes place.
            this.ResetCacheItemsWhenSecurityChanges();

            // The profile is reloaded after the cache reset, so the editor shows what was actually
            // stored, including fresh assignment counts.
            return GetAreaProfile(repositoryName, areaID);
        }
        #endregion  //  End of Area Security region
        #region Project Security Methods

        [JsonMethod("LOAD_USER_ASSIGNMENTS")]
        public List<ExplorerSecurityAssigment> GetUserAssignments(
            string repositoryName,
            string areaID
        )
        {
            ISecurityService service = DaldeVik.Application.Resolve<ISecurityService>();
            List<EnterpriseUserAssigment> data = service.GetUserAssignment(repositoryName, areaID);

            // Converts the service's enterprise assignments into the client shape. GetAreaProfile
            // also calls this method to count users per role.
            return ExplorerSecurityAssigment.Convert(data);
        }

        [JsonMethod("SAVE_PROJECT_ASSIGNMENTS")]
        public object UpdateProjectAssignments(
            string repositoryName,
            string areaID,
            List<ExplorerSecurityAssigment> assignments,
            bool recursive
        )
        {
            ISecurityService service = DaldeVik.Application.Resolve<ISecurityService>();

            List<EnterpriseUserAssigment> list = ExplorerSecurityAssigment.Convert(assignments);

            // When recursive is true, the flag is passed to the service together with the
            // assignments. What it applies to beyond the given project is decided inside
            // UpdateUserAssignmentForProject.
            service.UpdateUserAssignmentForProject(repositoryName, areaID, list, recursive);

            this.ResetCacheItemsWhenSecurityChanges();
            return new { success = true };
        }

        #endregion

        #region Area Security Methods
        [JsonMethod(
            "SAVE_AREA_ASSIGNMENTS",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public object UpdateAreaAssignments(
            string repositoryName,
            string areaID,
            List<ExplorerSecurityAssigment> assignments,
            bool recursive
        )
        {
            ISecurityService service = DaldeVik.Application.Resolve<ISecurityService>();

            List<EnterpriseUserAssigment> list = ExplorerSecurityAssigment.Convert(assignments);

            // Same flow as UpdateProjectAssignments, except that the assignments are stored
            // against an area rather than a project.
            service.UpdateUserAssignmentForArea(repositoryName, areaID, list, recursive);

            this.ResetCacheItemsWhenSecurityChanges();
            return new { success = true };
        }
        #endregion

        #region Explorer Metadata Security
        [JsonMethod(
            "LOAD_EXPLORER_PERMISSION_HIERARCHY",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public object GetPermissionHierarchy(string repositoryName, string areaName)
        {
            // Resolves the area by name first, so an unknown area fails before either property
            // list is loaded.
            string areaID = RootAreaIDFromName(repositoryName, areaName);

            // The property levels are read separately for documents and for objects in the same
            // area. Both lists are returned together.
            List<PropertyDefinition> documentProperties = ExplorerSecurityService
                .GetSecurityPropertyLevels(repositoryName, BusinessObjectCategory.Document, areaID);
            List<PropertyDefinition> objectProperties = ExplorerSecurityService
                .GetSecurityPropertyLevels(repositoryName, BusinessObjectCategory.Object, areaID);

            return new { documentProperties, objectProperties };
        }

        [JsonMethod(
            "SAVE_EXPLORER_PERMISSION_HIERARCHY",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public TaskToken SetPermissionHierarchy(
            string repositoryName,
            string areaName,
            List<string> properties,
            bool isDocument
        )
        {
            // The area must resolve to a numeric ID, because int.Parse below throws a
            // FormatException on any other value.
            string areaID = RootAreaIDFromName(repositoryName, areaName);

            using (ServiceClientWrapper<IDaldeVikApplication> proxy = ProxyFacade.GetDaldeVikApplicationClientContract())
            {
                // The request names the repository, area and category (isDocument true selects
                // Document, false selects Object), and records the current user as the requester.
                var request = new HierarchyUpdateTaskInput()
                {
                    Repository = repositoryName,
                    AreaID = int.Parse(areaID),
                    Category = isDocument
                        ? BusinessObjectCategory.Document
                        : BusinessObjectCategory.Object,
                    RequestedByUserID = SecurityUtils.User.BCID,
                    RequestedByUserName = SecurityUtils.User.Name
                };

                // The property names are passed in the order the client sent them, and that order
                // forms the level values of the request.
                request.LevelValues.AddRange(properties);
                // The cache is cleared before the update request is sent, and the TaskToken from
                // UpdateSecurityPropertyLevels is returned as it is.
                this.ResetCacheItemsWhenSecurityChanges();
                return proxy.Client.UpdateSecurityPropertyLevels(request);
            }
        }

        [JsonMethod(
            "LOAD_SECURITY_SUBNODES",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public ExplorerSecurityValueNodeCollection GetSecurityHierarchySubNodes(
            string repositoryName,
            string areaName,
            BusinessObjectCategory category,
            string NullValue,
            string EmptyValue,
            List<string> ValueCol,
            string filter,
            int start,
            int limit)
        {
            // ValueCol is the path of level values from the root down to the node whose children
            // are wanted. It is rebuilt into a HierarchyNode for that area and category.
            string areaID = RootAreaIDFromName(repositoryName, areaName);

            ISecurityService service = DaldeVik.Application.Resolve<ISecurityService>();
            HierarchyNode node = new HierarchyNode();
            node.AreaID = int.Parse(areaID);
            node.Category = category;

            foreach (string value in ValueCol)
            {
                // The match is an ordinal, case-sensitive == test. FormatClientSideValues, by
                // contrast, ignores case when it does the same mapping.
                if (value == NullValue)
                {
                    node.LevelValues.Add(null);
                }
                else if (value == EmptyValue)
                {
                    node.LevelValues.Add(string.Empty);
                }
                else
                {
                    node.LevelValues.Add(value);
                }
            }

            // Filtering and paging by filter, start and limit are left to the service.
            PropertyValueCollection list = service
                .GetChildNodesForHierarchyNode(repositoryName, node, filter, start, limit);

            // ActualRowCount is copied from the service's result, not counted from the items that
            // come back.
            ExplorerSecurityValueNodeCollection ret = new ExplorerSecurityValueNodeCollection()
            {
                ActualRowCount = list.ActualRowCount
            };

            foreach (object item in list.Items)
            {
                // Only SecNodeValue items are turned into client nodes, and any other item type in
                // the list is left out.
                if (item is SecNodeValue)
                {
                    ExplorerSecurityValueNode extnode = new ExplorerSecurityValueNode()
                    {
                        Value = (item as SecNodeValue).Value,
                        HasProfile = (item as SecNodeValue).HasProfile,
                        HasChildNodes = (item as SecNodeValue).HasChildNodes
                    };

                    // Real null and blank values go back to the client as its own sentinels. A
                    // whitespace-only value is also sent as EmptyValue, so it reads as empty on
                    // the client.
                    if (extnode.Value == null)
                    {
                        extnode.Value = NullValue;
                    }
                    else if (string.IsNullOrWhiteSpace(extnode.Value))
                    {
                        extnode.Value = EmptyValue;
                    }

                    ret.Items.Add(extnode);
                }
            }
            return ret;
        }

        [JsonMethod(
            "LOAD_SECURITY_NODE",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public ExplorerSecurityAssignmentDialogData GetSecurityHierarchyNode(
            string repositoryName,
            string areaName,
            BusinessObjectCategory category,
            string NullValue,
            string EmptyValue,
            List<string> ValueCol)
        {
            // The path is translated first, so the node lookup below sees a real null or empty
            // string instead of the client's sentinel text.
            List<string> directValues = FormatClientSideValues(NullValue, EmptyValue, ValueCol);

            ExplorerSecurityAssignmentDialogData ret = new ExplorerSecurityAssignmentDialogData();
            string areaID = RootAreaIDFromName(repositoryName, areaName);
            var service = DaldeVik.Application.Resolve<ISecurityService>();

            List<SecRole> roles = service.GetRoles(repositoryName);
            List<SecUserCategory> categories = service.GetAllUserCategories(repositoryName);

            // Roles and categories are added only when the service returns a list, so the dialog
            // gets empty lists rather than null lists.
            if (roles != null)
            {
                ret.PermissionLevels.AddRange(roles);
            }
            if (categories != null)
            {
                ret.UserRoles.AddRange(categories);
            }

            HierarchyNode node = new HierarchyNode();
            node.AreaID = int.Parse(areaID);
            node.Category = category;
            node.LevelValues.AddRange(directValues);

            // A null profile leaves the dialog with no assignments and InheritFromParent at its
            // default.
            HierarchyNodeProfile nodeData = service.GetProfileForHierarchyNode(repositoryName, node);

            if (nodeData != null)
            {
                ret.InheritFromParent = nodeData.Inherited;

                // Each stored pair of category and role ID is matched back to the full SecRole and
                // SecUserCategory objects. A pair is kept only when both still exist in the loaded
                // lists.
                foreach (SecRoleAssignment asgt in nodeData.Assignments)
                {
                    SecRole role = roles.FirstOrDefault(
                        role1 => role1.ID.Equals(asgt.SecRoleID)
                    );

                    SecUserCategory cat = categories.FirstOrDefault(
                        cat1 => cat1.ID.Equals(asgt.SecCategoryID)
                    );

                    if (role != null && cat != null)
                    {
                        ret.Assignments.Add(
                            new ExplorerSecurityAssignment()
                            {
                                PermissionLevel = role,
                                UserRole = cat
                            });
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Turns the client's path values into real values. Worked example: with NullValue "N",
        /// EmptyValue "E" and ValueCol ["n", "E", "x"], the result is [null, "", "x"], because
        /// matching ignores case. A null ValueCol gives an empty list. NullValue and EmptyValue
        /// must be non-null whenever ValueCol has items, since Equals is called on them.
        /// </summary>
        private static List<string> FormatClientSideValues(string NullValue, string EmptyValue, List<string> ValueCol)
        {
            List<string> ret = new List<string>();

            if (ValueCol != null)
            {
                foreach (string value in ValueCol)
                {
                    string tmp = null;

                    // NullValue is tested before EmptyValue, so if both sentinels are the same
                    // text, a match becomes null.
                    if (NullValue.Equals(value, StringComparison.OrdinalIgnoreCase))
                    {
                        tmp = null;
                    }
                    else if (EmptyValue.Equals(value, StringComparison.OrdinalIgnoreCase))
                    {
                        tmp = string.Empty;
                    }
                    else
                    {
                        tmp = value;
                    }

                    ret.Add(tmp);
                }
            }

            return ret;
        }

        [JsonMethod(
            "SAVE_SECURITY_NODE",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public TaskToken SaveSecurityHierarchyNode(
            string repositoryName,
            string areaName,
            BusinessObjectCategory category,
            string NullValue,
            string EmptyValue,
            List<string> ValueCol,
            bool inheritFromParent,
            List<ExplorerAssignments> assignments)
        {
            ExplorerAssignments.Convert(assignments);

            List<string> directValues = FormatClientSideValues(NullValue, EmptyValue, ValueCol);

            string areaID = RootAreaIDFromName(repositoryName, areaName);

            using (ServiceClientWrapper<IDaldeVikApplication> proxy = ProxyFacade.GetDaldeVikApplicationClientContract())
            {
                // The task input stamps the current user's ID and name as the requester and
                // carries the inherit flag, so the node can take its parent's profile instead of
                // its own.
                var request = new AssignSecurityProfileTaskInput()
                {
                    Repository = repositoryName,
                    AreaID = int.Parse(areaID),
                    Category = category,
                    RequestedByUserID = SecurityUtils.User.BCID,
                    RequestedByUserName = SecurityUtils.User.Name,
                    Inherited = inheritFromParent
                };

                // Each role assignment becomes a (category ID, role ID) pair, the form the task
                // input carries.
                List<SecRoleAssignment> assignmentList = ExplorerAssignments.Convert(assignments);

                foreach (SecRoleAssignment asgt in assignmentList)
                {
                    request.CategoryRoleIDs.Add(new TupleNet35<int, int>(asgt.SecCategoryID, asgt.SecRoleID));
                }

                // The level values identify which node in the hierarchy gets the profile. They are
                // appended after the pairs are added.
                request.LevelValues.AddRange(directValues);

                // The proxy is disposed when the using block ends, after AssignSecurityProfiles
                // has returned its TaskToken.
                return proxy.Client.AssignSecurityProfiles(request);
            }
        }

        [JsonMethod(
            "DELETE_SECURITY_NODE",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public object DeleteSecurityHierarchyNode(
            string repositoryName,
            string areaName,
            BusinessObjectCategory category,
            string NullValue,
            string EmptyValue,
            List<string> ValueCol)
        {
            List<string> directValues = FormatClientSideValues(NullValue, EmptyValue, ValueCol);
            string areaID = RootAreaIDFromName(repositoryName, areaName);
            ISecurityService service = DaldeVik.Application.Resolve<ISecurityService>();

            // The node is built the same way as in GetSecurityHierarchyNode, so a delete targets
            // exactly the node that the dialog loaded.
            HierarchyNode node = new HierarchyNode();
            node.AreaID = int.Parse(areaID);
            node.Category = category;
            node.LevelValues.AddRange(directValues);

            service.DeleteHierarchyNode(repositoryName, node);
            this.ResetCacheItemsWhenSecurityChanges();
            return new { success = true };
        }
        #endregion  //  End of Explorer Metadata Security region

        #region Role Security

        [JsonMethod("LOAD_EXPLORER_PERMISSIONS_ENUM")]
        public object GetGlobalPermissions(string repositoryName, BusinessObjectCategory category)
        {
            // Returns two lists, the permissions possible at global level and those possible for
            // roles, so the client can build both pickers from one call.
            List<ItemPermission> permissions = ExplorerFacade.GetPossibleGlobalPermission(repositoryName);
            List<ItemPermission> rolePermissions = ExplorerFacade.GetPossibleRolePermission(repositoryName);

            return new { permissions, rolePermissions };
        }

        [JsonMethod("LOAD_USERROLES")]
        public object GetUserRoles(string repositoryName, string areaID)
        {
            List<SecUserCategory> data = null;
            ISecurityService service = DaldeVik.Application.Resolve<ISecurityService>();
            IExplorerClientService client = DaldeVik.Application.Resolve<IExplorerClientService>();

            // An empty areaID, or an area the client service does not report as a project, gets
            // every user category in the repository. Otherwise only the categories for that
            // project are returned.
            if (string.IsNullOrEmpty(areaID) || !client.IsProject(repositoryName, areaID))
            {
                data = service.GetAllUserCategories(repositoryName);
            }
            else
            {
                string projectId = areaID;
                data = service.GetUserCategoriesForProject(repositoryName, projectId);
            }

            return new { success = true, data };
        }

        [JsonMethod(
            "SAVE_USERROLE",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public object SaveUserRole(string repositoryName, string id, string name, string description)
        {
            var service = DaldeVik.Application.Resolve<ISecurityService>();
            List<SecUserCategory> userCategories = service.GetAllUserCategories(repositoryName);

            // An empty id means a new category is being created. Any other id must parse as an
            // integer and names the category to update.
            if (string.IsNullOrEmpty(id))
            {
                // Names are compared ignoring case, so creating "auditors" fails when "Auditors"
                // already exists. The result carries duplicate = true and nothing is written.
                if (userCategories.Exists(r => r.Name.Equals(name, global::System.StringComparison.OrdinalIgnoreCase)))
                {
                    return new { success = false, duplicate = true };
                }

                service.CreateUserCategory(repositoryName, name, description);
            }
            else
            {
                int updateID = int.Parse(id);

                // The category's own ID is excluded from the duplicate check, so a category can be
                // saved under its current name or with only its letter case changed.
                if (userCategories.Exists(r => r.Name.Equals(name, global::System.StringComparison.OrdinalIgnoreCase) && !r.ID.Equals(updateID)))
                {
                    return new { success = false, duplicate = true };
                }

                service.UpdateUserCategory(repositoryName, int.Parse(id), name, description);
            }


            // The saved category is read back by name, ignoring case, which picks up the ID the
            // service assigned to a new one.
            SecUserCategory savedRole = service.GetAllUserCategories(repositoryName).FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            this.ResetCacheItemsWhenSecurityChanges();
            return new { success = true, savedRole };
        }

        [JsonMethod(
            "DELETE_USERROLE",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public object DeleteUserRole(string repositoryName, string id)
        {
            var service = DaldeVik.Application.Resolve<ISecurityService>();
            // The id must parse as an integer. A FormatException here comes before the delete or
            // the cache reset.
            service.DeleteUserCategory(repositoryName, int.Parse(id));
            this.ResetCacheItemsWhenSecurityChanges();

            return new { success = true };
        }

        #endregion

        #region Role Methods

        [JsonMethod(
            "LOAD_BCEX_ROLES",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public List<SecRole> GetRoles(string repositoryName)
        {
            return DaldeVik.Application.Resolve<ISecurityService>().GetRoles(repositoryName);
        }

        [JsonMethod(
            "SAVE_BCEX_ROLE",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public object SaveRole(
            string repositoryName,
            List<SecRole> roles
        )
        {
            // Collects the ID of each role written, in input order. For example, [{ID 0,
            // "Reader"}, {ID 7, "Editor"}] yields [the new ID of Reader, 7].
            List<int> savedRoles = new List<int>();
            var service = DaldeVik.Application.Resolve<ISecurityService>();

            foreach (SecRole role in roles)
            {
                // The role list is fetched again for every role, so a name created earlier in the
                // same batch counts in the duplicate check.
                List<SecRole> existing = service.GetRoles(repositoryName);

                // An ID of zero or less means the role does not exist yet, and CreateRole supplies
                // its ID.
                if (role.ID <= 0)
                {
                    if (existing.Exists(r => r.Name.Equals(role.Name, global::System.StringComparison.OrdinalIgnoreCase)))
                    {
                        // A duplicate returns at once. Roles already created or updated earlier in
                        // the loop stay saved, and the cache reset below is not reached.
                        return new { success = false, duplicate = true };
                    }

                    int savedRoleId = service.CreateRole(repositoryName, role.Name, role.Description, role.Permissions);
                    savedRoles.Add(savedRoleId);
                }
                else
                {
                    int updateID = role.ID;

                    // The role's own ID is left out of the name check, so a role can keep its name
                    // or change only its letter case.
                    if (existing.Exists(r => r.Name.Equals(role.Name, global::System.StringComparison.OrdinalIgnoreCase) && !r.ID.Equals(updateID)))
                    {
                        return new { success = false, duplicate = true };
                    }

                    service.UpdateRole(repositoryName, role.ID, role.Name, role.Description, role.Permissions);
                    savedRoles.Add(role.ID);
                }
            }

            this.ResetCacheItemsWhenSecurityChanges();
            return new { success = true, savedRoles };
        }

        [JsonMethod(
            "DELETE_BCEX_ROLE",
            FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Manage
        )]
        public object DeleteRole(
            string repositoryName,
            List<int> IDColl
        )
        {
            var service = DaldeVik.Application.Resolve<ISecurityService>();

            foreach (int id in IDColl)
            {
                // IDs of zero or less are skipped, matching SaveRole, which treats such IDs as not
                // yet created.
                if (id > 0)
                {
                    service.DeleteRole(repositoryName, id);
                }
            }

            // The cache is reset once after all deletes, not after each one.
            this.ResetCacheItemsWhenSecurityChanges();
            return new { success = true };
        }
        #endregion
    }
}
