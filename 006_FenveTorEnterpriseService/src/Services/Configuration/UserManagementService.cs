/*
 * Exposes user, group, membership, permission, avatar and security-token operations as a per-call
 * WCF service, so each request gets a fresh instance and no state is kept between calls. Most
 * methods fetch a DAO from PersistanceHelper and pass their arguments straight through. Methods
 * that change data and take an acting user ID make the DAO change first and then write audit
 * records through the private WriteAuditTrail overloads, so a DAO call that throws leaves no audit
 * entry. An acting ID of -1 turns auditing off for that call. The two assignment methods first run
 * CheckUserManagerPermissions unless the caller says it is a local admin.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.Configurations;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.UserPreferences;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.Common.Supports;


namespace FenveTor.EnterpriseService.Services.Configuration
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public sealed partial class UserManagementService : EnterpriseServiceBase, IUserManagementService
    {
        public EnterpriseUser EnsureUserRegistrationFromWinID(WinIdentityInfo wi)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().EnsureUserExists(wi);
        }


        public EnterpriseUser EnsureUserRegistrationFromName(string name)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().EnsureUserExistsByName(name);
        }


        public EnterpriseUser GetRegisteredUserForWID(WinIdentityInfo wid)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetRegisteredUserForWID(wid);
        }


        /// <summary>
        /// Looks the user up first so the audit can record its name; an unknown userID changes
        /// nothing and writes no audit record.
        /// </summary>
        public void UpdateAssociatedAccounts(int userID, List<WinIdentityInfo> accounts, int updateByUserID)
        {
            var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(userID);
            if (user != null)
            {
                PersistanceHelper.GetDao<DbSecurityDao>().UpdateAssociatedAccounts(userID, accounts);
                // Audits the names of the associated accounts and skips null entries, for example
                // accounts "x" and "y" give the changed text "x,y".
                WriteAuditTrail(updateByUserID, AuditActionType.UpdatedUser, user.Name, from p in accounts
                                                                                        where p != null
                                                                                        select p.Name);
            }
        }


        public EnterpriseUserCollection GetUsers(int pageStart, int pageSize, string nameFilter = null)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUsers(pageStart, pageSize, nameFilter);
        }


        public EnterpriseUserCollection GetUsersFilteredAndSorted(int pageStart, int pageSize, string sorting, bool isAsc, string nameAndUnitFilter)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUsersFilteredAndSorted(pageStart, pageSize, sorting, isAsc, nameAndUnitFilter);
        }


        public EnterpriseUser GetUserByName(string name)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUserByName(name);
        }


        public EnterpriseUserGroupCollection GetGroups(int pageStart, int pageSize, string nameFilter = null)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetGroups(pageStart, pageSize, nameFilter);
        }


        /// <summary>
        /// Forwards to the GetGroups overload that takes sorting arguments, not to a separately
        /// named DAO method.
        /// </summary>
        public EnterpriseUserGroupCollection GetGroupsFilteredAndSorted(int pageStart, int pageSize, string sorting, bool isAsc, string nameFilter)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetGroups(pageStart, pageSize, sorting, isAsc, nameFilter);
        }


        public EnterpriseUserGroup GetGroupByName(string name)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetGroupByName(name);
        }


        public EnterpriseUserGroup GetGroupByID(int bcid)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetGroupByID(bcid);
        }


        public EnterpriseUser CreateUser(EnterpriseUser user, int currentUserID, List<WinIdentityInfo> accounts)
        {
            // The audit uses the name on the object the DAO returns, not on the object passed in.
            var result = PersistanceHelper.GetDao<DbSecurityDao>().CreateUser(user, currentUserID, accounts);
            WriteAuditTrail(currentUserID, AuditActionType.AddedUser, result.Name);
            return result;
        }


        public EnterpriseUserGroup CreateGroup(EnterpriseUserGroup group, int createdByUserID)
        {
            // As in CreateUser, the audited name comes from the group the DAO returns.
            var createdGroup = PersistanceHelper.GetDao<DbSecurityDao>().CreateGroup(group);
            WriteAuditTrail(createdByUserID, AuditActionType.AddedGroup, createdGroup.Name);
            return createdGroup;
        }


        public void UpdateUser(EnterpriseUser user, int currentUserID, List<WinIdentityInfo> accounts)
        {
            // Unlike UpdateAssociatedAccounts, no existence lookup comes first, and the audit is
            // written with the caller's user.Name.
            PersistanceHelper.GetDao<DbSecurityDao>().UpdateUser(user, currentUserID, accounts);
            WriteAuditTrail(currentUserID, AuditActionType.UpdatedUser, user.Name);
        }


        public void UpdateGroup(EnterpriseUserGroup group, int updateByUserID)
        {
            PersistanceHelper.GetDao<DbSecurityDao>().UpdateGroup(group);
            WriteAuditTrail(updateByUserID, AuditActionType.UpdatedGroup, group.Name);
        }


        /// <summary>
        /// Turns TryDeleteUser's false result into a generic Exception, so callers that need a bool
        /// should use TryDeleteUser instead.
        /// </summary>
        public void DeleteUser(int userID, int updateByUserID)
        {
            if (!TryDeleteUser(userID, updateByUserID))
            {
                throw new Exception("Failed to delete user. Remove user related settings first.");
            }
        }


        /// <summary>
        /// Returns false only when the user exists and still has user settings stored. An unknown
        /// userID returns true without deleting or auditing anything. A user with zero settings is
        /// deleted, audited and returns true.
        /// </summary>
        public bool TryDeleteUser(int userID, int updateByUserID)
        {
            var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(userID);
            if (user != null)
            {
                // Settings are counted before any delete, so a user with, say, 2 stored settings
                // is left untouched and the method returns false.
                var userPrefs = PersistanceHelper.GetDao<DbUserPreferencesDao>().GetSettingsCount(true, userID);
                if (userPrefs > 0)
                {
                    return false;
                }

                PersistanceHelper.GetDao<DbSecurityDao>().DeleteUserEx(userID);
                WriteAuditTrail(updateByUserID, AuditActionType.DeletedUser, user.Name);
            }


            return true;
        }


        public void DeleteGroup(int groupID, int updateByUserID)
        {
            // Unlike user deletion, no settings count is checked first. A missing group is ignored
            // without error.
            var group = PersistanceHelper.GetDao<DbSecurityDao>().GetGroupByID(groupID);
            if (group != null)
            {
                PersistanceHelper.GetDao<DbSecurityDao>().DeleteGroup(groupID);
                WriteAuditTrail(updateByUserID, AuditActionType.DeletedGroup, group.Name);
            }
        }


        /// <summary>
        /// Throws UnauthorizedAccessException unless the acting user holds every enterprise
        /// permission granted to each listed group. For example, a group granting {A, B} and a user
        /// holding only {A} fails on B. An empty group list always passes.
        /// </summary>
        internal void CheckUserManagerPermissions(List<int> groupIDColl, int updateByUserID)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            var currentUserPermissions = dao.GetEnterprisePermissionsForUser(updateByUserID);
            // A user holding NEBULA_ADMIN_USER skips every group check.
            if (currentUserPermissions.Contains(EnterprisePermission.NEBULA_ADMIN_USER))
            {
                return;
            }

            // The system-account exemption applies only when hosted; otherwise the per-group
            // checks below run.
            if (FenveTor.EnterpriseService.Common.Supports.Nebula.Custom.IsHosted)
            {
                var currentUser = dao.GetUserByID(updateByUserID);
                if (FenveTor.EnterpriseService.Common.Supports.Nebula.Custom.IsSystemAccount(currentUser.Name))
                {
                    return;
                }
            }

            foreach (var groupID in groupIDColl)
            {
                // The group is loaded only so the exception message can name it.
                var group = dao.GetGroupByID(groupID);
                var groupPermissions = dao.GetEnterprisePermissionsForUserGroup(groupID);

                foreach (var groupPerm in groupPermissions)
                {
                    if (!currentUserPermissions.Contains(groupPerm))
                    {
                        // The user is loaded again only to build the message; the user and group
                        // objects are formatted with their ToString.
                        var currentUser = dao.GetUserByID(updateByUserID);
                        throw new UnauthorizedAccessException(string.Format("User {0} does not have the {1} permission to assign users to group '{2}'.", currentUser, groupPerm.ToString(), group));
                    }
                }
            }
        }


        /// <summary>
        /// The permission check runs before any change, so an unauthorized caller leaves membership
        /// as it was.
        /// </summary>
        public void AssignUsersIntoGroup(int groupID, List<int> userIDColl, int updateByUserID, bool IsLocalAdmin)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            var group = dao.GetGroupByID(groupID);
            if (group != null)
            {
                if (!IsLocalAdmin)
                {
                    CheckUserManagerPermissions(new List<int>() { groupID }, updateByUserID);
                }

                // removeExistingMembers is true here, while AssignGroupsForUser adds through a
                // different DAO call.
                dao.UpdateMembersForGroup(groupID, userIDColl.ToArray(), removeExistingMembers: true);
                // Writes one audit record per user ID, each carrying the group name and that
                // user's name.
                WriteAuditTrail(updateByUserID, AuditActionType.AssignedMembers, group.Name, userIDColl);
            }
        }


        public void AssignGroupsForUser(int userID, List<int> groupIDColl, int updateByUserID, bool IsLocalAdmin)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            var user = dao.GetUserByID(userID);
            if (user != null)
            {
                if (!IsLocalAdmin)
                {
                    // Checks every target group in one call; the first group with a missing
                    // permission stops the whole assignment.
                    CheckUserManagerPermissions(groupIDColl, updateByUserID);
                }

                dao.AddUserToUserGroups(userID, groupIDColl);
                foreach (var groupID in groupIDColl)
                {
                    // Writes a separate audit call per group; the int overload turns each group ID
                    // into a name, or "-" if the group no longer exists.
                    WriteAuditTrail(updateByUserID, AuditActionType.AssignedMembers, groupID, new List<int>() { userID });
                }
            }
        }


        public void RemoveUsersFromGroup(int groupID, List<int> userIDColl, int updateByUserID)
        {
            var group = PersistanceHelper.GetDao<DbSecurityDao>().GetGroupByID(groupID);
            if (group != null)
            {
                PersistanceHelper.GetDao<DbSecurityDao>().RemoveUsersFromGroup(groupID, userIDColl);
                // Audits one record per removed user ID, with "-" in place of IDs that no longer
                // resolve to a user.
                WriteAuditTrail(updateByUserID, AuditActionType.RemovedMembers, group.Name, userIDColl);
            }
        }


        public void RemoveGroupsForUser(int bcUserID, List<int> groupIDColl, int updateByUserID)
        {
            var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(bcUserID);
            if (user != null)
            {
                PersistanceHelper.GetDao<DbSecurityDao>().RemoveGroupsForUser(bcUserID, groupIDColl);
                foreach (var groupID in groupIDColl)
                {
                    // Each group ID is resolved to its name at audit time, after the removal has
                    // already run.
                    WriteAuditTrail(updateByUserID, AuditActionType.RemovedMembers, groupID, new List<int>() { bcUserID });
                }
            }
        }


        public void AssignSubGroupsToGroup(int mainGroupID, List<int> subGroupIDColl, int updateByUserID)
        {
            var mainGroup = PersistanceHelper.GetDao<DbSecurityDao>().GetGroupByID(mainGroupID);
            if (mainGroup != null)
            {
                PersistanceHelper.GetDao<DbSecurityDao>().AssignSubGroupsToGroup(mainGroupID, subGroupIDColl);
                // Passes null for user IDs and the subgroup list as group IDs, so one record is
                // written per subgroup, named after it.
                WriteAuditTrail(updateByUserID, AuditActionType.AssignedSubGroups, mainGroup.Name, null, subGroupIDColl);
            }
        }


        public void RemoveSubGroupsFromGroup(int mainGroupID, List<int> subGroupIDColl, int updateByUserID)
        {
            var mainGroup = PersistanceHelper.GetDao<DbSecurityDao>().GetGroupByID(mainGroupID);
            if (mainGroup != null)
            {
                PersistanceHelper.GetDao<DbSecurityDao>().RemoveSubGroupsFromGroup(mainGroupID, subGroupIDColl);
                // Mirrors AssignSubGroupsToGroup, with the RemovedSubGroups action.
                WriteAuditTrail(updateByUserID, AuditActionType.RemovedSubGroups, mainGroup.Name, null, subGroupIDColl);
            }
        }


        public List<EnterpriseUserGroup> GetSubGroupsForGroup(int groupID)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetSubGroupsForGroup(groupID);
        }


        public EnterpriseUserCollection GetUsersFromGroup(int groupID, int pageStart, int pageSize, string nameFilter = null)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUsersForGroup(groupID, pageStart, pageSize, nameFilter);
        }


        public List<EnterpriseUserGroup> GetGroupsForUser(int userID, bool recursive)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetGroupsForUser(userID, recursive);
        }


        public EnterpriseUser GetUserByID(int bcid)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(bcid);
        }


        public List<EnterpriseUser> GetUsersByID(List<int> bcids)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUsersByID(bcids);
        }


        /// <summary>
        /// The result is parallel to the input: entry i holds the accounts of bcUserIDs[i]. A null
        /// input gives an empty list. For [5, 9] where 9 has no accounts, the result is [accounts
        /// of 5, empty list].
        /// </summary>
        public List<List<WinIdentityInfo>> GetAssociatedAccounts(List<int> bcUserIDs)
        {
            List<List<WinIdentityInfo>> results = new List<List<WinIdentityInfo>>();
            if (bcUserIDs != null)
            {
                foreach (var bcUserID in bcUserIDs)
                {
                    var user = PersistanceHelper.GetDao<DbSecurityDao>().GetAssociatedAccounts(bcUserID);
                    if (user == null)
                    {
                        // A null DAO result is replaced with an empty list so later entries keep
                        // their positions.
                        user = new List<WinIdentityInfo>();
                    }

                    results.Add(user);
                }
            }

            return results;
        }


        public byte[] GetAvatar(EnterpriseUser user)
        {
            // Only GetAvatar checks for a null user; SetAvatar and RemoveAvatar pass the user
            // straight to the DAO.
            if (user == null)
            {
                throw new ArgumentNullException("User");
            }

            // The same setting key string is used in GetAvatar, SetAvatar and RemoveAvatar, so all
            // three must keep it identical to reach the same stored value.
            return PersistanceHelper.GetDao<DbUserPreferencesDao>().GetUserSettings<byte[]>("AVATER", user.BCID);
        }


        public bool SetAvatar(byte[] avaterBytes, EnterpriseUser user)
        {
            PersistanceHelper.GetDao<DbUserPreferencesDao>().SaveUserSettings("AVATER", user, avaterBytes);
            // Always reports true once the DAO call returns; a failure shows up only as an
            // exception from SaveUserSettings.
            return true;
        }


        public bool RemoveAvatar(EnterpriseUser user)
        {
            PersistanceHelper.GetDao<DbUserPreferencesDao>().RemoveUserSettings<byte[]>("AVATER", user);
            return true;
        }


        public EnterpriseUser GetUserByAccountName(string accountName, string defaultDomainName = null)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUserByAccountName(accountName, defaultDomainName);
        }


        public List<EnterprisePermission> GetEnterprisePermissionsForUser(int userID)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetEnterprisePermissionsForUser(userID);
        }


        public List<EnterprisePermission> GetEnterprisePermissionsForUserGroup(int groupID)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetEnterprisePermissionsForUserGroup(groupID);
        }


        public void UpdateEnterprisePermissionsForUserGroup(int groupID, List<EnterprisePermission> permissions, int updateByUserID)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            var group = dao.GetGroupByID(groupID);
            if (group != null)
            {
                dao.UpdateEnterprisePermissionsForUserGroup(groupID, permissions);
                // Permissions are audited by their enum names, joined with commas.
                WriteAuditTrail(updateByUserID, AuditActionType.AssignedEnterprisePermissions, group.Name, from p in permissions select p.ToString());
            }
        }


        public EnterpriseUserCollection GetSubordinates(int userID, bool not)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetSubordinates(userID, not);
        }


        public EnterpriseUserInfoCollection GetUsersInfo(IList<string> userNames, EnterpriseUserState state)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUsersInfo(userNames, state);
        }


        public EnterpriseUserInfoCollection GetGroupUsersInfo(int groupID, EnterpriseUserState state)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetGroupUsersInfo(groupID, state);
        }


        public bool ValidateSecurityToken(int userBCID, string securityToken, int tokenLifetimeMinutes)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();

            // A non-positive ID is rejected here without touching the token store.
            if (userBCID <= 0)
            {
                return false;
            }

            return dao.ValidateSecurityToken(userBCID, securityToken, tokenLifetimeMinutes);
        }


        public bool StoreSecurityToken(int userID, string securityToken)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            return dao.StoreSecurityToken(userID, securityToken);
        }


        public bool ClearSecurityToken(int userID, int groupID)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            return dao.ClearSecurityToken(userID, groupID);
        }


        public bool ClearSecurityAllTokens()
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            return dao.ClearSecurityAllTokens();
        }


        public void EnableFormsAuthentication(int userID, int groupID, bool enable)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            dao.EnableFormsAuthentication(userID, groupID, enable);
        }


        /// <summary>
        /// Writes a single record whose changed text is the non-null values joined by commas, for
        /// example ["a", null, "b"] gives "a,b". With no values the text is empty.
        /// </summary>
        private void WriteAuditTrail(int byID, AuditActionType type, string name, IEnumerable<string> values = null)
        {
            // -1 as the acting ID means no audit at all: nothing is looked up or committed.
            if (byID == -1)
            {
                return;
            }

            // The acting user is looked up by ID and handed to AuditRecord as is, even if the
            // lookup found no user.
            var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(byID);
            string changed = string.Empty;
            if (values != null)
            {
                changed = string.Join(",", values.Where(p => p != null).ToArray());
            }

            // Each call builds its own AuditTrailManager and commits it at once, so every call is
            // saved separately.
            var auditTrailManager = new AuditTrailManager();
            auditTrailManager.AppendRecord(new AuditRecord(type, AuditApplication.ECMConfiguratorWeb, user, name, changed, null));
            auditTrailManager.Commit(PersistanceHelper.GetAuditTrail());
        }


        /// <summary>
        /// Resolves the group ID to a name, or "-" if missing. Because userIDs is a
        /// List&lt;int&gt;, the call below binds to the overload that writes one record per ID, not
        /// to the string-values overload.
        /// </summary>
        private void WriteAuditTrail(int byID, AuditActionType type, int groupID, List<int> userIDs)
        {
            var group = PersistanceHelper.GetDao<DbSecurityDao>().GetGroupByID(groupID);
            this.WriteAuditTrail(byID, type, group == null ? "-" : group.Name, userIDs);
        }


        /// <summary>
        /// Writes one record per user ID and then one per group ID, each with the resolved name or
        /// "-" when the lookup fails. All records go out in one Commit. For userIDs [3, 7] with 7
        /// unknown, it writes two records: user 3's name, then "-".
        /// </summary>
        private void WriteAuditTrail(int byID, AuditActionType type, string name, List<int> userIDs, List<int> groupIDs = null)
        {
            if (byID == -1)
            {
                return;
            }

            var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(byID);

            var auditTrailManager = new AuditTrailManager();

            // A null list and an empty list are treated alike: no records for that kind.
            if (userIDs != null && userIDs.Count > 0)
            {
                foreach (var userID in userIDs)
                {
                    var processingUser = this.GetUserByID(userID);
                    auditTrailManager.AppendRecord(new AuditRecord(type, AuditApplication.ECMConfiguratorWeb, user, name, processingUser == null ? "-" : processingUser.Name, null));
                }
            }

            if (groupIDs != null && groupIDs.Count > 0)
            {
                foreach (var groupID in groupIDs)
                {
                    var group = this.GetGroupByID(groupID);
                    auditTrailManager.AppendRecord(new AuditRecord(type, AuditApplication.ECMConfiguratorWeb, user, name, group == null ? "-" : group.Name, null));
                }
            }

            // Commit runs even when both lists added no records.
            auditTrailManager.Commit(PersistanceHelper.GetAuditTrail());
        }


        public void SaveUserManager(int bcUserID, int? managerID, int updateByUserID)
        {
            // No audit record is written here; the acting user ID is passed to the DAO instead.
            PersistanceHelper.GetDao<DbSecurityDao>().SaveUserManager(bcUserID, managerID, updateByUserID);
        }


        public EnterpriseUserCollection GetFilteredUsers(int pageStart, int pageSize, string customFilter = null)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetFilteredUsers(pageStart, pageSize, customFilter);
        }


        public EnterpriseUserGroupCollection GetFilteredGroups(int pageStart, int pageSize, string customFilter = null)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetFilteredGroups(pageStart, pageSize, customFilter);
        }


        public List<EnterpriseUserGroup> GetFilteredSubGroupsForGroup(int groupID, string customFilter)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetFilteredSubGroupsForGroup(groupID, customFilter);
        }


        public EnterpriseUserCollection GetFilteredUsersFromGroup(int groupID, int pageStart, int pageSize, string customFilter = null)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetFilteredUsersForGroup(groupID, pageStart, pageSize, customFilter);
        }


        public List<EnterpriseUserGroup> GetFilteredGroupsForUser(int userID, bool recursive, string customFilter)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetFilteredGroupsForUser(userID, recursive, customFilter);
        }


        public EnterpriseUserCollection UsersOrGroupsToUsers(List<string> usersOrGroups, bool indirect = true, List<string> fromUsers = null)
        {
            throw new NotSupportedException();
        }
    }
}
