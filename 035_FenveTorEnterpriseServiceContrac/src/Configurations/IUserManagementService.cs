/*
 * Declares the WCF operations for enterprise users, groups and sites: registering users from
 * Windows identities or names, paged and filtered lookups, creating, updating and deleting users,
 * groups and sites, nesting groups and assigning members, and handling avatars, permissions,
 * manager links and security tokens. Most operations that change data also take a second user ID,
 * named updateByUserID or currentUserID.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using System.Collections.Generic;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.Configurations
{
	/// <summary>
	/// Besides Name and Namespace, each method name and parameter name becomes a message element
	/// name, so renaming any of them breaks existing clients.
	/// </summary>
	[ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices", Name = "ESUserManagementService")]
	[EnterpriseService("ESUserManagementService")]
	public interface IUserManagementService
	{
		// synchronization and query
		[OperationContract]
		EnterpriseUser EnsureUserRegistrationFromWinID(WinIdentityInfo identity);

		[OperationContract]
		EnterpriseUser EnsureUserRegistrationFromName(string userName);

		/// <summary>
		/// nameFilter defaults to null only for code compiled against this interface; WCF still
		/// sends the parameter, and proxies generated from metadata don't keep the default.
		/// </summary>
		[OperationContract]
		EnterpriseUserCollection GetUsers(int pageStart, int pageSize, string nameFilter = null);

		/// <summary>
		/// Operation names must stay distinct, as they are now, because WCF rejects two operations
		/// with one name; an overload would need its own OperationContract Name.
		/// </summary>
		[OperationContract]
		EnterpriseUserCollection GetUsersFilteredAndSorted(int pageStart, int pageSize, string sorting, bool isAsc, string nameAndUnitFilter);

		/// <summary>
		/// Each element of the result is itself a list, so the reply carries nested lists of
		/// Windows identities.
		/// </summary>
		[OperationContract]
		List<List<WinIdentityInfo>> GetAssociatedAccounts(List<int> bcUserIDs);

		[OperationContract]
		EnterpriseUserGroupCollection GetGroups(int pageStart, int pageSize, string nameFilter = null);

		[OperationContract]
		EnterpriseUserGroupCollection GetGroupsFilteredAndSorted(int pageStart, int pageSize, string sorting, bool isAsc, string nameFilter);

		[OperationContract]
		EnterpriseUserGroup GetGroupByName(string name);

		[OperationContract]
		EnterpriseUserGroup GetGroupByID(int bcid);

		[OperationContract]
		EnterpriseUser CreateUser(EnterpriseUser user, int currentUserID, List<WinIdentityInfo> associatedAccounts);

		[OperationContract]
		EnterpriseUserGroup CreateGroup(EnterpriseUserGroup group, int updateByUserID);

		[OperationContract]
		void UpdateUser(EnterpriseUser user, int currentUserID, List<WinIdentityInfo> associatedAccounts);

		[OperationContract]
		void UpdateGroup(EnterpriseUserGroup group, int updateByUserID);

		[OperationContract]
		void DeleteUser(int userID, int updateByUserID);

		/// <summary>
		/// Unlike DeleteUser, this reports the outcome as a bool.
		/// </summary>
		[OperationContract]
		bool TryDeleteUser(int userID, int updateByUserID);

		[OperationContract]
		void DeleteGroup(int groupID, int updateByUserID);

		[OperationContract]
		void AssignUsersIntoGroup(int groupID, List<int> userIDColl, int updateByUserID, bool IsLocalAdmin);

		[OperationContract]
		void RemoveUsersFromGroup(int groupID, List<int> userIDColl, int updateByUserID);

		[OperationContract]
		void RemoveGroupsForUser(int bcUserID, List<int> groupIDColl, int updateByUserID);

		[OperationContract]
		void AssignGroupsForUser(int userID, List<int> groupIDColl, int updateByUserID, bool IsLocalAdmin);

		[OperationContract]
		void AssignSubGroupsToGroup(int mainGroupID, List<int> subGroupIDColl, int updateByUserID);

		[OperationContract]
		void RemoveSubGroupsFromGroup(int mainGroupID, List<int> subGroupIDColl, int updateByUserID);

		[OperationContract]
		List<EnterpriseUserGroup> GetSubGroupsForGroup(int groupID);

		[OperationContract]
		EnterpriseUserCollection GetUsersFromGroup(int groupID, int pageStart, int pageSize, string nameFilter = null);

		[OperationContract]
		List<EnterpriseUserGroup> GetGroupsForUser(int userID, bool recursive);

		[OperationContract]
		EnterpriseUser GetUserByName(string name);

		[OperationContract]
		EnterpriseUser GetUserByID(int bcid);

		[OperationContract]
		List<EnterpriseUser> GetUsersByID(List<int> bcid);

		[OperationContract]
		EnterpriseUser GetRegisteredUserForWID(WinIdentityInfo wid);

		[OperationContract]
		void UpdateAssociatedAccounts(int userID, List<WinIdentityInfo> accounts, int updateByUserID);

		/// <summary>
		/// Avatar images travel as raw byte arrays inside the message, so their size counts against
		/// the binding's message size limits.
		/// </summary>
		[OperationContract]
		byte[] GetAvatar(EnterpriseUser user);

		[OperationContract]
		bool SetAvatar(byte[] avaterBytes, EnterpriseUser user);

		[OperationContract]
		bool RemoveAvatar(EnterpriseUser user);

		[OperationContract]
		EnterpriseUser GetUserByAccountName(string accountName, string defaultDomainName);

		[OperationContract]
		List<EnterprisePermission> GetEnterprisePermissionsForUser(int userID);

		[OperationContract]
		List<EnterprisePermission> GetEnterprisePermissionsForCurrentUser(int userID);

		[OperationContract]
		List<EnterprisePermission> GetEnterprisePermissionsForUserGroup(int groupID);

		[OperationContract]
		void UpdateEnterprisePermissionsForUserGroup(int groupID, List<EnterprisePermission> permissions, int updateByUserID);

		/// <summary>
		/// The @ prefix is not part of the name: the parameter, and so its message element, is
		/// called not.
		/// </summary>
		[OperationContract]
		EnterpriseUserCollection GetSubordinates(int userID, bool @not);

		[OperationContract]
		EnterpriseUserInfoCollection GetUsersInfo(IList<string> userNames, EnterpriseUserState state);

		[OperationContract]
		EnterpriseUserInfoCollection GetGroupUsersInfo(int groupID, EnterpriseUserState state);

		/// <summary>
		/// managerID is nullable, so null is a value the message can carry for this call.
		/// </summary>
		[OperationContract]
		void SaveUserManager(int bcUserID, int? managerID, int updateByUserID);

		/// <summary>
		/// The token lifetime is passed with each call, in minutes, and is not held by the
		/// contract.
		/// </summary>
		[OperationContract]
		bool ValidateSecurityToken(int userBCID, string securityToken, int tokenLifetimeMinutes);

		[OperationContract]
		bool StoreSecurityToken(int userID, string securityToken);

		[OperationContract]
		bool ClearSecurityToken(int userID, int groupID);

		[OperationContract]
		bool ClearSecurityAllTokens();

		[OperationContract]
		void EnableFormsAuthentication(int userID, int groupID, bool enable);

		[OperationContract]
		EnterpriseUserGroupCollection GetFilteredGroups(int pageStart, int pageSize, string customFilter = null);

		[OperationContract]
		List<EnterpriseUserGroup> GetFilteredSubGroupsForGroup(int groupID, string customFilter);

		[OperationContract]
		List<EnterpriseUserGroup> GetFilteredGroupsForUser(int userID, bool recursive, string customFilter);

		[OperationContract]
		EnterpriseUserCollection UsersOrGroupsToUsers(List<string> usersOrGroups, bool indirect, List<string> fromUsers);

		[OperationContract]
		EnterpriseSite GetSiteByID(int bcid);

		[OperationContract]
		EnterpriseSite GetSiteByName(string name);

		[OperationContract]
		EnterpriseSite CreateSite(EnterpriseSite site, int updateByUserID);

		[OperationContract]
		void UpdateSite(EnterpriseSite site, int updateByUserID);

		[OperationContract]
		void DeleteSite(int siteID, int updateByUserID);

		/// <summary>
		/// Sorting, order and filter have defaults for compiled callers (null, ascending, null),
		/// while pageStart and pageSize must always be given.
		/// </summary>
		[OperationContract]
		EnterpriseSiteCollection GetSites(int pageStart, int pageSize, string sorting = null, bool isAsc = true, string nameFilter = null);

		[OperationContract]
		EnterpriseSiteCollection GetSitesForAdmin(int userID, int pageStart, int pageSize, string sorting = null, bool isAsc = true, string nameFilter = null);

		[OperationContract]
		EnterpriseUserGroupCollection GetSiteGroups(int siteID, int pageStart, int pageSize, string sorting = null, bool isAsc = true, string nameFilter = null);

		[OperationContract]
		void AddGroupsToSite(int siteID, List<int> groupIDColl, int updateByUserID, bool IsLocalAdmin);

		[OperationContract]
		void RemoveGroupsFromSite(int siteID, List<int> groupIDColl, int updateByUserID);
	}
}
