/*
 * Declares the business-layer security operations. It covers permission lookup and checks for a
 * user and the user's groups, plus create, read, update and delete calls for user categories,
 * roles, security property levels, hierarchy node profiles, and user, area and global assignments.
 * It also covers security areas. Item-level calls take a BusinessObjectCategory with an integer
 * item ID, and most area-level calls take an integer area ID.
 */
using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Services.Security;

namespace FenveTor.ExplorerServer.Business.Security
{
	public interface ISecurityManager
	{
        List<ItemPermission> GetGlobalPermissions(List<int> groupIDs, int userID);
        /// <summary>
        /// Returns a yes or no answer for one permission on one item. The caller passes the user's
        /// ID and the group IDs together rather than having them resolved here.
        /// </summary>
        bool CheckItemPermission(BusinessObjectCategory boc, int itemID, List<int> groupIDs, int userID, ItemPermission permission);
        /// <summary>
        /// fromImport defaults to false, so callers outside an import can leave it out.
        /// </summary>
        void UpdateSecProfileIDForItem(BusinessObjectCategory boc, int itemID, bool fromImport = false);
        int CreateUserCategory(string name, string description);
        List<SecUserCategory> GetAllUserCategories();
        List<SecUserCategory> GetUserCategoriesForProject(Area project);
        SecUserCategory GetUserCategory(int id);
        void DeleteUserCategory(int id);
        void UpdateUserCategory(int id, string name, string description);

        /// <summary>
        /// Role creation returns an int, while the get, delete and update calls take an int id.
        /// Creation and update both take the full permission list.
        /// </summary>
        int CreateRole(string name, string description, List<ItemPermission> permissions);
        List<SecRole> GetRoles();
        SecRole GetRole(int id);
        void DeleteRole(int id);
        void UpdateRole(int id, string name, string description, List<ItemPermission> permissions);

        List<PropertyDefinition> GetSecurityPropertyLevels(BusinessObjectCategory category, int areaID);
        void UpdateSecurityPropertyLevels(BusinessObjectCategory category, int areaID,  List<DbPropertyDefinition> newLevels);
        
        List<HierarchyNodeProfile> GetAllProfiles(BusinessObjectCategory category, int areaID);
        HierarchyNodeProfile GetProfileForHierarchyNode(HierarchyNode node);
        void UpdateProfileForHierarchyNode(HierarchyNodeProfile newProfile);
        /// <summary>
        /// Child nodes come back a page at a time through pageIndex and pageSize, with levelFilter
        /// passed as a plain string.
        /// </summary>
        PropertyValueCollection GetChildNodesForHierarchyNode(HierarchyNode node, string levelFilter, int pageIndex, int pageSize);
        void DeleteHierarchyNode(HierarchyNode node);

        List<ExplorerUserAssigment> GetUserAssignment(int areaID);
        /// <summary>
        /// resetAssignmentsOnSubAreas has no default, unlike fromImport above, so every caller must
        /// set it explicitly.
        /// </summary>
        void UpdateUserAssignment(int areaID, List<ExplorerUserAssigment> assigments, bool resetAssignmentsOnSubAreas);

        List<SecRoleAssignment> GetAreaProfile(int areaID);
        void UpdateSecurityAreaProfile(int areaID, List<SecRoleAssignment> assignments);

        List<ExplorerGlobalAssigment> GetGlobalAssignments();
        void UpdateGlobalAssignment(List<ExplorerGlobalAssigment> assignments);

        Area CreateSecurityArea(string name);
        AreaCollection GetAllSecurityAreas(SortDefinition sortdefinition);
        /// <summary>
        /// Takes the area ID as a string, unlike IAreaDao.GetSecurityAreaByID, which takes an int.
        /// </summary>
        Area GetSecurityAreaByID(string id);

        void SetMissingSecurityProfileIds();
    }
}
