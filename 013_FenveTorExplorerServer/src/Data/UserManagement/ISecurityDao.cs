/*
 * Declares the data-access contract for the Explorer security model. It covers user categories,
 * roles, security property levels, hierarchy nodes and profiles, role assignments, user and global
 * assignments, and permission lookups. Most hierarchy methods take a BusinessObjectCategory and a
 * security area ID. They address a node either by its ID or by an ordered list of string level
 * values. Several members come in pairs: a name lookup returns an int ID, and an ID lookup returns
 * the full record, as with GetUserCategory and GetRole.
 */
namespace FenveTor.ExplorerServer.Data.UserManagement
{
	using System.Collections.Generic;
	using FenveTor.ExplorerServer.Data.Transactions;
	using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
	using FenveTor.Explorer.Common.BusinessObjects.Security;
	using FenveTor.ExplorerServer.Services.Security;
	using FenveTor.ExplorerServer.Data.DataTransferObjects;

	public interface ISecurityDao
	{
		/// <summary>
		/// Overloaded with GetUserCategory(int). This form maps a name to an int, and the other
		/// maps an ID to a SecUserCategory record.
		/// </summary>
		int GetUserCategory(string name);

		void InsertUserCategory(string name, string description);

		List<SecUserCategory> GetAllUserCategories();

		List<int> GetUserCategoryIDsUsedInArea(int areaID);

		SecUserCategory GetUserCategory(int id);

		void DeleteUserCategory(int id);

		void UpdateUserCategory(int id, string name, string description);

		int GetRole(string name);

		/// <summary>
		/// Roles carry their permissions as a list of ItemPermission, which is passed whole here
		/// and again to UpdateRole.
		/// </summary>
		void InsertRole(string name, string description, List<ItemPermission> permissions);

		List<SecRole> GetRoles();

		SecRole GetRole(int id);

		void DeleteRole(int id);

		void UpdateRole(int id, string name, string description, List<ItemPermission> permissions);

		/// <summary>
		/// Security property levels are keyed by category and area. Insertion ties a property ID to
		/// a level number, and deletion removes by level alone.
		/// </summary>
		List<int> GetSecurityPropertyLevels(BusinessObjectCategory boc, int areaID);

		void InsertSecurityPropertyLevel(BusinessObjectCategory boc, int areaID, int propertyID, int level);

		void DeleteSecurityPropertyLevel(BusinessObjectCategory boc, int areaID, int level);

		List<SecRoleAssignment> GetRoleAssignmentsForProfile(int profileID);

		void UpdateRoleAssignmentsForProfile(int profileID, List<SecRoleAssignment> assignments);

		void UpdateProfilesFromProfileMapping(BusinessObjectCategory category, int areaID, DbPropertyDefinitionCollection allPropDefs, List<string> values, int oldProfileID, int newProfileID);

		int GetSecurityAreaIDForItem(BusinessObjectCategory category, int itemID);

		int CreateProfileForSecurityArea(int areaID);

		void SetProfileForProjectArea(int areaID);

		void DeleteHierarchyNodes(BusinessObjectCategory boc, int depth, DbPropertyDefinitionCollection allProperties);

		void DeleteSecHierarchyNode(BusinessObjectCategory boc, int secHierarchyID, DbPropertyDefinitionCollection allProperties);

		void UpdateSecProfileIDForItem(BusinessObjectCategory boc, int itemID, int profileID);

		List<SecHierarchyNode> GetAllHierarchyNodes(BusinessObjectCategory boc, int areaID);

		/// <summary>
		/// Creation and the ByValues and ForItem lookups identify a node by category, area and a
		/// list of string values rather than by node ID.
		/// </summary>
		SecHierarchyNode CreateSecHierarchyNode(BusinessObjectCategory boc, int areaID, List<string> levelValues);

		SecHierarchyNode GetSecHierarchyNode(BusinessObjectCategory boc, int secHierarchyID);

		SecHierarchyNode GetSecHierarchyNodeByValues(BusinessObjectCategory boc, int areaID, List<string> levelValues);

		SecHierarchyNode GetSecHierarchyNodeForItem(BusinessObjectCategory boc, int areaID, List<string> itemValues);

		void UpdateSecProfile(int profileID, List<SecRoleAssignment> assignments);

		List<SecNodeValue> GetSecHierarchyChildValues(BusinessObjectCategory boc, int areaID, List<string> levelValues, string levelFilter);

		SecHierarchyNode GetProfileIdOfNearestParent(BusinessObjectCategory boc, int areaID, List<string> levels);

		/// <summary>
		/// This overload also reports the item's area ID through the out parameter. The next
		/// overload takes the same inputs without it.
		/// </summary>
		int GetItemProfileID(BusinessObjectCategory boc, int itemID, out int areaID);

		int GetItemProfileID(BusinessObjectCategory boc, int itemID);

		List<ExplorerUserAssigment> GetUserAssignment(int areaID);

		void UpdateUserAssignment(int areaID, List<ExplorerUserAssigment> assigments, bool resetAssignmentsOnSubAreas);

		List<ExplorerGlobalAssigment> GetGlobalAssignments();

		void UpdateGlobalAssignment(List<ExplorerGlobalAssigment> assignments);

		/// <summary>
		/// Permissions are computed for a user ID together with a list of group IDs, either
		/// globally here or, in GetItemPermissions, for one item of a category.
		/// </summary>
		List<ItemPermission> GetGlobalPermissions(List<int> groupIDs, int userID);

		List<ItemPermission> GetItemPermissions(BusinessObjectCategory boc, int itemID, List<int> groupIDs, int userID);

		void SetMissingSecurityProfileIds(BusinessObjectCategory category, int secAreaId, DbPropertyDefinitionCollection allProperties);
	}
}
