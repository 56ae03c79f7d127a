/*
 * Persists users, groups, group hierarchy, Windows account mappings, group permissions, security
 * tokens, directory sync settings and sites in relational tables, using commands built through the
 * inherited command and parameter helpers. Public methods check arguments, resolve names to IDs
 * and shield the Everyone group, then hand off to protected Core methods; several of those are
 * abstract and supplied by a database-specific subclass. Multi-step writes share one DbQueryScope
 * whose transaction is committed as its last step. Rows become contract objects through
 * column-name readers, group membership is expanded upward through BCGroupHierarchy, and paged
 * lists go through QueryPageData's count-then-ROW_NUMBER query.
 */
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.Logging;
using FenveTor.Supports;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;

namespace FenveTor.EnterpriseService.Data.Security
{
    /// <summary>
    /// Base for database-specific access to security data. Subclasses supply user and group paging,
    /// account lookup, creation of users, groups and sites, and Everyone membership through the
    /// abstract members, while this class holds the SQL shared by all of them.
    /// </summary>
    public abstract class DbSecurityDao : DbBaseDao
    {
        #region Constru..

        /// <summary>
        /// Passes the facade to DbBaseDao; DaoFacade is what the transaction scopes and the
        /// WrapCommandText calls below work with.
        /// </summary>
        protected DbSecurityDao(DaoFacade facade)
            : base(facade)
        {
        }

        #endregion

        #region Sync

        /// <summary>
        /// Deletes the stored directory sync configuration whose Name equals userConfig.Name; no
        /// other field of userConfig takes part in the match.
        /// </summary>
        public void RemoveSyncConfiguration(UserSyncConfiguration userConfig)
        {
            this.RemoveSyncConfigurationCore(userConfig);
        }

        /// <summary>
        /// Saving replaces by name: the Core method deletes any row with the same Name and then
        /// inserts a fresh one, so saving an existing name overwrites it rather than adding a
        /// second row.
        /// </summary>
        public void SaveSyncConfiguration(UserSyncConfiguration userConfig)
        {
            this.SaveSyncConfigurationCore(userConfig);
        }

        /// <summary>
        /// Returns every row of BCDirectorySyncConfig, with group and field mappings deserialized
        /// from their byte columns; an empty table yields an empty list.
        /// </summary>
        public List<UserSyncConfiguration> GetSyncConfigurations()
        {
            return this.GetSyncConfigurationsCore();
        }

        #endregion

        #region Users

        /// <summary>
        /// Resolves a Windows-style account name to a user, first qualifying a bare name with
        /// defaultDomainName; see GetUserByAccountNameCore for the lookup and for the null result
        /// when the account is not mapped.
        /// </summary>
        public EnterpriseUser GetUserByAccountName(string accountName, string defaultDomainName)
        {
            return this.GetUserByAccountNameCore(accountName, defaultDomainName);
        }

