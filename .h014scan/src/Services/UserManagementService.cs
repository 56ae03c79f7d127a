using System;
using System.Collections.Generic;
using System.ServiceModel.Activation;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Hyperion.Services.Inspectors;

namespace FenveTor.Hyperion.Services
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class UserManagementService : ServiceBase<IUserManagementService>, IUserManagementService
    {
        #region NOT SUPPORTED & INTERNAL
        public EnterpriseUser EnsureUserRegistrationFromName(string userName)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUserCollection GetUsers(int pageStart, int pageSize, string nameFilter = null)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUserCollection GetUsersFilteredAndSorted(int pageStart, int pageSize, string sorting, bool isAsc, string nameAndUnitFilter)
        {
            throw new NotSupportedException();
        }

        public List<List<WinIdentityInfo>> GetAssociatedAccounts(List<int> bcUserIDs)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUserGroupCollection GetGroups(int pageStart, int pageSize, string nameFilter = null)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUserGroup GetGroupByName(string name)
        {
            throw new NotImplementedException();
        }


        public EnterpriseUserGroup GetGroupByID(int bcid)
        {
            throw new NotImplementedException();
        }

        public EnterpriseUser CreateUser(EnterpriseUser user, int currentUserID, List<WinIdentityInfo> accounts)
        {
            throw new NotSupportedException();
        }


        public EnterpriseUserGroup CreateGroup(EnterpriseUserGroup group, int updateByUserID)
        {
            throw new NotSupportedException();
        }

        public void UpdateUser(EnterpriseUser user, int currentUserID, List<WinIdentityInfo> accounts)
        {
            throw new NotSupportedException();
        }


        public void UpdateGroup(EnterpriseUserGroup group, int updateByUserID)
        {
            throw new NotSupportedException();
        }

        public void DeleteUser(int userID, int updateByUserID)
        {
            throw new NotSupportedException();
        }

        public bool TryDeleteUser(int userID, int updateByUserID)
        {
            throw new NotSupportedException();
        }

        public void DeleteGroup(int groupID, int updateByUserID)
        {
            throw new NotSupportedException();
        }

        public void AssignUsersIntoGroup(int groupID, List<int> userIDColl, int updateByUserID, bool IsLocalAdmin)
        {
            throw new NotSupportedException();
        }


        public void RemoveUsersFromGroup(int groupID, List<int> userIDColl, int updateByUserID)
        {
            throw new NotSupportedException();
        }

        public void RemoveGroupsForUser(int bcUserID, List<int> groupIDColl, int updateByUserID)
        {
            throw new NotSupportedException();
        }

        public void AssignGroupsForUser(int userID, List<int> groupIDColl, int updateByUserID, bool IsLocalAdmin)
        {
            throw new NotSupportedException();
        }


        public void AssignSubGroupsToGroup(int mainGroupID, List<int> subGroupIDColl, int updateByUserID)
        {
            throw new NotSupportedException();
        }


        public void RemoveSubGroupsFromGroup(int mainGroupID, List<int> subGroupIDColl, int updateByUserID)
        {
            throw new NotSupportedException();
        }

        public List<EnterpriseUserGroup> GetSubGroupsForGroup(int groupID)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUserCollection GetUsersFromGroup(int groupID, int pageStart, int pageSize, string nameFilter = null)
        {
            throw new NotSupportedException();
        }

        public List<EnterpriseUserGroup> GetGroupsForUser(int userID, bool recursive)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUser GetUserByName(string name)
        {
            throw new NotSupportedException();
        }

        public List<EnterpriseUser> GetUsersByID(List<int> bcid)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUser GetRegisteredUserForWID(WinIdentityInfo wid)
        {
            throw new NotSupportedException();
        }

        public void UpdateAssociatedAccounts(int userID, List<WinIdentityInfo> accounts, int updateByUserID)
        {
            throw new NotSupportedException();
        }

        public byte[] GetAvatar(EnterpriseUser user)
        {
            throw new NotSupportedException();
        }

        public bool SetAvatar(byte[] avaterBytes, EnterpriseUser user)
        {
            throw new NotSupportedException();
        }

        public bool RemoveAvatar(EnterpriseUser user)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUser GetUserByAccountName(string accountName, string defaultDomainName)
        {
            throw new NotSupportedException();
        }

        public List<EnterprisePermission> GetEnterprisePermissionsForUser(int userID)
        {
            throw new NotSupportedException();
        }

		public List<EnterprisePermission> GetEnterprisePermissionsForCurrentUser(int userID)
		{
			throw new NotSupportedException();
		}

		public List<EnterprisePermission> GetEnterprisePermissionsForUserGroup(int groupID)
        {
            throw new NotSupportedException();
        }

        public void UpdateEnterprisePermissionsForUserGroup(int groupID, List<EnterprisePermission> permissions, int updateByUserID)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUserCollection GetSubordinates(int userID, bool not)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUserInfoCollection GetUsersInfo(IList<string> userNames, EnterpriseUserState state)
        {
            throw new NotSupportedException();
        }

        public EnterpriseUserInfoCollection GetGroupUsersInfo(int groupID, EnterpriseUserState state)
        {
            throw new NotSupportedException();
        }

        public bool ValidateSecurityToken(int userBCID, string securityToken, int tokenLifetimeMinutes)
        {
            throw new NotSupportedException();
        }

        public bool StoreSecurityToken(int userID, string securityToken)
        {
            throw new NotSupportedException();
        }

        public bool ClearSecurityToken(int userID, int groupID)
        {
            throw new NotSupportedException();
        }
        public bool ClearSecurityAllTokens()
        {
            throw new NotSupportedException();
        }

        public void EnableFormsAuthentication(int userID, int groupID, bool enable)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region SUPPORTED & NOT USED
        public void SaveUserManager(int bcUserID, int? managerID, int updateByUserID)
        {
            throw new NotImplementedException();
        }

        public EnterpriseUserCollection GetFilteredUsers(int pageStart, int pageSize, string customFilter = null)
        {
            throw new NotImplementedException();
        }

        public EnterpriseUserGroupCollection GetFilteredGroups(int pageStart, int pageSize, string customFilter = null)
        {
            throw new NotImplementedException();
        }

        public List<EnterpriseUserGroup> GetFilteredSubGroupsForGroup(int groupID, string customFilter)
        {
            throw new NotImplementedException();
        }

        public EnterpriseUserCollection GetFilteredUsersFromGroup(int groupID, int pageStart, int pageSize, string customFilter = null)
        {
            throw new NotImplementedException();
        }

        public List<EnterpriseUserGroup> GetFilteredGroupsForUser(int userID, bool recursive, string customFilter)
        {
            throw new NotImplementedException();
        }

        public EnterpriseUserGroupCollection GetGroupsFilteredAndSorted(int pageStart, int pageSize, string sorting, bool isAsc, string nameFilter)
        {
            throw new NotImplementedException();
        }

        public EnterpriseUserCollection UsersOrGroupsToUsers(List<string> usersOrGroups, bool indirect = true, List<string> fromUsers = null)
        {
            throw new NotImplementedException();
        }

        public EnterpriseSite GetSiteByID(int bcid)
        {
            throw new NotImplementedException();
        }

        public EnterpriseSite GetSiteByName(string name)
        {
            throw new NotImplementedException();
        }

        public EnterpriseSite CreateSite(EnterpriseSite data, int createdByUserID)
        {
            throw new NotImplementedException();
        }

        public void UpdateSite(EnterpriseSite site, int updateByUserID)
        {
            throw new NotImplementedException();
        }

        public void DeleteSite(int siteID, int deletedByUserID)
        {
            throw new NotImplementedException();
        }

        public EnterpriseSiteCollection GetSites(int pageStart, int pageSize, string sorting = null, bool isAsc = true, string nameFilter = null)
        {
            throw new NotImplementedException();
        }

        public EnterpriseSiteCollection GetSitesForAdmin(int userID, int pageStart, int pageSize, string sorting = null, bool isAsc = true, string nameFilter = null)
        {
            throw new NotImplementedException();
        }

        public EnterpriseUserGroupCollection GetSiteGroups(int siteID, int pageStart, int pageSize, string sorting = null, bool isAsc = true, string nameFilter = null)
        {
            throw new NotImplementedException();
        }

        public void AddGroupsToSite(int siteID, List<int> groupIDColl, int updateByUserID, bool IsLocalAdmin)
        {
            throw new NotImplementedException();
        }

        public void RemoveGroupsFromSite(int siteID, List<int> groupIDColl, int updateByUserID)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region SUPPORTED & USED
        [ServiceOperationBehavior(true)]
        public EnterpriseUser EnsureUserRegistrationFromWinID(WinIdentityInfo identity)
        {
            using (var client = GetClientContract())
            {
                return client.Client.EnsureUserRegistrationFromWinID(identity);
            }
        }

        public EnterpriseUser GetUserByID(int bcid)
        {
            using (var client = GetClientContract())
            {
                return client.Client.GetUserByID(bcid);
            }
        }
        #endregion  

    }
}