        /// <summary>
        /// Checks membership by name over the user's full group list: direct groups plus, when
        /// recursive is true, every ancestor group reached through BCGroupHierarchy. The comparison
        /// ignores case, so 'Admins' matches a group stored as 'ADMINS'. A user with no groups
        /// gives false.
        /// </summary>
        public bool IsMemberOfGroup(int userID, string groupName, bool recursive)
        {
            var groups = this.GetGroupsForUser(userID, recursive);
            return groups != null && groups.Any(g => g.Name.Equals(groupName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A group filter of -1 asks GetUsersCore for users regardless of group; GetUsersForGroup
        /// uses the same Core method with a real group ID.
        /// </summary>
        public EnterpriseUserCollection GetUsers(int pageStart, int pageSize, string nameFilter = null)
        {
            return GetUsersCore(pageStart, pageSize, nameFilter, -1);
        }

        public EnterpriseUserCollection GetUsersFilteredAndSorted(int pageStart, int pageSize, string sorting, bool isAsc, string nameAndUnitFilter)
        {
            // The sort column is checked against BCUserColumnNames with a case-insensitive
            // substring search over the comma-separated list. A value not found there becomes
            // null, which leaves the ordering to GetUsersFilteredAndSortedCore. For example
            // 'displayname' is kept while 'Salary' is dropped.
            if (!string.IsNullOrEmpty(sorting))
            {
                if (BCUserColumnNames.IndexOf(sorting, StringComparison.OrdinalIgnoreCase) == -1)
                {
                    sorting = null;
                }
            }
            return this.GetUsersFilteredAndSortedCore(pageStart, pageSize, sorting, isAsc, nameAndUnitFilter);
        }

        /// <summary>
        /// Reads the names of all users whose AllowFormsAuthentication flag is 1. A NULL name is
        /// returned as an empty string rather than skipped.
        /// </summary>
        public List<string> GetNamesOfUsersWithFormsAuthentication()
        {
            var userNames = new List<string>();
            this.ExecuteCommand((command) =>
            {
                command.CommandType = CommandType.Text;
                command.CommandText = "SELECT Name FROM BCUser WHERE AllowFormsAuthentication=1";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var userName = this.GetString(reader, reader.GetOrdinal("NAME"), string.Empty);
                        userNames.Add(userName);
                    }
                }
            });
            return userNames;
        }

        /// <summary>
        /// GetUserIDFromName returns -1 when no row matches, so any non-positive ID short-circuits
        /// to null without loading a user.
        /// </summary>
        public EnterpriseUser GetUserByName(string userName)
        {
            int bcUserID = this.GetUserIDFromName(userName);
            if (bcUserID > 0) return this.GetUserByIDCore(bcUserID);
            return null;
        }

        /// <summary>
        /// Returns null when no user has the ID, because GetUserByIDCore takes FirstOrDefault of an
        /// empty load.
        /// </summary>
        public EnterpriseUser GetUserByID(int bcUserID)
        {
            return this.GetUserByIDCore(bcUserID);
        }

        /// <summary>
        /// Duplicate IDs are collapsed before the query, and the result follows database row order,
        /// not the order of bcids. IDs with no matching user are simply absent.
        /// </summary>
        public List<EnterpriseUser> GetUsersByID(List<int> bcids)
        {
            return this.LoadUsersByID(bcids);
        }

        /// <summary>
        /// Creates a user after checking that the name is not blank and not already taken. The
        /// existence check runs before the transaction opens.
        /// </summary>
        public EnterpriseUser CreateUser(EnterpriseUser user, int currentUserID, List<WinIdentityInfo> accounts = null)
        {
            if (string.IsNullOrWhiteSpace(user.Name)) throw new ArgumentException("Invalid user name");
            var found = this.GetUserIDFromName(user.Name);
            if (found > 0) throw new ArgumentException(string.Format("User '{0}' already exists", user.Name));

            // Creation, profile update, Everyone membership and optional account mapping share one
            // transactional scope. Commit is the final statement inside it, so an exception in any
            // earlier step means Commit is never reached.
            using (var scope = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
            {
                found = this.CreateUserCore(scope, user.Name, currentUserID);
                // CreateUserCore only receives the name, so the remaining profile fields of user
                // are written here, with currentUserID recorded as the modifier.
                this.UpdateUserCore(scope, found, user, currentUserID);
                this.EnsureUserBelongToEveryone(scope, found);

                if (accounts != null) this.UpdateAssociatedAccountsCore(scope, found, accounts);
                scope.Transaction.Commit();
            }

            // The user is reloaded after the scope is disposed, so the returned object carries
            // stored values such as the derived DefaultAccountName and the modification date.
            return this.GetUserByIDCore(found);
        }

        /// <param name="accounts">can be null</param>
        public void UpdateUser(EnterpriseUser user, int currentUserID, List<WinIdentityInfo> accounts = null)
        {
            // BCID takes precedence. The name is only used to find the user when BCID is zero or
            // negative, and in that case a blank name is rejected before any query.
            int found = user.BCID;
            if (found <= 0)
            {
                if (string.IsNullOrWhiteSpace(user.Name)) throw new ArgumentException("Invalid user name");
                found = this.GetUserIDFromName(user.Name);
            }

            if (found <= 0) throw new ArgumentException(string.Format("User '{0}' does not exist", user.Name));

            // Everyone membership is ensured again on every update, inside the same transaction
            // and before the profile write. When accounts is null, the existing account mappings
            // are left untouched.
            using (var scope = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
            {
                this.EnsureUserBelongToEveryone(scope, found);
                this.UpdateUserCore(scope, found, user, currentUserID);
                if (accounts != null) this.UpdateAssociatedAccountsCore(scope, found, accounts);

                scope.Transaction.Commit();
            }
        }

        /// <summary>
        /// Removes a user and the rows that refer to it in one transactional batch. Local settings,
        /// group memberships and account mappings go first. Next, AddedByUserID and
        /// ModifiedByUserID references in other user rows are set to NULL. Only then is the BCUser
        /// row deleted, so no remaining row still points at the removed ID.
        /// </summary>
        public void DeleteUserEx(int bcUserID)
        {
            this.ExecuteCommandInTransaction((command) =>
            {
                var pUserID = this.AddParameterWithValue(command, "USERIDPARAM", bcUserID);
                // The GlobalConfig filter is bound to false, so only the user's own settings rows
                // are deleted; rows flagged as global configuration stay.
                var pLocal = this.AddParameterWithValue(command, "LOCALPARAM", false);

                StringBuilder commandTextBuilder = new StringBuilder();
                commandTextBuilder.AppendFormat("DELETE FROM BCUserSettings WHERE UserID = {0} AND GlobalConfig = {1}; ", pUserID, pLocal);
                commandTextBuilder.AppendFormat("DELETE FROM BCGroupUsers WHERE BCUserID = {0}; ", pUserID);
                commandTextBuilder.AppendFormat("DELETE FROM BCUserAcountMap WHERE BCUserID = {0}; ", pUserID);
                commandTextBuilder.AppendFormat("UPDATE BCUser SET ModifiedByUserID = NULL  WHERE ModifiedByUserID = {0}; ", pUserID);
                commandTextBuilder.AppendFormat("UPDATE BCUser SET AddedByUserID = NULL  WHERE AddedByUserID = {0}; ", pUserID);
                commandTextBuilder.AppendFormat("DELETE FROM BCUser WHERE ID = {0}; ", pUserID);

                // The six statements are joined into one command text and passed through
                // WrapCommandText before a single ExecuteNonQuery, so they go to the database in
                // one round trip.
                command.CommandText = this.DaoFacade.WrapCommandText(commandTextBuilder.ToString());
                command.ExecuteNonQuery();
            });
        }

        #endregion Users

        #region User Accounts

        /// <summary>
        /// Finds or creates the user that a Windows identity maps to. An existing account mapping
        /// wins. Otherwise a user named after the account's bare name is reused or created, and the
        /// identity is added to its account mappings.
        /// </summary>
        public EnterpriseUser EnsureUserExists(WinIdentityInfo wi)
        {
            if (wi == null) throw new ArgumentNullException("wi");
            if (string.IsNullOrWhiteSpace(wi.Name))
            {
                throw new ArgumentException("Invalid account name");
            }

            // _ensureUserLock is static, so this block is serialized across every instance in the
            // process. Two concurrent calls for the same new account therefore cannot both miss
            // the lookup and both try to create the user.
            lock (_ensureUserLock)
            {
                int userID = this.GetRegisteredUserForWIDCore(wi);
                if (userID > 0)
                {
                    return this.GetUserByIDCore(userID);
                }

                string newUserName = GetUserNameFromAccountName(wi.Name);
                if (string.IsNullOrEmpty(newUserName)) throw new ArgumentException(string.Format("Invalid account name '{0}'. ", wi.Name));

                userID = this.GetUserIDFromName(newUserName);
                // No user of that name exists: it is created, added to Everyone and mapped to this
                // single account, all committed together.
                if (userID <= 0)
                {
                    var accounts = new List<WinIdentityInfo>();
                    accounts.Add(wi);

                    using (var scope = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
                    {
                        // A creator ID of -1 marks a user provisioned from its own identity, with
                        // no creating user recorded.
                        userID = this.CreateUserCore(scope, newUserName, -1);
                        this.EnsureUserBelongToEveryone(scope, userID);
                        this.UpdateAssociatedAccountsCore(scope, userID, accounts);

                        scope.Transaction.Commit();
                    }
                }
                else
                {
                    // A user of that name already exists, so the identity is appended to its
                    // current accounts. Because UpdateAssociatedAccountsCore makes the last
                    // account the default, the added identity becomes DefaultAccountName. Failures
                    // in this branch are logged and swallowed, and the existing user is still
                    // returned.
                    try
                    {
                        using (var scope = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
                        {
                            var currentAccounts = this.GetAssociatedAccountsCore(userID);
                            currentAccounts.Add(wi);
                            this.UpdateAssociatedAccountsCore(scope, userID, currentAccounts);
                            scope.Transaction.Commit();
                        }
                    }
                    catch (Exception exc)
                    {
                        LogFacade.WriteError(exc, LogCategory.Security);
                    }
                }

                return this.GetUserByIDCore(userID);
            }
        }

        /// <summary>
        /// Extracts the user part of an account name. With a backslash, everything after the first
        /// one is kept and stray backslashes are trimmed, so 'CORP\jdoe' gives 'jdoe' and 'A\B\c'
        /// gives 'B\c'. Without one, the part before the first '@' is kept. A name with neither is
        /// returned as is, and null or empty input gives an empty string.
        /// </summary>
        private static string GetUserNameFromAccountName(string accountName)
        {
            string userName = string.Empty;

            if (!string.IsNullOrEmpty(accountName))
            {
                if (accountName.Contains('\\'))
                {
                    userName = accountName.Substring(accountName.IndexOf('\\') + 1).Trim('\\');

                }
                else if (accountName.Contains('@'))
                {
                    userName = accountName.Substring(0, accountName.IndexOf('@'));
                }
                else
                {
                    userName = accountName; // Caso o parametro venha apenas o account name, sem domain...
                }
            }

            return userName;
        }

        /// <summary>
        /// Extracts the domain part, mirroring GetUserNameFromAccountName: the text before the
        /// first backslash, or after the first '@'. A bare name gives an empty string, which
        /// GetUserByAccountNameCore reads as 'no domain'. The single dot of '.\jdoe' is replaced by
        /// MachineName.GetLocalMachineName(true), so such names count as already qualified.
        /// </summary>
        private static string GetDomainNameFromAccountName(string accountName)
        {
            string userDomain = string.Empty;

            if (!string.IsNullOrEmpty(accountName))
            {
                if (accountName.Contains('\\'))
                {
                    userDomain = accountName.Substring(0, accountName.IndexOf('\\'));

                }
                else if (accountName.Contains('@'))
                {
                    userDomain = accountName.Substring(accountName.IndexOf('@') + 1);
                }
            }

            if (userDomain.Equals("."))
            {
                userDomain = MachineName.GetLocalMachineName(true);
            }

            return userDomain;
        }

        public EnterpriseUser EnsureUserExistsByName(string userName)
        {
            if (string.IsNullOrWhiteSpace(userName)) throw new ArgumentException("Invalid name");

            if (userName.Contains('\\'))
            {
                userName = userName.Substring(userName.IndexOf('\\') + 1).Trim('\\');
            }

            var userID = this.GetUserIDFromName(userName);
            if (userID <= 0)
            {
                // A new user gets Everyone membership in the same transaction as its creation; an
                // existing user is returned unchanged.
                using (var scope = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
                {
                    userID = this.CreateUserCore(scope, userName, -1);
                    this.EnsureUserBelongToEveryone(scope, userID);

                    scope.Transaction.Commit();
                }
            }

            return this.GetUserByIDCore(userID);
        }

        /// <summary>
        /// Looks the identity up by account name only, since LoadUserIDForWID does not query the
        /// Sid. Returns null when no mapping exists.
        /// </summary>
        public EnterpriseUser GetRegisteredUserForWID(WinIdentityInfo wid)
        {
            var userID = this.GetRegisteredUserForWIDCore(wid);
            if (userID > 0)
                return this.GetUserByIDCore(userID);
            return null;
        }

        public List<WinIdentityInfo> GetAssociatedAccounts(int bcUserID)
        {
            return this.GetAssociatedAccountsCore(bcUserID);
        }

        /// <summary>
        /// Replaces the whole account list of the user. The scope comes from CreateConnection
        /// rather than CreateConnectionWithTransaction, and no Commit is called, unlike the other
        /// callers of UpdateAssociatedAccountsCore. Non-positive IDs throw here, whereas the Core
        /// method would silently return.
        /// </summary>
        public void UpdateAssociatedAccounts(int bcUserID, List<WinIdentityInfo> accounts)
        {
            if (bcUserID <= 0) throw new ArgumentException("User does not exist");

            using (var scope = DbQueryScope.CreateConnection(this.DaoFacade))
            {
                this.UpdateAssociatedAccountsCore(scope, bcUserID, accounts);
            }

        }

        #endregion

        #region Groups

        /// <summary>
        /// Returns the group flagged Everyone = 1, or null when no group carries the flag.
        /// </summary>
        public EnterpriseUserGroup GetEveryoneGroup()
        {
            return this.GetEveryoneGroupCore();
        }

        /// <summary>
        /// Applies the same sort-column guard as GetUsersFilteredAndSorted, but against
        /// BCGroupColumnNames. An unknown column becomes null, and GetGroupsCore then picks its own
        /// ordering.
        /// </summary>
        public EnterpriseUserGroupCollection GetGroups(int pageStart, int pageSize, string sorting, bool isAsc, string nameFilter = null)
        {
            if (!string.IsNullOrEmpty(sorting))
            {
                if (BCGroupColumnNames.IndexOf(sorting, StringComparison.OrdinalIgnoreCase) == -1)
                {
                    sorting = null;
                }
            }
            return this.GetGroupsCore(pageStart, pageSize, nameFilter, sorting, isAsc);
        }

        /// <summary>
        /// Unsorted variant: it passes a null sort and isAsc false, leaving the ordering to
        /// GetGroupsCore.
        /// </summary>
        public EnterpriseUserGroupCollection GetGroups(int pageStart, int pageSize, string nameFilter = null)
        {
            return this.GetGroupsCore(pageStart, pageSize, nameFilter, null, false);
        }

        /// <summary>
        /// Returns only IDs; recursive adds ancestor groups from BCGroupHierarchy to the direct
        /// memberships.
        /// </summary>
        public List<int> GetGroupIDsForUser(int userID, bool recursive)
        {
            return this.GetGroupIDsForUserCore(userID, recursive);
        }

        /// <summary>
        /// Passing string.Empty as the custom filter keeps the membership query unfiltered, because
        /// GetGroupIDsForUserCore only appends a filter that is not blank. The group objects are
        /// then loaded in one query, and a user with no groups gives an empty list.
        /// </summary>
        public List<EnterpriseUserGroup> GetGroupsForUser(int userID, bool recursive)
        {
            var idColl = this.GetGroupIDsForUserCore(userID, recursive, string.Empty);
            return this.LoadGroupsByID(idColl);
        }

        /// <summary>
        /// Returns null for an unknown name, since GetGroupIDFromName reports -1 in that case.
        /// </summary>
        public EnterpriseUserGroup GetGroupByName(string groupName)
        {
            int bcGroupID = this.GetGroupIDFromName(groupName);
            if (bcGroupID > 0)
                return this.GetGroupByIDCore(bcGroupID);
            return null;
        }

        public EnterpriseUserGroup GetGroupByID(int bcGroupID)
        {
            return this.GetGroupByIDCore(bcGroupID);
        }

        /// <summary>
        /// Import is idempotent by name. For an existing group, its ID is returned and the stored
        /// display name and description are kept. A new group is created first and then given the
        /// supplied texts.
        /// </summary>
        public int ImportUserGroup(string name, string dispayName, string description)
        {
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("Invalid user group name");

            int bcGroupID = this.GetGroupIDFromName(name);
            if (bcGroupID <= 0)
            {
                bcGroupID = this.CreateGroupCore(name);
                this.UpdateGroupCore(bcGroupID, new EnterpriseUserGroup() { Name = name, DisplayName = dispayName, Description = description });
            }

            return bcGroupID;
        }

        /// <summary>
        /// Rejects blank and already used names, then inserts the row and writes the remaining
        /// fields in a second command. The two commands do not share a transaction.
        /// </summary>
        public EnterpriseUserGroup CreateGroup(EnterpriseUserGroup group)
        {
            if (string.IsNullOrWhiteSpace(group.Name)) throw new ArgumentException("Invalid user group name");

            var bcGroupID = this.GetGroupIDFromName(group.Name);
            if (bcGroupID > 0) throw new ArgumentException(string.Format("User group '{0}' already exists", group.Name));

            bcGroupID = this.CreateGroupCore(group.Name);
            this.UpdateGroupCore(bcGroupID, group);

            return this.GetGroupByIDCore(bcGroupID);
        }

        /// <summary>
        /// Updates the name, display name and description of the group identified by group.BCID.
        /// The Everyone group is left untouched, and the incoming object's Everyone flag is set to
        /// false before the write, changing the caller's object.
        /// </summary>
        public void UpdateGroup(EnterpriseUserGroup group)
        {
            if (string.IsNullOrWhiteSpace(group.Name)) throw new ArgumentException("Invalid user group name");

            EnterpriseUserGroup dbGroup = GetGroupByID(group.BCID);

            // The stored row, not the flag carried by the caller's object, decides whether this is
            // the Everyone group.
            if (dbGroup.Everyone) return;

            group.Everyone = false; // Nunca poderá tornar-se diferente da original

            this.UpdateGroupCore(dbGroup.BCID, group);
        }

        /// <summary>
        /// Deleting the Everyone group is a silent no-op. Any other ID is removed, together with
        /// its permissions, memberships and hierarchy links, by DeleteGroupCore inside one scope.
        /// </summary>
        public void DeleteGroup(int bcGroupID)
        {
            var everyone = this.GetEveryoneGroup();
            if (everyone.BCID == bcGroupID) return;

            this.ExecuteCommandInScope((scope) =>
            {
                this.DeleteGroupCore(scope, bcGroupID);
            });
        }

        /// <summary>
        /// Creates a missing group with only its name; unlike ImportUserGroup, no display name or
        /// description is written.
        /// </summary>
        public EnterpriseUserGroup EnsureGroupExists(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("Invalid user group name");

            int bcGroupID = this.GetGroupIDFromName(name);
            if (bcGroupID <= 0)
            {
                bcGroupID = this.CreateGroupCore(name);
            }

            return this.GetGroupByIDCore(bcGroupID);
        }

        /// <summary>
        /// Uses the same Core paging as GetUsers, with the real group ID as the filter instead of
        /// -1.
        /// </summary>
        public EnterpriseUserCollection GetUsersForGroup(int groupID, int pageStart, int pageSize, string nameFilter = null)
        {
            return this.GetUsersCore(pageStart, pageSize, nameFilter, groupID);
        }

        /// <summary>
        /// With removeExistingMembers true, the group's membership is replaced by userIDColl, and a
        /// null or empty array clears it. With false, the IDs are added to the current members.
        /// </summary>
        public void UpdateMembersForGroup(int bcGroupID, int[] userIDColl, bool removeExistingMembers)
        {
            this.UpdateMembersForGroupCore(bcGroupID, userIDColl, removeExistingMembers);
        }

        /// <summary>
        /// Everyone membership cannot be reduced through this method: when bcGroupID is the
        /// Everyone group, the call returns without changes.
        /// </summary>
        public void RemoveUsersFromGroup(int bcGroupID, List<int> userIDColl)
        {
            var everyone = this.GetEveryoneGroup();
            if (everyone.BCID == bcGroupID) return;

            this.RemoveUsersFromGroupCore(bcGroupID, userIDColl);
        }

        /// <summary>
        /// Removes one user from several groups, issuing one command per group. A null groupIDColl
        /// does nothing, and the Everyone group is skipped; RemoveUsersFromGroup would also refuse
        /// it.
        /// </summary>
        public void RemoveGroupsForUser(int bcUserID, List<int> groupIDColl)
        {
            var everyone = this.GetEveryoneGroup();
            if (groupIDColl != null)
            {
                foreach (int groupID in groupIDColl)
                {
                    if (groupID == everyone.BCID) continue;

                    this.RemoveUsersFromGroup(groupID, new List<int>() { bcUserID });
                }
            }
        }

        /// <summary>
        /// Adds the user to each group in turn through UpdateMembersForGroup, without clearing
        /// existing members. That path deletes the pair before inserting it, so a group the user
        /// already belongs to does not gain a second row. Each group is handled in its own
        /// transaction.
        /// </summary>
        public void AddUserToUserGroups(int bcUserID, List<int> groupIDColl)
        {
            foreach (int groupID in groupIDColl)
            {
                this.UpdateMembersForGroup(groupID, new int[] { bcUserID }, false);
            }
        }

        /// <summary>
        /// Makes each listed group a child of mainGroupID in BCGroupHierarchy. Recursive lookups
        /// then treat members of a child group as members of the parent as well.
        /// </summary>
        public void AssignSubGroupsToGroup(int mainGroupID, List<int> subGroupIDColl)
        {
            this.AssignSubGroupsToGroupCore(mainGroupID, subGroupIDColl);
        }

        /// <summary>
        /// Removes only the listed parent-child links; the groups themselves and their members
        /// remain.
        /// </summary>
        public void RemoveSubGroupsFromGroup(int mainGroupID, List<int> subGroupIDColl)
        {
            this.RemoveSubGroupsFromGroupCore(mainGroupID, subGroupIDColl);
        }

        /// <summary>
        /// Returns only direct child groups, one level down, loaded as full group objects.
        /// </summary>
        public List<EnterpriseUserGroup> GetSubGroupsForGroup(int groupID)
        {
            return this.GetSubGroupsForGroupCore(groupID);
        }

        #endregion Groups

        #region Security

        /// <summary>
        /// Collects permissions from every group of the user, including inherited ancestor groups.
        /// It then adds two console permissions when the user directly belongs to at least one
        /// site's admin group. A user in no group returns an empty list early, without the site
        /// check.
        /// </summary>
        public List<EnterprisePermission> GetEnterprisePermissionsForUser(int userID)
        {
            var permissions = new List<EnterprisePermission>();
            var groups = this.GetGroupsForUser(userID, true);
            if (groups == null || groups.Count == 0)
            {
                return permissions;
            }

            // The group IDs are integers taken from the loaded groups and joined as literals, so
            // groups 2, 5 and 9 give 'IN (2,5,9)'.
            var ids = string.Join(",", groups.Select(p => p.BCID).ToArray());

            this.ExecuteCommand((cmd) =>
            {
                cmd.CommandText = string.Format("SELECT DISTINCT(Permission) FROM BCGroupPermission WHERE BCGroupID IN ({0})", ids);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int permValue = reader.GetInt32(0);
                        // Stored numbers without a matching EnterprisePermission member are
                        // dropped instead of being cast to an undefined value. The Contains check
                        // keeps the list free of repeats.
                        if (Enum.IsDefined(typeof(EnterprisePermission), permValue))
                        {
                            var item = (EnterprisePermission)permValue;
                            if (!permissions.Contains(item))
                            {
                                permissions.Add(item);
                            }
                        }
                    }
                }
            });

            // pageStart 0 and pageSize 0 make QueryPageData run only its COUNT query, so this is
            // an existence check: ActualCount is the number of sites whose admin group directly
            // contains the user.
            var sites = this.GetSitesForAdmin(userID, 0, 0, null, true, null);
            if (sites.ActualCount > 0)
            {
                permissions.Add(EnterprisePermission.CanAccessManagementConsole);
                permissions.Add(EnterprisePermission.AllowOrgchartSettings);
            }

            return permissions;
        }

        /// <summary>
        /// Returns the permissions stored directly for one group, without ancestor groups or site
        /// admin rights. A non-positive ID returns an empty list without a query.
        /// </summary>
        public List<EnterprisePermission> GetEnterprisePermissionsForUserGroup(int groupID)
        {
            var permissions = new List<EnterprisePermission>();
            if (groupID <= 0)
            {
                return permissions;
            }

            this.ExecuteCommand((cmd) =>
            {
                cmd.CommandText = string.Format("SELECT DISTINCT(Permission) FROM BCGroupPermission WHERE BCGroupID = {0}", groupID);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int permValue = reader.GetInt32(0);
                        if (Enum.IsDefined(typeof(EnterprisePermission), permValue))
                        {
                            var item = (EnterprisePermission)permValue;
                            if (!permissions.Contains(item))
                            {
                                permissions.Add(item);
                            }
                        }
                    }
                }
            });

            return permissions;
        }

        /// <summary>
        /// Replaces the group's permission set. One batch deletes all of the group's rows and
        /// inserts one row per item, so an empty list removes every permission of the group.
        /// </summary>
        public void UpdateEnterprisePermissionsForUserGroup(int groupID, List<EnterprisePermission> permissions)
        {
            this.ExecuteCommand((cmd) =>
            {
                StringBuilder commandTextBuilder = new StringBuilder();
                commandTextBuilder.AppendLine(string.Format("DELETE FROM BCGroupPermission WHERE BCGroupID = {0};", groupID));

                foreach (EnterprisePermission item in permissions)
                {
                    commandTextBuilder.AppendLine(string.Format("INSERT INTO BCGroupPermission (BCGroupID,Permission) VALUES ({0},{1});", groupID, (int)item));
                }

                cmd.CommandText = this.DaoFacade.WrapCommandText(commandTextBuilder.ToString());
                cmd.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Receives a sorting value already checked against BCUserColumnNames, or null, together
        /// with the raw name-and-unit filter, and returns one page of users.
        /// </summary>
        protected abstract EnterpriseUserCollection GetUsersFilteredAndSortedCore(int pageStart, int pageSize, string sorting, bool isAsc, string nameAndUnitFilter);

        #endregion Security

        #region Abstract Core Methods

        /// <summary>
        /// Maps the current row to an EnterpriseUser by column name. Column order in the SELECT
        /// does not matter, but every named column must be present, because GetOrdinal throws for a
        /// missing one. NULLs become defaults: -1 for IDs, empty strings, DateTime.MinValue for
        /// dates and false for flags. For example, a user with no manager gets ManagerID -1.
        /// </summary>
        protected EnterpriseUser ReadUserDataFromReader(IDataReader userReader)
        {
            const string _ID = "ID";
            const string _NAME = "NAME";
            const string _ORGUNIT = "ORGUNIT";
            const string _ACTIVE_USER = "ACTIVEUSER";
            const string _DATE_ADDED = "DATEADDED";
            const string _ADDED_BY_USER_ID = "ADDEDBYUSERID";
            const string _DATE_MODIFIED = "DATEMODIFIED";
            const string _MODIFIED_BY_USER_ID = "MODIFIEDBYUSERID";
            const string _MANAGER_ID = "MANAGERID";
            const string _EXT_USER = "EXTUSER";
            const string _EXT_KEY = "ExtKey";
            const string _EMAIL_ADRESS = "EmailAddress";
            const string _ADDRESS = "Address";
            const string _INITIALS = "Initials";
            const string _TITLE = "Title";
            const string _DISPLAY_NAME = "DisplayName";
            const string _DEFAULT_ACCOUNT = "DefaultAccountName";
            const string _SECURITY_TOKEN = "SecurityToken";
            const string _SECURITY_TOKEN_CREATED = "SecurityTokenCreated";
            const string _ALLOW_FORMS_AUTHENTICATION = "AllowFormsAuthentication";
            const string _LOCKED_USER = "LOCKEDUSER";

            int bcid = this.GetInt32(userReader, userReader.GetOrdinal(_ID), -1);
            string name = this.GetString(userReader, userReader.GetOrdinal(_NAME), string.Empty);
            string orgUnit = this.GetString(userReader, userReader.GetOrdinal(_ORGUNIT), string.Empty);
            bool active = this.GetBoolean(userReader, userReader.GetOrdinal(_ACTIVE_USER), false);

            DateTime creDate = this.GetDateTime(userReader, userReader.GetOrdinal(_DATE_ADDED), DateTime.MinValue);
            int creByUserID = this.GetInt32(userReader, userReader.GetOrdinal(_ADDED_BY_USER_ID), -1);

            DateTime modDate = this.GetDateTime(userReader, userReader.GetOrdinal(_DATE_MODIFIED), DateTime.MinValue);
            int modByUserID = this.GetInt32(userReader, userReader.GetOrdinal(_MODIFIED_BY_USER_ID), -1);

            int managerID = this.GetInt32(userReader, userReader.GetOrdinal(_MANAGER_ID), -1);
            bool isExternal = this.GetBoolean(userReader, userReader.GetOrdinal(_EXT_USER), false);
            string extKey = this.GetString(userReader, userReader.GetOrdinal(_EXT_KEY), string.Empty);
            string emailAddress = this.GetString(userReader, userReader.GetOrdinal(_EMAIL_ADRESS), string.Empty);
            string address = this.GetString(userReader, userReader.GetOrdinal(_ADDRESS), string.Empty);
            string initials = this.GetString(userReader, userReader.GetOrdinal(_INITIALS), string.Empty);
            string title = this.GetString(userReader, userReader.GetOrdinal(_TITLE), string.Empty);
            string displayName = this.GetString(userReader, userReader.GetOrdinal(_DISPLAY_NAME), string.Empty);
            // _Description is the class-level constant "Description", not one of the local names
            // above.
            string description = this.GetString(userReader, userReader.GetOrdinal(_Description), string.Empty);
            string defaultAccount = this.GetString(userReader, userReader.GetOrdinal(_DEFAULT_ACCOUNT), string.Empty);
            string securityToken = this.GetString(userReader, userReader.GetOrdinal(_SECURITY_TOKEN), string.Empty);
            var securityTokenCreated = this.GetDateTime(userReader, userReader.GetOrdinal(_SECURITY_TOKEN_CREATED), DateTime.MinValue);
            bool allowFormsAuthentication = this.GetBoolean(userReader, userReader.GetOrdinal(_ALLOW_FORMS_AUTHENTICATION), false);
            bool locked = this.GetBoolean(userReader, userReader.GetOrdinal(_LOCKED_USER), false);

            // HasSecurityToken is derived from the token text alone: any non-empty stored token
            // counts, whatever its age. ValidateSecurityToken checks the age separately.
            var user = new EnterpriseUser()
            {
                BCID = bcid,
                Active = active,
                Locked = locked,
                Name = name,
                OrganizationUnit = orgUnit,
                CreatedByUserID = creByUserID,
                CreationDate = creDate,
                ModificationDate = modDate,
                ModifiedByUserID = modByUserID,
                ManagerID = managerID,
                External = isExternal,
                ExternalKey = extKey,
                Address = address,
                Initials = initials,
                Title = title,
                DisplayName = displayName,
                Description = description,
                DefaultAccountName = defaultAccount,
                HasSecurityToken = !string.IsNullOrEmpty(securityToken),
                SecurityTokenCreated = securityTokenCreated,
                AllowFormsAuthentication = allowFormsAuthentication,
                SecurityToken = securityToken,
            };

            // Recebe o e-mail e aproveita para quebrar na lista baseado no ";".
            user.MailAdressen.AddRange(emailAddress.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));

            return user;
        }

        /// <summary>
        /// Maps a group row by column name. The queries that feed this reader select ID, NAME,
        /// DISPLAYNAME, DESCRIPTION, Everyone and SiteID, and each named column must be present
        /// because it is looked up with GetOrdinal.
        /// </summary>
        protected EnterpriseUserGroup ReadUserGroupDataFromReader(IDataReader groupReader)
        {
            const string _ID = "ID";
            const string _NAME = "NAME";
            const string _DISPLAY_NAME = "DISPLAYNAME";
            const string _EVERYONE = "Everyone";
            const string _SITEID = "SiteID";

            int bcid = this.GetInt32(groupReader, groupReader.GetOrdinal(_ID), -1);
            string name = this.GetString(groupReader, groupReader.GetOrdinal(_NAME), string.Empty);
            string displayName = this.GetString(groupReader, groupReader.GetOrdinal(_DISPLAY_NAME), string.Empty);
            string description = this.GetString(groupReader, groupReader.GetOrdinal(_Description), string.Empty);
            bool isEveryone = this.GetBoolean(groupReader, groupReader.GetOrdinal(_EVERYONE), false);
            int groupSiteID = this.GetInt32(groupReader, groupReader.GetOrdinal(_SITEID), -1);

            var group = new EnterpriseUserGroup()
            {
                BCID = bcid,
                Description = description,
                Name = name,
                DisplayName = displayName,
                Everyone = isEveryone
            };

            return group;
        }

        /// <summary>
        /// Maps a BCUserAcountMap row to a WinIdentityInfo; a NULL SID or account name becomes an
        /// empty string.
        /// </summary>
        protected WinIdentityInfo ReadUserAccountDataFromReader(IDataReader userReader)
        {
            const string _SID = "SID";
            const string _AccountName = "AccountName";

            string sid = this.GetString(userReader, userReader.GetOrdinal(_SID), string.Empty);
            string name = this.GetString(userReader, userReader.GetOrdinal(_AccountName), string.Empty);

            return new WinIdentityInfo() { Sid = sid, Name = name };
        }
        #endregion Helpers

        #region Security Token

        /// <summary>
        /// A token is valid only when exactly one row matches the user ID and the token text with
        /// AllowFormsAuthentication = 1. With a positive lifetime, the token must also be newer
        /// than UtcNow minus the lifetime: at 12:00 UTC with 30 minutes, a token stored at 11:45
        /// passes and one stored at 11:20 fails. A zero or negative lifetime disables expiry. Blank
        /// tokens and database errors return false.
        /// </summary>
        public bool ValidateSecurityToken(int userID, string securityToken, int tokenLifetimeMinutes)
        {
            if (string.IsNullOrWhiteSpace(securityToken)) return false;

            try
            {
                bool isValid = false;

                this.ExecuteCommand((command) =>
                {
                    if (tokenLifetimeMinutes > 0)
                    {
                        // UTC is used because StoreSecurityToken stamps SecurityTokenCreated with
                        // DateTime.UtcNow; comparing against local time would shift the window by
                        // the server's offset.
                        var dtLimit = DateTime.UtcNow.AddMinutes(0 - tokenLifetimeMinutes);
                        command.CommandText = string.Format("SELECT count(*) FROM BCUser WHERE ID={0} AND AllowFormsAuthentication=1 AND SecurityToken={1} AND SecurityTokenCreated>{2}",
                                                                    this.AddParameterWithValue(command, "uidParam", userID),
                                                                    this.AddParameterWithValue(command, "tokenParam", securityToken),
                                                                    this.AddParameterWithValue(command, "dtParam", dtLimit));
                    }
                    else
                    {
                        // Here {1} comes before {0} in the text. The placeholders still map to the
                        // user and token parameters in argument order; only their position in the
                        // WHERE clause differs.
                        command.CommandText = string.Format("SELECT count(*) FROM BCUser WHERE (SecurityToken={1} AND ID={0} AND AllowFormsAuthentication=1)",
                                                                    this.AddParameterWithValue(command, "uidParam", userID),
                                                                    this.AddParameterWithValue(command, "tokenParam", securityToken));
                    }

                    isValid = (Convert.ToInt32(command.ExecuteScalar()) == 1);
                });

                return isValid;
            }
            catch (Exception e)
            {
                LogFacade.WriteError(e, LogCategory.Security);
            }

            return false;
        }

        /// <summary>
        /// Stores the token with the current UTC time as its creation stamp, replacing any previous
        /// token of the user. Appending string.Empty turns a null token into an empty string.
        /// Errors are logged and reported as false.
        /// </summary>
        public bool StoreSecurityToken(int userID, string securityToken)
        {
            try
            {
                this.ExecuteCommand((command) =>
                {
                    command.CommandText = String.Format("UPDATE BCUser SET SecurityToken={0},SecurityTokenCreated={1} WHERE ID={2}", this.AddParameterWithValue(command, "tokenParam", securityToken + string.Empty), this.AddParameterWithValue(command, "tdParam", DateTime.UtcNow), this.AddParameterWithValue(command, "uidParam", userID));
                    command.ExecuteNonQuery();
                });

                return true;
            }
            catch (Exception e)
            {
                LogFacade.WriteError(e, LogCategory.Security);
            }

            return false;
        }

        /// <summary>
        /// Clears the token of one user, of every direct member of a group, or both, on one
        /// connection. A non-positive ID skips that part, so with both IDs non-positive nothing
        /// runs and true is still returned. Members reached only through subgroups are unaffected,
        /// because the subquery reads BCGroupUsers alone.
        /// </summary>
        public bool ClearSecurityToken(int userID, int groupID)
        {
            try
            {
                using (IDbConnection connection = this.CreateAndOpenDbConnection())
                {
                    if (userID > 0)
                    {
                        using (IDbCommand command = this.CreateDbCommand(connection))
                        {
                            // Atualiza usuario
                            command.CommandText = string.Format("UPDATE BCUser SET SecurityToken=NULL,SecurityTokenCreated=NULL WHERE ID={0}",
                                                                                                                    this.AddParameterWithValue(command, "uidParam", userID));
                            command.ExecuteNonQuery();
                        }
                    }

                    if (groupID > 0)
                    {
                        using (IDbCommand command = this.CreateDbCommand(connection))
                        {
                            // Atualiza todos os usuarios de um grupo
                            command.CommandText = string.Format("UPDATE BCUser SET SecurityToken=NULL,SecurityTokenCreated=NULL WHERE ID IN (SELECT BCUserID FROM BCGroupUsers WHERE BCGroupID={0})",
                                                                                                                         this.AddParameterWithValue(command, "gidParam", groupID));
                            command.ExecuteNonQuery();
                        }
                    }

                    connection.Close();
                }

                return true;
            }
            catch (Exception e)
            {
                LogFacade.WriteError(e, LogCategory.Security);
            }

            return false;
        }

        /// <summary>
        /// Clears the tokens of every user, so every later ValidateSecurityToken call fails until
        /// new tokens are stored. Errors are logged and reported as false.
        /// </summary>
        public bool ClearSecurityAllTokens()
        {
            try
            {
                this.ExecuteCommand((command) =>
                {
                    // Atualiza todos os usuários
                    command.CommandText = "UPDATE BCUser SET SecurityToken=NULL,SecurityTokenCreated=NULL";
                    command.ExecuteNonQuery();
                });

                return true;
            }
            catch (Exception e)
            {
                LogFacade.WriteError(e, LogCategory.Security);
            }

            return false;
        }

        /// <summary>
        /// Sets AllowFormsAuthentication for one user, for every direct member of a group, or both,
        /// with the same skip rules as ClearSecurityToken. Errors are logged and the method returns
        /// normally. Turning the flag off also makes ValidateSecurityToken reject existing tokens,
        /// since that check requires the flag to be 1.
        /// </summary>
        public void EnableFormsAuthentication(int userID, int groupID, bool enable)
        {
            try
            {
                using (IDbConnection connection = this.CreateAndOpenDbConnection())
                {
                    if (userID > 0)
                    {
                        using (IDbCommand command = this.CreateDbCommand(connection))
                        {
                            // Atualiza usuario
                            command.CommandText = string.Format("UPDATE BCUser SET AllowFormsAuthentication={0} WHERE ID={1}",
                                                                                                                     this.AddParameterWithValue(command, "enableParam", enable),
                                                                                                                     this.AddParameterWithValue(command, "uidParam", userID));
                            command.ExecuteNonQuery();
                        }
                    }

                    if (groupID > 0)
                    {
                        using (IDbCommand command = this.CreateDbCommand(connection))
                        {
                            // Atualiza todos os usuarios de um grupo
                            command.CommandText = string.Format("UPDATE BCUser SET AllowFormsAuthentication={0} WHERE ID IN (SELECT BCUserID FROM BCGroupUsers WHERE BCGroupID={1})",
                                                                                                         this.AddParameterWithValue(command, "enable", enable),
                                                                                                         this.AddParameterWithValue(command, "gid", groupID));
                            command.ExecuteNonQuery();
                        }
                    }

                    connection.Close();
                }
            }
            catch (Exception e)
            {
                LogFacade.WriteError(e, LogCategory.Security);
            }
        }

        #endregion Security Token

        #region SQLUtils

        /// <summary>
        /// Returns the ID of the user whose NAME equals userName, or -1 when there is none. Callers
        /// test this -1 sentinel with &gt; 0 or &lt;= 0.
        /// </summary>
        protected int GetUserIDFromName(string userName)
        {
            int result = -1;

            this.ExecuteCommand((command) =>
            {
                var userNameParam = this.AddParameterWithValue(command, _Name, userName);
                command.CommandText = string.Format("SELECT ID FROM BCUSER WHERE NAME={0}", userNameParam);

                var found = command.ExecuteScalar();
                if (found != null && found != DBNull.Value)
                {
                    result = Convert.ToInt32(found);
                }
            });

            return result;
        }

        /// <summary>
        /// Returns the ID of the group whose NAME equals groupName, or -1 when there is none; the
        /// create and lookup methods above branch on this sentinel.
        /// </summary>
        protected int GetGroupIDFromName(string groupName)
        {
            int result = -1;

            this.ExecuteCommand((command) =>
            {
                var groupNameParam = this.AddParameterWithValue(command, _Name, groupName);
                command.CommandText = string.Format("SELECT ID FROM BCGROUP WHERE NAME={0}", groupNameParam);

                var found = command.ExecuteScalar();
                if (found != null && found != DBNull.Value)
                {
                    result = Convert.ToInt32(found);
                }
            });

            return result;
        }

        /// <summary>
        /// Writes the name, display name and description. A null display name or description is
        /// stored as an empty string, while the Everyone flag and SiteID are not part of this
        /// update.
        /// </summary>
        protected void UpdateGroupCore(int bcGroupID, EnterpriseUserGroup group)
        {
            this.ExecuteCommand((command) =>
            {
                string pid = this.AddParameterWithValue(command, "GPID", bcGroupID);
                string pname = this.AddParameterWithValue(command, "GNAME", group.Name);
                string pdispname = this.AddParameterWithValue(command, "GDISPNAME", group.DisplayName + string.Empty);
                string pdesc = this.AddParameterWithValue(command, "GDESC", group.Description + string.Empty);
                command.CommandText = string.Format(" UPDATE BCGroup SET NAME={0}, DISPLAYNAME={1}, DESCRIPTION={2} WHERE ID={3} ", pname, pdispname, pdesc, pid);
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Sets SiteID on a list of groups, or clears it to NULL when SiteID is zero or negative.
        /// Each ID gets its own parameter (IDPrm0, IDPrm1, ...). The Select is lazy, so the
        /// parameters are added to cmd only when String.Join enumerates it; enumerating ids a
        /// second time would add them again.
        /// </summary>
        protected void UpdateSiteForGroupsCore(DbQueryScope scope, List<int> groupIDColl, int SiteID)
        {
            using (var cmd = scope.CreateCommand())
            {
                var ids = groupIDColl.Select((x, indx) => this.AddParameterWithValue(cmd, _ID + "Prm" + indx, x));
                var idString = String.Join(", ", ids);
                var siteParam = this.AddParameterWithValue(cmd, "GSITEID", (SiteID > 0) ? SiteID : (object)null);
                cmd.CommandText = "UPDATE BCGroup SET SITEID = " + siteParam + " WHERE ID IN (" + idString + ")";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Shortens a delimited list to fit maxLen without leaving a cut-off entry. If the
        /// character just past the limit is a delimiter, the cut falls on a boundary; otherwise the
        /// text is cut at maxLen and then back to the last delimiter. With maxLen 5, 'aa;bbb;cc'
        /// has 'b' at index 5, so 'aa;bb' becomes 'aa'. With maxLen 6, index 6 is ';', so 'aa;bbb'
        /// is kept. Without an earlier delimiter, the hard cut stays.
        /// </summary>
        internal static string _CheckEmailAddressLength(string adresses, int maxLen = 255, char delimiter = ';')
        {
            string result = adresses;
            if (!string.IsNullOrEmpty(result) && (result.Length > maxLen))
            {
                // Vamos quebrar em 255 caracteres maximo para caber no campo:
                bool needsAdjust = (result[maxLen] != delimiter);

                result = result.Substring(0, maxLen);
                if (needsAdjust)
                {
                    int trim = result.LastIndexOf(delimiter);
                    if (trim > 0)
                    {
                        result = result.Substring(0, trim);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the editable profile fields of an existing user inside the caller's scope. A null
        /// MailAdressen is replaced on the caller's object before use. DateModified gets the
        /// current UTC time, and an updateByID or ManagerID that is not positive is written as
        /// NULL. DefaultAccountName, the token columns and AllowFormsAuthentication are not changed
        /// here.
        /// </summary>
        protected void UpdateUserCore(DbQueryScope scope, int bcid, EnterpriseUser user, int updateByID)
        {
            if (user.MailAdressen == null) user.MailAdressen = new List<string>();

            using (var command = scope.CreateCommand())
            {
                string pid = this.AddParameterWithValue(command, "USERID", bcid);
                string pname = this.AddParameterWithValue(command, "USERNAME", user.Name);
                string porg = this.AddParameterWithValue(command, "ORGUNIT", user.OrganizationUnit + string.Empty);
                // Addresses are joined with ';' and then shortened at an address boundary to at
                // most 255 characters by _CheckEmailAddressLength.
                string email = _CheckEmailAddressLength(string.Join(";", user.MailAdressen.ToArray()));
                string pemail = this.AddParameterWithValue(command, "UEMAILADDRESS", email);
                string paddress = this.AddParameterWithValue(command, "Address", user.Address + string.Empty);
                string pinits = this.AddParameterWithValue(command, "Initials", user.Initials + string.Empty);
                string ptitle = this.AddParameterWithValue(command, "Title", user.Title + string.Empty);
                string pdispname = this.AddParameterWithValue(command, "DisplayName", user.DisplayName + string.Empty);
                string pdesc = this.AddParameterWithValue(command, _Description, user.Description + string.Empty);

                string pactive = this.AddParameterWithValue(command, "ACTIVEUSER", user.Active);
                string pmoddt = this.AddParameterWithValue(command, "MODIFYDATE", DateTime.UtcNow);
                string pmodby = this.AddParameterWithValue(command, "MODIFIEDBYID", ((updateByID > 0) ? updateByID : ((object)System.DBNull.Value)));
                string pmanid = this.AddParameterWithValue(command, "MANAGERID", (user.ManagerID > 0) ? user.ManagerID : ((object)System.DBNull.Value));
                string pexternal = this.AddParameterWithValue(command, "EXTUSER", user.External);
                string pextkey = this.AddParameterWithValue(command, "ExtKey", user.ExternalKey + string.Empty);
                string locked = this.AddParameterWithValue(command, "LOCKEDUSER", user.Locked);

                command.CommandText = string.Format(" UPDATE BCUser SET NAME = {0}, OrgUnit = {1}, ActiveUser ={2}, DateModified = {3} ,  ModifiedByUserID = {4}, ManagerID = {5}, ExtUser = {6}, ExtKey = {7}, EmailAddress = {8},   Address = {9}, Initials = {10} , Title = {11}, DisplayName = {12} , Description = {13}, LockedUser ={14} WHERE ID =  {15}",
                                                                    pname, porg, pactive, pmoddt, pmodby, pmanid, pexternal, pextkey, pemail, paddress, pinits, ptitle, pdispname, pdesc, locked, pid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Delegates to LoadUserIDForWID; -1 means the identity is not mapped to any user.
        /// </summary>
        protected int GetRegisteredUserForWIDCore(WinIdentityInfo wid)
        {
            return this.LoadUserIDForWID(wid);
        }

        /// <summary>
        /// Collects the IDs of the groups the user belongs to directly. A customFilter that is not
        /// blank is appended as an extra AND condition, and it applies only to this direct query.
        /// With recursive true, the method then walks BCGroupHierarchy upward breadth first, adding
        /// each parent of the current frontier that is not yet known.
        /// </summary>
        protected List<int> GetGroupIDsForUserCore(int userID, bool recursive, string customFilter = null)
        {
            var idColl = new List<int>();

            using (var connection = this.CreateAndOpenDbConnection())
            {
                using (var command = this.CreateDbCommand(connection))
                {
                    var pUserID = this.AddParameterWithValue(command, "BCUSERID", userID);

                    string extraClause = string.Format("SELECT BCGroup.ID FROM BCGroup INNER JOIN BCGroupUsers ON BCGroupUsers.BCGroupID = BCGroup.ID WHERE BCGroupUsers.BCUserID = {0} ", pUserID);
                    if (!string.IsNullOrWhiteSpace(customFilter))
                    {
                        extraClause += string.Format(" AND {0} ", customFilter);
                    }
                    command.CommandText = extraClause;

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int bcid = this.GetInt32(reader, 0, -1);
                            idColl.Add(bcid);
                        }
                    }

                    // The Contains check doubles as a visited set, so a cycle ends the walk.
                    // Example: user in group 5 with links (parent 2, child 5), (1, 2) and (5, 1).
                    // Round one finds 2, round two finds 1, and round three finds 5, which is
                    // already known. The frontier is then empty, and the result is 5, 2, 1.
                    if (recursive)
                    {
                        var currentIDS = new List<int>();
                        currentIDS.AddRange(idColl);

                        while (currentIDS.Count > 0)
                        {
                            var subGroupIDS = new List<int>();
                            using (var subcommand = this.CreateDbCommand(connection))
                            {
                                subcommand.CommandType = CommandType.Text;
                                // The loop condition ensures currentIDS is never empty here, so
                                // the IN list always has at least one ID; the IDs are integers
                                // read from the database and joined as literals.
                                subcommand.CommandText = string.Format("SELECT BCGroupID FROM BCGroupHierarchy WHERE SubGroupID IN ({0})", string.Join(",", currentIDS.ToArray()));
                                using (var reader = subcommand.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        int bcid = this.GetInt32(reader, 0, -1);

                                        if (!idColl.Contains(bcid))
                                        {
                                            subGroupIDS.Add(bcid);
                                            idColl.Add(bcid);
                                        }
                                    }
                                }
                            }

                            currentIDS.Clear();
                            currentIDS.AddRange(subGroupIDS);
                        }
                    }
                }
            }

            return idColl;
        }

        /// <summary>
        /// Loads groups for a list of IDs in one query after removing duplicates. Null or empty
        /// input returns an empty list without touching the database, and the result follows
        /// database row order.
        /// </summary>
        protected List<EnterpriseUserGroup> LoadGroupsByID(List<int> idColl)
        {
            var groups = new List<EnterpriseUserGroup>();

            if ((idColl != null) && (idColl.Count > 0))
            {
                idColl = idColl.Distinct().ToList();
                var idString = string.Join(",", idColl.ToArray());
                this.ExecuteCommand((command) =>
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = string.Format("SELECT ID, NAME, DISPLAYNAME, DESCRIPTION, Everyone, SiteID FROM BCGroup WHERE ID IN ( {0} )", idString.ToString());
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var item = this.ReadUserGroupDataFromReader(reader);
                            groups.Add(item);
                        }
                    }
                });
            }

            return groups;
        }

        /// <summary>
        /// Changes group membership in one transaction on its own connection. Nothing runs when
        /// there are no IDs and removeExistingMembers is false.
        /// </summary>
        protected void UpdateMembersForGroupCore(int bcGroupID, int[] userIDColl, bool removeExistingMembers)
        {
            if (((userIDColl != null) && (userIDColl.Length > 0)) || removeExistingMembers)
            {
                using (var conection = this.CreateAndOpenDbConnection())
                {
                    using (var transaction = conection.BeginTransaction())
                    {
                        // When replacing, the group is emptied first, so users missing from
                        // userIDColl drop out of it.
                        if (removeExistingMembers) //Primeiro remover todos
                        {
                            using (IDbCommand delCommand = this.CreateDbCommand(conection, transaction))
                            {
                                delCommand.CommandText = string.Format("DELETE FROM BCGroupUsers WHERE BCGroupID={0}", bcGroupID);
                                delCommand.ExecuteNonQuery();
                            }
                        }
                        if ((userIDColl != null) && (userIDColl.Length > 0))
                        {
                            // IDs are handled in batches of 100 so that each IN list and INSERT
                            // batch stays bounded: 250 IDs become batches starting at 0, 100 and
                            // 200, with 100, 100 and 50 items. Within a batch the pairs are first
                            // deleted and then inserted, so IDs that are already members do not
                            // end up with duplicate rows.
                            int batchSize = 100;
                            int idx = 0;

                            while (idx < userIDColl.Length)
                            {
                                // Skip/Take is lazy and is enumerated twice, once for the IN list
                                // and once for the inserts. Both passes see the same slice because
                                // they read the same array.
                                var itemsToProcess = userIDColl.AsEnumerable().Skip(idx).Take(batchSize);
                                var itemsToProcessString = string.Join(",", itemsToProcess.Select(p => p.ToString()).ToArray());

                                //Remover existentes
                                using (var delCommand = this.CreateDbCommand(conection, transaction))
                                {
                                    delCommand.CommandText = string.Format("DELETE FROM BCGroupUsers WHERE BCGroupID={0} AND BCUserID IN ({1}) ", bcGroupID, itemsToProcessString);
                                    delCommand.ExecuteNonQuery();
                                }

                                //Para depois inserir todos os novos...
                                using (var insCommand = this.CreateDbCommand(conection, transaction))
                                {
                                    StringBuilder sqlBd = new StringBuilder();

                                    foreach (int userID in itemsToProcess)
                                    {
                                        sqlBd.AppendFormat(" INSERT INTO BCGroupUsers (BCGroupID,BCUserID) VALUES ({0},{1}); ", bcGroupID, userID);
                                    }

                                    insCommand.CommandText = this.DaoFacade.WrapCommandText(sqlBd.ToString());
                                    insCommand.ExecuteNonQuery();
                                }

                                idx += batchSize;
                            }
                        }

                        // Commit comes after every batch, so changes from earlier batches are not
                        // committed if a later batch throws.
                        transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// A null or empty userIDColl is a no-op; otherwise the IDs are joined as integer literals
        /// into a single DELETE. Unlike RemoveUsersFromGroup, this method does not check for the
        /// Everyone group.
        /// </summary>
        protected void RemoveUsersFromGroupCore(int groupID, List<int> userIDColl)
        {
            if ((userIDColl != null) && (userIDColl.Count > 0))
            {
                var ids = string.Join(",", userIDColl.Select(p => p.ToString()).ToArray());
                this.ExecuteCommand((cmd) =>
                {
                    cmd.CommandText = string.Format(" DELETE FROM BCGroupUsers WHERE BCGroupID={0} AND BCUserID IN ({1})", groupID, ids);
                    cmd.ExecuteNonQuery();
                });
            }
        }

        /// <summary>
        /// Replaces a user's account mappings inside the caller's scope. A non-positive user ID
        /// returns without changes. Every account is checked against the existing mappings first,
        /// and an account mapped to a different user aborts the whole call with an exception before
        /// anything is deleted.
        /// </summary>
        protected void UpdateAssociatedAccountsCore(DbQueryScope scope, int bcUserID, List<WinIdentityInfo> accounts)
        {
            if (bcUserID <= 0) return;

            foreach (var acct in accounts)
            {
                var registered = this.GetRegisteredUserForWIDCore(acct);
                if ((registered > 0) && (registered != bcUserID))
                {
                    var userRegisteredFor = this.GetUserByID(registered);
                    throw new Exception(string.Format("The account '{0}' is already registered for user '{1}'", acct.Name, userRegisteredFor.Name));
                }
            }

            // The last account in the list becomes DefaultAccountName. An empty list deletes all
            // mappings and stores an empty default.
            var bestName = ((accounts.Count > 0) ? accounts.Last().Name : string.Empty);

            using (var command = scope.CreateCommand())
            {
                string pUserID = this.AddParameterWithValue(command, "USERIDPARAM", bcUserID);
                // All existing mappings of the user are deleted first, so the inserts below define
                // the complete list.
                command.CommandText = string.Format("DELETE FROM BCUserAcountMap WHERE BCUserID = {0} ", pUserID);

                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();
            }

            // Accounts are inserted in list order, with Prior numbered from 1: for [A, B], A gets
            // 1, B gets 2, and B is the default name. The Prior column name is passed through
            // WrapDBEntityName.
            int idx = 0;
            foreach (var ntAcct in accounts)
            {
                using (var command = scope.CreateCommand())
                {
                    idx++;
                    string pUserID = this.AddParameterWithValue(command, "USERIDPARAM", bcUserID);
                    string pSidStr = this.AddParameterWithValue(command, string.Format("SIDSTR_{0}", idx), ntAcct.Sid);
                    string pAccStr = this.AddParameterWithValue(command, string.Format("ACCSTR_{0}", idx), ntAcct.Name);
                    string pPrio = this.AddParameterWithValue(command, string.Format("PRIO_{0}", idx), idx);

                    command.CommandText = string.Format(" INSERT INTO BCUserAcountMap (BCUserID, SID, AccountName, {4}) VALUES ( {0}, {1}, {2}, {3} ) ",
                                                                                                pUserID, pSidStr, pAccStr, pPrio, this.WrapDBEntityName("Prior"));

                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
            }

            using (var command = scope.CreateCommand())
            {
                string pUserID = this.AddParameterWithValue(command, "USERIDPARAM", bcUserID);
                string pBestAccName = this.AddParameterWithValue(command, "DEFACCNAME", bestName);
                command.CommandText = string.Format(" UPDATE BCUser SET DefaultAccountName= {0} WHERE ID= {1} ", pBestAccName, pUserID);

                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Deletes a group's dependent rows before the group itself: QualeRexProfilePermission
        /// rows, group permissions, memberships, and hierarchy links where the group is either
        /// parent or child. The BCGroup row goes last. Sites that name the group in UserGroupID or
        /// AdminGroupID are not updated here; DeleteSite clears those references before calling
        /// this.
        /// </summary>
        protected void DeleteGroupCore(DbQueryScope scope, int bcGroupID)
        {
            using (var command = scope.CreateCommand())
            {
                string p_bcGPID = this.AddParameterWithValue(command, "GPUIDPARAM", bcGroupID);

                StringBuilder commandTextBuilder = new StringBuilder();
                commandTextBuilder.AppendFormat("DELETE FROM QualeRexProfilePermission WHERE GroupID = {0}; ", p_bcGPID);
                commandTextBuilder.AppendFormat("DELETE FROM BCGroupPermission WHERE BCGroupID = {0}; ", p_bcGPID);
                commandTextBuilder.AppendFormat("DELETE FROM BCGroupUsers WHERE BCGroupID = {0}; ", p_bcGPID);
                commandTextBuilder.AppendFormat("DELETE FROM BCGroupHierarchy WHERE  ( BCGroupID = {0} OR SubGroupID = {0}); ", p_bcGPID);
                commandTextBuilder.AppendFormat("DELETE FROM BCGroup WHERE ID = {0}; ", p_bcGPID);

                command.CommandText = this.DaoFacade.WrapCommandText(commandTextBuilder.ToString());
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns null when no user has the ID.
        /// </summary>
        protected EnterpriseUser GetUserByIDCore(int bcUserid)
        {
            return LoadUsersByID(new List<int>() { bcUserid }).FirstOrDefault();
        }

        /// <summary>
        /// Returns null when no group has the ID.
        /// </summary>
        protected EnterpriseUserGroup GetGroupByIDCore(int bcGroupID)
        {
            return LoadGroupsByID(new List<int>() { bcGroupID }).FirstOrDefault();
        }

        #endregion SQLUtils

        #region SyncUtils

        /// <summary>
        /// Deletes by name only, through a parameter, so names containing quotes are matched
        /// literally.
        /// </summary>
        protected void RemoveSyncConfigurationCore(UserSyncConfiguration userConfig)
        {
            this.ExecuteCommand((command) =>
            {
                var pName = this.AddParameterWithValue(command, "SyncName", userConfig.Name);
                command.CommandText = string.Format(" DELETE FROM BCDirectorySyncConfig Where BCDirectorySyncConfig.NAME = {0} ", pName);
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Reads the columns by position, so the index sequence must match the SELECT list: 0 Name,
        /// 1 ADServer, 2 ADUserName, 3 ADPassword, 4 SyncKind, 5 RenameDuplicate, 6 GroupMapData, 7
        /// ConfigData, 8 FieldMapData.
        /// </summary>
        protected List<UserSyncConfiguration> GetSyncConfigurationsCore()
        {
            var resultColl = new List<UserSyncConfiguration>();

            this.ExecuteCommand((command) =>
            {
                command.CommandText = "SELECT Name, ADServer, ADUserName, ADPassword, SyncKind, RenameDuplicate, GroupMapData, ConfigData, FieldMapData FROM BCDirectorySyncConfig";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        UserSyncConfiguration item = new UserSyncConfiguration()
                        {
                            ActiveDirectory = new FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory.MicrosoftDirectorySpecification(),
                            GroupMappings = new Collection<UserGroupMap>()
                        };

                        int idx = 0;
                        item.Name = this.GetString(reader, idx++, string.Empty);
                        item.ActiveDirectory.Server = this.GetString(reader, idx++, string.Empty);
                        item.ActiveDirectory.UserName = this.GetString(reader, idx++, string.Empty);
                        item.ActiveDirectory.UserPassword = this.GetString(reader, idx++, string.Empty);
                        // GroupOnlyOnInsert is the default passed to GetEnumValue;
                        // SaveSyncConfigurationCore writes this column as the enum name text.
                        item.Mode = GetEnumValue<UserSyncKind>(reader, idx++, UserSyncKind.GroupOnlyOnInsert);
                        item.RenameDuplicateAccounts = this.GetBoolean(reader, idx++, false);
                        // After RenameDuplicate, idx is 6, the GroupMapData column. Empty or NULL
                        // data leaves GroupMappings as the empty collection created above.
                        byte[] data = reader[idx] as byte[];
                        if ((data != null) && data.Length > 0)
                        {
                            var colData = SerializationHelper.DeserializeFromBytes<Collection<UserGroupMap>>(data);
                            if (colData != null)
                            {
                                foreach (var mitem in colData)
                                {
                                    item.GroupMappings.Add(mitem);
                                }
                            }
                        }
                        // The two increments move from GroupMapData past ConfigData to
                        // FieldMapData at index 8; ConfigData is selected but never read.
                        idx++;
                        idx++; // Old Filter...
                        data = reader[idx] as byte[];
                        if ((data != null) && data.Length > 0)
                        {
                            var colData = SerializationHelper.DeserializeFromBytes<Collection<FenveTor.EnterpriseService.Contracts.DataContracts.Tasks.UserFieldMap>>(data);
                            if (colData != null)
                            {
                                foreach (var mitem in colData)
                                {
                                    item.FieldMappings.Add(mitem);
                                }
                            }
                        }

                        resultColl.Add(item);
                    }
                }
            });

            return resultColl;
        }

        /// <summary>
        /// A null configuration is ignored. Otherwise the row with the same name is deleted and a
        /// new one is inserted, in two separate commands. Both mapping collections are serialized
        /// with SerializationHelper, matching the reader. ConfigData is not part of the INSERT.
        /// </summary>
        protected void SaveSyncConfigurationCore(UserSyncConfiguration userConfig)
        {
            if (userConfig != null)
            {
                this.RemoveSyncConfiguration(userConfig);
                this.ExecuteCommand((command) =>
                {
                    var pName = this.AddParameterWithValue(command, "NameParam", userConfig.Name);
                    var pADServer = this.AddParameterWithValue(command, "ADServerParam", userConfig.ActiveDirectory.Server);
                    var pADName = this.AddParameterWithValue(command, "ADUserNameParam", userConfig.ActiveDirectory.UserName);
                    var pADPwsd = this.AddParameterWithValue(command, "ADUserPasswordParam", userConfig.ActiveDirectory.UserPassword);
                    // Mode is stored as its enum name text, which GetSyncConfigurationsCore reads
                    // back through GetEnumValue.
                    var pADMode = this.AddParameterWithValue(command, "ModeParam", userConfig.Mode.ToString());
                    var pRename = this.AddParameterWithValue(command, "DuplicateParam", userConfig.RenameDuplicateAccounts);
                    var pMapData = this.AddParameterWithValue(command, "MapDataParam", SerializationHelper.SerializeToBytes<Collection<UserGroupMap>>(userConfig.GroupMappings));
                    var pFieldMapData = this.AddParameterWithValue(command, "FieldMapDataParam", SerializationHelper.SerializeToBytes<Collection<FenveTor.EnterpriseService.Contracts.DataContracts.Tasks.UserFieldMap>>(userConfig.FieldMappings));

                    command.CommandText = string.Format(" INSERT INTO BCDirectorySyncConfig ( Name, ADServer, ADUserName, ADPassword, SyncKind, RenameDuplicate, GroupMapData, FieldMapData) VALUES (  {0} ,  {1},  {2},  {3},  {4},  {5},  {6}, {7} ) ",
                                                                                                   pName, pADServer, pADName, pADPwsd, pADMode, pRename, pMapData, pFieldMapData);
                    command.ExecuteNonQuery();

                });
            }
        }
        #endregion SyncUtils

        #region Core Methods

        /// <summary>
        /// Links subgroups under mainGroupID in one batch. Existing links for the same pairs are
        /// deleted first and then inserted again, so repeated calls do not create duplicate links.
        /// Null or empty lists do nothing.
        /// </summary>
        protected void AssignSubGroupsToGroupCore(int mainGroupID, List<int> subGroupIDColl)
        {
            if ((subGroupIDColl != null) && (subGroupIDColl.Count > 0))
            {
                var ids = string.Join(",", subGroupIDColl.Select(p => p.ToString()).ToArray());
                this.ExecuteCommand((cmd) =>
                {
                    StringBuilder commandTextBuilder = new StringBuilder();
                    commandTextBuilder.AppendFormat(" DELETE FROM BCGroupHierarchy WHERE BCGroupID={0} AND SubGroupID IN ({1}) ;", mainGroupID, ids);

                    int counter = 0;
                    foreach (var subGroupID in subGroupIDColl)
                    {
                        var pIDDbParm = this.AddParameterWithValue(cmd, string.Format("PARAM_USER_{0}", ++counter), subGroupID);
                        commandTextBuilder.AppendFormat(" INSERT INTO BCGroupHierarchy ( BCGroupID, SubGroupID ) VALUES ( {0}, {1} ); ", mainGroupID, pIDDbParm);
                    }

                    cmd.CommandText = this.DaoFacade.WrapCommandText(commandTextBuilder.ToString());
                    cmd.ExecuteNonQuery();
                });
            }
        }

        /// <summary>
        /// Returns direct children only, one level down. A customFilter that is not blank is
        /// appended as an extra AND condition on BCGroupHierarchy.
        /// </summary>
        protected List<EnterpriseUserGroup> GetSubGroupsForGroupCore(int groupID, string customFilter = "")
        {
            var ids = new List<int>();

            this.ExecuteCommand((command) =>
            {
                var pGroupID = this.AddParameterWithValue(command, "BCGROUPID", groupID);

                string extraClause = string.Format("SELECT SubGroupID FROM BCGroupHierarchy WHERE BCGroupID = {0} ", pGroupID);
                if (!string.IsNullOrWhiteSpace(customFilter))
                {
                    extraClause += string.Format(" AND {0} ", customFilter);
                }
                command.CommandText = extraClause;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int bcid = this.GetInt32(reader, 0, -1);
                        ids.Add(bcid);
                    }
                }
            });

            return LoadGroupsByID(ids);
        }

        /// <summary>
        /// Removes only the listed parent-child links of mainGroupID; null or empty lists do
        /// nothing.
        /// </summary>
        protected void RemoveSubGroupsFromGroupCore(int mainGroupID, List<int> subGroupIDColl)
        {
            if ((subGroupIDColl != null) && (subGroupIDColl.Count > 0))
            {
                var ids = string.Join(",", subGroupIDColl.Select(p => p.ToString()).ToArray());
                this.ExecuteCommand((cmd) =>
                {
                    cmd.CommandText = string.Format(" DELETE FROM BCGroupHierarchy WHERE BCGroupID={0} AND SubGroupID IN ({1})", mainGroupID, ids);
                    cmd.ExecuteNonQuery();
                });
            }
        }

        protected EnterpriseUserGroup GetEveryoneGroupCore()
        {
            EnterpriseUserGroup group = null;
            this.ExecuteCommand((c) =>
            {
                var condition = " SELECT ID, NAME, DISPLAYNAME, DESCRIPTION, Everyone, SiteID FROM BCGroup WHERE Everyone = 1 ";
                c.CommandText = condition;
                using (var reader = c.ExecuteReader())
                {
                    // Every matching row overwrites group, so if more than one row has Everyone =
                    // 1, the last one read is returned.
                    while (reader.Read())
                    {
                        group = this.ReadUserGroupDataFromReader(reader);
                    }
                }
            });

            return group;
        }

        protected EnterpriseUser GetUserByAccountNameCore(string accountName, string defaultDomainName)
        {
            var userName = GetUserNameFromAccountName(accountName);
            if (string.IsNullOrEmpty(GetDomainNameFromAccountName(accountName)) && !string.IsNullOrEmpty(defaultDomainName))
            {
                accountName = defaultDomainName + '\\' + userName;
            }

            int bcid = this.LoadUserIDForWID(new WinIdentityInfo() { Name = accountName });
            if (bcid <= 0)
            {
                LogFacade.WriteWarning("User account not found. " + accountName, LogCategory.Security);
            }

            return LoadUsersByID(new List<Int32>() { bcid }).FirstOrDefault();
        }

        /// <summary>
        /// Matches on the trimmed AccountName only, with a null name treated as an empty string. If
        /// several mappings share the name, the last row read wins; with none, the result stays -1.
        /// </summary>
        private int LoadUserIDForWID(WinIdentityInfo wid)
        {
            int userID = -1;

            this.ExecuteCommand((command) =>
            {
                command.CommandType = CommandType.Text;
                var pIdParam = this.AddParameterWithValue(command, "NAMEPARAM", (wid.Name + string.Empty).Trim());
                command.CommandText = string.Format(" SELECT BCUserID FROM BCUserAcountMap WHERE AccountName = {0}", pIdParam);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        userID = this.GetInt32(reader, 0, -1);
                    }
                }
            });

            return userID;
        }

        /// <summary>
        /// Loads users in one query after removing duplicate IDs; null or empty input returns an
        /// empty list. The column names selected here are the ones ReadUserDataFromReader looks up.
        /// </summary>
        protected List<EnterpriseUser> LoadUsersByID(List<int> idColl)
        {
            var users = new List<EnterpriseUser>();

            if ((idColl != null) && (idColl.Count > 0))
            {
                var idString = string.Join(",", idColl.Distinct().ToArray());

                this.ExecuteCommand((command) =>
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = string.Format(@"SELECT ID, NAME, ORGUNIT, ACTIVEUSER, DATEADDED, ADDEDBYUSERID, DATEMODIFIED, MODIFIEDBYUSERID,
MANAGERID, EXTUSER, ExtKey,
EmailAddress, EmailAddress, Address, Initials, Title, DisplayName, Description, DefaultAccountName,
SecurityToken, SecurityTokenCreated, AllowFormsAuthentication, LockedUser
FROM BCUSER WHERE ID IN ( {0} )", idString.ToString());

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var item = this.ReadUserDataFromReader(reader);
                            users.Add(item);
                        }
                    }
                });
            }

            return users;
        }

        /// <summary>
        /// With not false, lists the direct reports of userID. With not true, lists every other
        /// user, including users without a manager. Those users need the explicit IS NULL, because
        /// in SQL a comparison with NULL is never true. The set is returned unpaged, with
        /// ActualCount equal to the row count.
        /// </summary>
        public EnterpriseUserCollection GetSubordinates(int userID, bool not)
        {
            var userColl = new EnterpriseUserCollection() { ActualCount = 0 };

            this.ExecuteCommand((command) =>
            {
                command.CommandType = CommandType.Text;

                string sql = string.Format(@"SELECT ID, NAME, ORGUNIT, ACTIVEUSER, DATEADDED, ADDEDBYUSERID, DATEMODIFIED, MODIFIEDBYUSERID,
						MANAGERID, EXTUSER, ExtKey,
						EmailAddress, EmailAddress, Address, Initials, Title, DisplayName, Description, DefaultAccountName,
						SecurityToken, SecurityTokenCreated, AllowFormsAuthentication, LockedUser 
						FROM BCUSER ");

                string whereClause = "WHERE ";
                if (!not)
                {
                    whereClause += string.Format("MANAGERID = {0}", userID);
                }
                else
                {
                    whereClause += string.Format("MANAGERID <> {0} OR MANAGERID IS NULL", userID);
                }

                sql += whereClause;
                command.CommandText = sql;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var item = this.ReadUserDataFromReader(reader);
                        userColl.Items.Add(item);
                    }
                }
                userColl.ActualCount = userColl.Items.Count;
            });


            return userColl;
        }

        public EnterpriseUserInfoCollection GetUsersInfo(IList<string> userNames, EnterpriseUserState state)
        {
            return this.GetUsersInfoCore(userNames, state);
        }

        public EnterpriseUserInfoCollection GetGroupUsersInfo(int groupID, EnterpriseUserState state)
        {
            return this.GetGroupUsersInfoCore(groupID, state);
        }

        /// <summary>
        /// Runs caller-supplied SQL and maps each row to an EnterpriseUserInfo. The result must
        /// include NAME, DISPLAYNAME, EMailAddress and AccountName columns, and NULLs become empty
        /// strings. ActualCount equals the number of rows read.
        /// </summary>
        protected EnterpriseUserInfoCollection ExecuteGetUsersInfo(string commandText)
        {
            EnterpriseUserInfoCollection userInfoCollection = new EnterpriseUserInfoCollection();
            this.ExecuteCommand((command) =>
            {
                command.CommandType = CommandType.Text;
                command.CommandText = commandText;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        const string _Name = "NAME";
                        const string _DisplayName = "DISPLAYNAME";
                        const string _Email = "EMailAddress";
                        const string _Account = "AccountName";

                        var info = new FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUserInfo()
                        {
                            Name = this.GetString(reader, reader.GetOrdinal(_Name), string.Empty),
                            DisplayName = this.GetString(reader, reader.GetOrdinal(_DisplayName), string.Empty),
                            EMail = this.GetString(reader, reader.GetOrdinal(_Email), string.Empty),
                            Account = this.GetString(reader, reader.GetOrdinal(_Account), string.Empty),
                        };

                        userInfoCollection.Items.Add(info);
                    }

                    userInfoCollection.ActualCount = userInfoCollection.Items.Count;
                }
            });

            return userInfoCollection;
        }

        protected abstract EnterpriseUserCollection GetUsersCore(int pageStart, int pageSize, string nameFilter, int groupFilter);

        /// <summary>
        /// Sets only the manager and the modification stamp. A non-positive updateByUserID is
        /// written as NULL. managerID is passed on as the nullable value it arrives as, whereas
        /// UpdateUserCore writes NULL for non-positive manager IDs.
        /// </summary>
        public void SaveUserManager(int bcUserID, int? managerID, int updateByUserID)
        {
            this.ExecuteCommand((command) =>
            {
                string pDBBcUserId = this.AddParameterWithValue(command, "USERIDPARAM", bcUserID);
                string pDBManId = this.AddParameterWithValue(command, "MANAGERIDPARAM", managerID);
                string pDBModBy = this.AddParameterWithValue(command, "MODIFIEDBYID", ((updateByUserID > 0) ? updateByUserID : ((object)System.DBNull.Value)));
                string pDBModDate = this.AddParameterWithValue(command, "MODIFYDATE", DateTime.UtcNow);

                command.CommandText = string.Format(" UPDATE BCUser SET ManagerID= {0}, MODIFIEDBYUSERID = {1}, DateModified = {2} WHERE ID= {3} ", pDBManId, pDBModBy, pDBModDate, pDBBcUserId);
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// A group filter of -1 means no group restriction, as in GetUsers.
        /// </summary>
        public EnterpriseUserCollection GetFilteredUsers(int pageStart, int pageSize, string customFilter = null)
        {
            return this.GetFilteredUsersCore(pageStart, pageSize, customFilter, -1);
        }

        public EnterpriseUserGroupCollection GetFilteredGroups(int pageStart, int pageSize, string customFilter = null)
        {
            return GetFilteredGroupsCore(pageStart, pageSize, customFilter);
        }

        /// <summary>
        /// Unlike GetGroupsForUser, this first checks that the user exists and throws
        /// ArgumentException for an unknown ID. customFilter narrows only the direct memberships;
        /// inherited groups found through the hierarchy are added unfiltered.
        /// </summary>
        public List<EnterpriseUserGroup> GetFilteredGroupsForUser(int userID, bool recursive, string customFilter)
        {
            var usr = this.GetUserByID(userID);
            if (usr == null)
            {
                throw new ArgumentException("userID");
            }

            var idColl = this.GetGroupIDsForUserCore(userID, recursive, customFilter);
            return this.LoadGroupsByID(idColl);
        }

        protected abstract EnterpriseUserGroupCollection GetFilteredGroupsCore(int pageStart, int pageSize, string customFilter);

        protected abstract EnterpriseUserCollection GetFilteredUsersCore(int pageStart, int pageSize, string customFilter, int groupFilter, string orderBy = null);

        /// <summary>
        /// Same Core paging as GetFilteredUsers, with the real group ID in place of -1.
        /// </summary>
        public EnterpriseUserCollection GetFilteredUsersForGroup(int groupID, int pageStart, int pageSize, string customFilter = null)
        {
            return this.GetFilteredUsersCore(pageStart, pageSize, customFilter, groupID);
        }

        /// <summary>
        /// One level of child groups, narrowed by customFilter as an extra AND condition.
        /// </summary>
        public List<EnterpriseUserGroup> GetFilteredSubGroupsForGroup(int groupID, string customFilter)
        {
            return this.GetSubGroupsForGroupCore(groupID, customFilter);
        }

        #endregion Core Methods

        #region Sites

        /// <summary>
        /// Pages through BCSite: the total matching count goes into ActualCount and one page into
        /// Items. nameFilter becomes a LIKE '%text%' parameter. Sorting must equal one entry of
        /// BCSiteColumnNames, ignoring case; otherwise the list is ordered by Name.
        /// </summary>
        public EnterpriseSiteCollection GetSites(int pageStart, int pageSize, string sorting, bool isAsc, string nameFilter = null)
        {
            var siteColl = new EnterpriseSiteCollection();
            siteColl.ActualCount = QueryPageData(
                x => _ID + ", " + _Name + ", " + _Description + ", " + _UserGroupID + ", " + _AdminGroupID,
                x => _Sites,
                (cmd) =>
                {
                    var condition = new StringBuilder();
                    if (!string.IsNullOrWhiteSpace(nameFilter))
                    {
                        var pFltrName = this.AddParameterWithValue(cmd, "SearchNamePrm", "%" + nameFilter + "%");
                        condition.Append(_Name + " like " + pFltrName);
                    }

                    return condition.ToString();
                },
                cmd =>
                {
                    if (String.IsNullOrEmpty(sorting) || !IsSortColumn(sorting, BCSiteColumnNames))
                    {
                        return (_Name);
                    }

                    var orderDirection = isAsc ? "ASC" : "DESC";
                    return sorting + " " + orderDirection;
                },
                pageStart,
                pageSize,
                x =>
                {
                    siteColl.Items.Add(ReadSiteDataFromReader(x));
                }
            );


            return siteColl;
        }

        public EnterpriseSite GetSiteByID(int siteID)
        {
            return LoadSitesByID(new List<int>() { siteID }).FirstOrDefault();
        }

        /// <summary>
        /// Returns the first site with exactly this name, or null; the break ignores any further
        /// rows.
        /// </summary>
        public EnterpriseSite GetSiteByName(string name)
        {
            EnterpriseSite site = null;
            this.ExecuteCommand((command) =>
            {
                var pName = this.AddParameterWithValue(command, "NamePrm", name);

                command.CommandType = CommandType.Text;
                command.CommandText = "SELECT ID, Name, Description, UserGroupID, AdminGroupID FROM BCSite WHERE Name = " + pName;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        site = ReadSiteDataFromReader(reader);
                        break;
                    }
                }
            });

            return site;
        }

        /// <summary>
        /// Pages through the groups attached to the site through their SiteID column, with the same
        /// filter and sort rules as GetSites but checked against BCGroupColumnNames. A pageSize of
        /// -1 returns all matching groups, which DeleteSite and RemoveGroupsFromSite rely on.
        /// </summary>
        public EnterpriseUserGroupCollection GetSiteGroups(
            int siteID,
            int pageStart,
            int pageSize,
            string sorting = null,
            bool isAsc = true,
            string nameFilter = null)
        {
            var groupColl = new EnterpriseUserGroupCollection();
            groupColl.ActualCount = QueryPageData(
                x => "ID, NAME, DISPLAYNAME, DESCRIPTION, Everyone, SiteID",
                x => "BCGroup",
                (cmd) =>
                {
                    var condition = new StringBuilder();
                    if (!string.IsNullOrWhiteSpace(nameFilter))
                    {
                        var pFltrName = this.AddParameterWithValue(cmd, "SearchNamePrm", "%" + nameFilter + "%");
                        // The trailing AND is appended here because the SiteID condition follows
                        // in every case.
                        condition.Append(_Name + " like " + pFltrName + " AND ");
                    }

                    var pSiteID = this.AddParameterWithValue(cmd, "SiteIDPrm", siteID);

                    condition.Append("SiteID = " + pSiteID);

                    return condition.ToString();
                },
                cmd =>
                {
                    if (String.IsNullOrEmpty(sorting) || !IsSortColumn(sorting, BCGroupColumnNames))
                    {
                        return (_Name);
                    }

                    var orderDirection = isAsc ? "ASC" : "DESC";
                    return sorting + " " + orderDirection;
                },
                pageStart,
                pageSize,
                x =>
                {
                    groupColl.Items.Add(ReadUserGroupDataFromReader(x));
                }
            );

            return groupColl;
        }

        /// <summary>
        /// Lists the sites whose admin group has the user as a direct member, by joining BCSite to
        /// BCGroup on AdminGroupID and then to BCGroupUsers. Membership through subgroups is not
        /// considered. Columns come from s.* so ReadSiteDataFromReader finds its names, and sort
        /// columns get the 's.' prefix to avoid ambiguity with the ID and Name columns of BCGroup.
        /// </summary>
        public EnterpriseSiteCollection GetSitesForAdmin(
            int userID,
            int pageStart,
            int pageSize,
            string sorting = null, bool isAsc = true,
            string nameFilter = null)
        {
            var siteColl = new EnterpriseSiteCollection();
            siteColl.ActualCount = QueryPageData(
                x => "s.*",
                x => _Sites + " s\r\n"
                   + "INNER JOIN BCGroup g ON s." + _AdminGroupID + " = g." + _ID + "\r\n"
                   + "INNER JOIN BCGroupUsers gu on g." + _ID + " = gu.BCGroupID"
                ,
                (cmd) =>
                {
                    StringBuilder condition = new StringBuilder();
                    if (!string.IsNullOrWhiteSpace(nameFilter))
                    {
                        var pFltrName = this.AddParameterWithValue(cmd, "SearchNamePrm", "%" + nameFilter + "%");
                        condition.Append("s." + _Name + " like " + pFltrName + " AND ");
                    }
                    var pID = this.AddParameterWithValue(cmd, "IDPrm", userID);

                    condition.Append("gu.BCUserID = " + pID);

                    return condition.ToString();
                },
                cmd =>
                {
                    if (String.IsNullOrEmpty(sorting) || !IsSortColumn(sorting, BCSiteColumnNames))
                    {
                        return ("s." + _Name);
                    }

                    var orderDirection = isAsc ? "ASC" : "DESC";
                    return "s." + sorting + " " + orderDirection;
                },
                pageStart,
                pageSize,
                x =>
                {
                    siteColl.Items.Add(ReadSiteDataFromReader(x));
                }
            );

            return siteColl;
        }

        /// <summary>
        /// Attaches groups to a site by setting their SiteID; a non-positive siteID clears it
        /// instead.
        /// </summary>
        public void AddGroupsToSite(int siteID, List<int> groupIDColl)
        {
            this.ExecuteCommandInScope((scope) =>
            {
                this.UpdateSiteForGroupsCore(scope, groupIDColl, siteID);
            });
        }

        /// <summary>
        /// Deletes, rather than just detaches, the requested groups that currently belong to the
        /// site, excluding Everyone; IDs not attached to the site are ignored. Example: with site
        /// groups 1 (Everyone), 7 and 9, a request for 7, 9 and 12 deletes 7 and 9. All deletions
        /// share one scope.
        /// </summary>
        public void RemoveGroupsFromSite(int siteID, List<int> groupIDColl)
        {
            var everyone = this.GetEveryoneGroup();
            var subordinateIDs = this.GetSiteGroups(siteID, 0, -1).Items.Select(x => x.BCID).Where(x => x != everyone.BCID).ToList();
            var groups2delete = groupIDColl.Join(subordinateIDs, x => x, x => x, (o, i) => o).ToList();
            if (groups2delete.Count > 0)
            {
                this.ExecuteCommandInScope((scope) =>
                {
                    groups2delete.ForEach(groupID =>
                    {
                        this.DeleteGroupCore(scope, groupID);
                    });
                });
            }
        }

        /// <summary>
        /// Requires an exact, case-insensitive match with one entry of a comma-separated list:
        /// 'name' passes for BCSiteColumnNames, while a fragment such as 'NAM' does not.
        /// </summary>
        private static bool IsSortColumn(string sorting, string columnNames)
        {
            return columnNames.Split(',').Any(c => c.Equals(sorting, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Runs a paged query in one scope. It first runs SELECT COUNT(*) over the FROM and WHERE
        /// parts. If rows exist and pageSize is not zero, a ROW_NUMBER query then passes the
        /// requested slice to onReader. The return value is the total match count, not the number
        /// of rows read.
        /// </summary>
        private int QueryPageData(
            Func<IDbCommand, string> getListColums,
            Func<IDbCommand, string> getFromClause,
            Func<IDbCommand, string> getWhereClause,
            Func<IDbCommand, string> getOrderByClause,
            int pageStart,
            int pageSize,
            Action<IDataReader> onReader
        )
        {
            int foundCount = 0;
            this.ExecuteCommandInScope((scope) =>
            {
                using (var cmd = scope.CreateCommand())
                {
                    // getWhereClause is called once per command because it adds its parameters to
                    // the command it receives; the second command needs its own copies.
                    var where = getWhereClause(cmd);
                    var whereFnl = (!string.IsNullOrWhiteSpace(where)) ? "WHERE " + where : string.Empty;

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "SELECT COUNT(*) \r\n"
                                                + "FROM " + getFromClause(cmd) + "\r\n"
                                                + whereFnl + "";

                    // A NULL or missing scalar leaves the count at 0, which skips the page query
                    // entirely.
                    var FoundCount = cmd.ExecuteScalar();
                    if ((FoundCount != null) && (FoundCount != DBNull.Value))
                    {
                        foundCount = Convert.ToInt32(FoundCount);
                    }
                }

                // CALCULAR PAGINAÇÃO
                if (foundCount > 0 && pageSize != 0)
                {
                    using (var command = scope.CreateCommand())
                    {
                        var where = getWhereClause(command);
                        var whereFnl = (!string.IsNullOrWhiteSpace(where)) ? "WHERE " + where : string.Empty;

                        StringBuilder condition = new StringBuilder();
                        // pageStart is a zero-based offset: pageStart 20 with pageSize 10 selects
                        // row_num 21 to 30. A negative start is treated as 0. A negative pageSize
                        // adds no upper bound and returns every row after the offset. A pageSize
                        // of 0 never reaches this point, making that call a pure count.
                        int safeStart = Math.Max(0, pageStart);
                        var pBot = this.AddParameterWithValue(command, "MinPrm", safeStart);
                        condition.Append("row_num > " + pBot);

                        if (pageSize > 0)
                        {
                            int safeMax = Math.Max(0, safeStart + pageSize);
                            var pTop = this.AddParameterWithValue(command, "MaxPrm", safeMax);
                            condition.Append(" AND row_num <= " + pTop);
                        }

                        command.CommandType = CommandType.Text;
                        command.CommandText = "SELECT * FROM \r\n( \r\n"
                                                    + "    SELECT " + getListColums(command) + ", ROW_NUMBER() OVER (ORDER BY " + getOrderByClause(command) + ") row_num \r\n"
                                                    + "    FROM " + getFromClause(command) + "\r\n"
                                                    + "    " + whereFnl + " \r\n"
                                                    + ") tmp \r\n"
                                                    + "WHERE " + condition.ToString();

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                onReader(reader);
                            }
                        }
                    }
                }
            });

            return foundCount;
        }

        /// <summary>
        /// Creates a site and, for each group ID not supplied, a new group named after the site
        /// ('&lt;name&gt; All Users' and '&lt;name&gt; local administrators'). The caller's site
        /// object receives the new group IDs. The locals track what this call created, so the
        /// finally block can undo it.
        /// </summary>
        public EnterpriseSite CreateSite(EnterpriseSite site)
        {
            if (string.IsNullOrWhiteSpace(site.Name)) throw new ArgumentException("Invalid site name");

            int userGroupID = -1;
            int adminGroupID = -1;
            int siteID = -1;
            try
            {
                if (site.UserGroupID <= 0)
                {
                    var group = this.CreateGroup(new EnterpriseUserGroup()
                    {
                         Name = site.Name + " All Users",
                         Description = site.Name + " All Users description"
                    });
                    site.UserGroupID = group.BCID;
                    userGroupID = site.UserGroupID;
                }
                if (site.AdminGroupID <= 0)
                {
                    var group = this.CreateGroup(new EnterpriseUserGroup()
                    {
                         Name = site.Name + " local administrators",
                         Description = site.Name + " local administrators description"
                    });
                    site.AdminGroupID = group.BCID;
                    adminGroupID = site.AdminGroupID;
                }
                // The site insert, the site's group links and SiteID on the groups created above
                // all run in one scope. Groups supplied by the caller keep their current SiteID.
                this.ExecuteCommandInScope((scope) =>
                {
                    siteID = this.CreateSiteCore(scope, site);
                    UpdateSiteGroupsCore(scope, siteID, site.UserGroupID, site.AdminGroupID);
                    if (userGroupID > 0)
                    {
                        this.UpdateSiteForGroupsCore(scope, new List<int>() { userGroupID }, siteID);
                    }
                    if (adminGroupID > 0)
                    {
                        this.UpdateSiteForGroupsCore(scope, new List<int>() { adminGroupID }, siteID);
                    }
                });

                var result = GetSiteByID(siteID);

                // Resetting the trackers to -1 on success is what stops the finally block from
                // deleting anything.
                siteID = -1;
                userGroupID = -1;
                adminGroupID = -1;
                return result;
            }
            finally
            {
                // After a failure that follows creation of the site row, DeleteSite removes the
                // site along with groups whose SiteID points at it; a failure before that point
                // deletes only the groups created here. For example, if the admin group name is
                // taken, CreateGroup throws and the new user group is removed. The original
                // exception still propagates.
                if (siteID > 0)
                {
                    this.DeleteSite(siteID);
                }
                else if (userGroupID > 0 || adminGroupID > 0)
                {
                    this.ExecuteCommandInScope((scope) =>
                    {
                        if (userGroupID > 0)
                        {
                            this.DeleteGroupCore(scope, userGroupID);
                        }
                        if (adminGroupID > 0)
                        {
                            this.DeleteGroupCore(scope, adminGroupID);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Changes only the name and description; the site's group links are written by
        /// UpdateSiteGroupsCore.
        /// </summary>
        public void UpdateSite(EnterpriseSite site)
        {
            if (string.IsNullOrWhiteSpace(site.Name)) throw new ArgumentException("Invalid site name");

            this.ExecuteCommand((command) =>
            {
                UpdateSiteCore(command, site);
            });
        }

        /// <summary>
        /// Collects the site's groups, except Everyone, before opening the scope. Inside it, the
        /// site's group references are cleared first, then those groups are deleted, and the site
        /// row goes last, so the site no longer names any group being removed.
        /// </summary>
        public void DeleteSite(int siteID)
        {
            var everyone = this.GetEveryoneGroup();
            var groupIds = this.GetSiteGroups(siteID, 0, -1).Items.Select(x => x.BCID).Where(x => x != everyone.BCID).ToList();
            this.ExecuteCommandInScope((scope) =>
            {
                this.UpdateSiteGroupsCore(scope, siteID, -1, -1);
                groupIds.ForEach(groupId => this.DeleteGroupCore(scope, groupId));
                this.DeleteSiteCore(scope, siteID);
            });
        }

        /// <summary>
        /// Loads sites by ID with one parameter per ID; null or empty input returns an empty list
        /// without a query. Duplicate IDs are not removed here.
        /// </summary>
        protected List<EnterpriseSite> LoadSitesByID(List<int> ids)
        {
            var sites = new List<EnterpriseSite>();

            if (ids?.Count > 0)
            {
                this.ExecuteCommand((command) =>
                {
                    var pIDs = string.Join(", ", ids.Select((x, indx) => this.AddParameterWithValue(command, _ID + "Prm" + indx, x)));

                    command.CommandType = CommandType.Text;
                    command.CommandText = "SELECT ID, Name, Description, UserGroupID, AdminGroupID FROM BCSite WHERE ID IN ( " + pIDs + " )";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            sites.Add(ReadSiteDataFromReader(reader));
                        }
                    }
                });
            }

            return sites;
        }

        /// <summary>
        /// Maps a site row by column name. NULL group IDs become -1, the same value CreateSite
        /// tests with &lt;= 0.
        /// </summary>
        protected EnterpriseSite ReadSiteDataFromReader(IDataReader reader)
        {
            var item = new EnterpriseSite()
            {
                BCID = GetInt32(reader, reader.GetOrdinal(_ID), -1),
                Name = GetString(reader, reader.GetOrdinal(_Name), string.Empty),
                Description = GetString(reader, reader.GetOrdinal(_Description), string.Empty),
                UserGroupID = GetInt32(reader, reader.GetOrdinal(_UserGroupID), -1),
                AdminGroupID = GetInt32(reader, reader.GetOrdinal(_AdminGroupID), -1),
            };

            return item;
        }
        /// <summary>
        /// Runs the update on the command it is given, so the caller owns the command and its
        /// connection, as UpdateSite does through ExecuteCommand.
        /// </summary>
        protected void UpdateSiteCore(IDbCommand command, EnterpriseSite site)
        {
            var bcIDParam = this.AddParameterWithValue(command, "IDPrm", site.BCID);
            var nameParam = this.AddParameterWithValue(command, "NamePrm", site.Name);
            var descParam = this.AddParameterWithValue(command, "DescriptionPrm", site.Description);
            command.CommandText = "UPDATE BCSite SET Name = " + nameParam + ", Description = " + descParam + " \r\n"
                                + "WHERE ID = " + bcIDParam;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// A non-positive group ID is written as NULL; DeleteSite passes -1 for both to detach the
        /// groups.
        /// </summary>
        protected void UpdateSiteGroupsCore(DbQueryScope scope, int siteID, int userGroupID, int adminGroupID)
        {
            using (var cmd = scope.CreateCommand())
            {
                var bcIDParam = this.AddParameterWithValue(cmd, "IDPrm", siteID);
                var ugidParam = this.AddParameterWithValue(cmd, "UserGroupIDPrm", (userGroupID > 0) ? userGroupID : (object)null);
                var agidParam = this.AddParameterWithValue(cmd, "AdminGroupIDPrm", (adminGroupID > 0) ? adminGroupID : (object)null);
                cmd.CommandText = "UPDATE BCSite SET UserGroupID = " + ugidParam + ", AdminGroupID = " + agidParam + " \r\n"
                                + "WHERE ID = " + bcIDParam;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes only the BCSite row; group cleanup is left to DeleteSite.
        /// </summary>
        protected void DeleteSiteCore(DbQueryScope scope, int siteID)
        {
            using (var cmd = scope.CreateCommand())
            {
                var bcIDParam = this.AddParameterWithValue(cmd, "IDPrm", siteID);
                cmd.CommandText = "DELETE FROM BCSite WHERE ID = " + bcIDParam;
                cmd.ExecuteNonQuery();
            }
        }

        #endregion Sites

        #region Abstract Methods

        /// <summary>
        /// Returns the account mappings stored for the user. EnsureUserExists appends to the
        /// returned list and passes it back to UpdateAssociatedAccountsCore, so a modifiable list
        /// is expected.
        /// </summary>
        protected abstract List<WinIdentityInfo> GetAssociatedAccountsCore(int bcUserID);

        /// <summary>
        /// Receives a sort value that GetGroups has already checked against BCGroupColumnNames, or
        /// null.
        /// </summary>
        protected abstract EnterpriseUserGroupCollection GetGroupsCore(int pageStart, int pageSize, string nameFilter, string sort, bool isAsc);

        /// <summary>
        /// Inserts a group with the given name and returns its new ID. CreateGroup, ImportUserGroup
        /// and EnsureGroupExists follow it with their own update or reload.
        /// </summary>
        protected abstract int CreateGroupCore(string groupName);

        /// <summary>
        /// Inserts the user inside the supplied scope and returns the new ID. Callers pass that ID
        /// straight to UpdateUserCore, EnsureUserBelongToEveryone and UpdateAssociatedAccountsCore
        /// in the same transaction. createdByID is -1 when no creating user exists.
        /// </summary>
        protected abstract int CreateUserCore(DbQueryScope scope, string userName, int createdByID);

        /// <summary>
        /// Called after every user creation in this class and at the start of UpdateUser, each time
        /// inside the caller's scope.
        /// </summary>
        protected abstract void EnsureUserBelongToEveryone(DbQueryScope scope, int userID);

        protected abstract EnterpriseUserInfoCollection GetUsersInfoCore(IList<string> userNames, EnterpriseUserState state);

        protected abstract EnterpriseUserInfoCollection GetGroupUsersInfoCore(int groupID, EnterpriseUserState state);

        /// <summary>
        /// Inserts the site row within the scope and returns its ID; CreateSite then writes the
        /// group links itself.
        /// </summary>
        protected abstract int CreateSiteCore(DbQueryScope scope, EnterpriseSite site);

        #endregion

        #region Constants

        /// <summary>
        /// _ID, _Name and _Description serve both as column names for the readers and as parameter
        /// name stems, as in GetUserIDFromName and UpdateSiteForGroupsCore.
        /// </summary>
        protected const string _Sites = "BCSite";
        protected const string _ID = "ID";
        protected const string _Name = "Name";
        protected const string _Description = "Description";
        protected const string _UserGroupID = "UserGroupID";
        protected const string _AdminGroupID = "AdminGroupID";
        /// <summary>
        /// Sort-column allow lists. GetUsersFilteredAndSorted and GetGroups test them by substring
        /// search, while the site and site-group queries require an exact entry through
        /// IsSortColumn.
        /// </summary>
        private static readonly string BCUserColumnNames = "ID,NAME,ORGUNIT,ACTIVEUSER,DATEADDED,ADDEDBYUSERID,DATEMODIFIED,MODIFIEDBYUSERID,MANAGERID,EXTUSER,EXTKEY,EMAILADDRESS,ADDRESS,INITIALS,TITLE,DISPLAYNAME,DESCRIPTION,DEFAULTACCOUNTNAME,SECURITYTOKEN,SECURITYTOKENCREATED,ALLOWFORMSAUTHENTICATION,LOCKEDUSER";
        private static readonly string BCGroupColumnNames = "ID,NAME,DISPLAYNAME,DESCRIPTION,EVERYONE";
        private static readonly string BCSiteColumnNames = "ID,NAME,DESCRIPTION,USERGROUPID,ADMINGROUPID";

        /// <summary>
        /// Static, so one lock object is shared by all instances and subclasses in the process;
        /// only EnsureUserExists takes it.
        /// </summary>
        private static object _ensureUserLock = new object();
        #endregion
    }
}
