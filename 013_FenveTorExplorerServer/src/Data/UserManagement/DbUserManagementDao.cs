/*
 * Looks up, creates and renames explorer users and user groups for one repository. Subclasses
 * supply the SQL text through abstract builders that receive provider-specific parameter names.
 * Reads go through cached full lists keyed by CacheConstants and scanned in memory. Each write
 * runs a command and then removes the matching cache entry, so the next read reloads from the
 * database. The Ensure methods combine these: look up, create when missing, then look up again
 * against the reloaded list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Supports;

namespace FenveTor.ExplorerServer.Data.UserManagement
{
    internal abstract class DbUserManagementDao : RelationalBaseDao, IUserManagementDao
    {
        /// <summary>
        /// Static, so one lock serialises user creation across every instance and repository in the
        /// process; it does not reach other processes.
        /// </summary>
        private static object _syncObject = new object();
        #region Control Parameter

        /// <summary>
        /// Each builder returns SQL text that refers to the parameter names it is given, which come
        /// from Util.Var.
        /// </summary>
        protected abstract string InsertUser(string paramName);
        protected abstract string UpdateUser(string paramID, string paramName);

        protected abstract string InsertUserGroup(string paramName);

        protected abstract string SelectAllUsers();

        protected abstract string SelectAllUserGroups();

        #endregion
        #region Constructor
        protected DbUserManagementDao(IDaoFacade facade, Logging.ILogger logger, Afx.Extensions.Caching.GarveTia.CacheProvider cacheProvider, DbUtil dbUtil, DbValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator) { }
        #endregion

        #region IUserManagementDao Members

        /// <summary>
        /// Example: ids [3, 99, 3], with only user 3 cached as "u3", return ["u3", "u3"]. Unknown
        /// IDs are skipped, duplicates repeat and input order is kept. Null ids give an empty list,
        /// though the user list is still loaded.
        /// </summary>
        public List<string> GetUserNamesFromIDs(IEnumerable<int> ids)
        {
            var retValue = new List<string>();

            var users = GetAllUsers();

            if (ids != null)
            {
                foreach (var item in ids)
                {
                    var user = users.FirstOrDefault(p => p.ID.Equals(item));
                    if (user != null)
                        retValue.Add(user.Name);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Matches while ignoring case, without trimming the argument as GetExplorerUser does, and
        /// returns -1 when no user matches.
        /// </summary>
        public int GetUserIDByName(string name)
        {
            var users = GetAllUsers();
            var user = users.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

            if (user != null)
                return user.ID;

            return -1;
        }

        public DbExplorerUserGroup GetUserGroupByID(int groupID)
        {
            var items = GetAllUserGroups();

            return items.FirstOrDefault(p => p.ID == groupID);
        }

        public DbExplorerUser GetUserByID(int userID)
        {
            var users = GetAllUsers();

            return users.FirstOrDefault(p => p.ID == userID);
        }

        /// <summary>
        /// Same double-checked creation as EnsureExplorerUserExists, but marks tx for commit after
        /// the insert. With DbConfigurableTransaction, Commit only sets a flag, so the row is
        /// committed when tx is disposed, not here.
        /// </summary>
        public int EnsureExplorerUserExists2(string userName, Transactions.DbWrappedTransactionBase tx)
        {
            var user = GetExplorerUser(userName);
            if (user == null)
            {
                // The second lookup inside the lock catches a user created by another thread
                // between the first check and taking the lock. This way two threads in this
                // process do not both insert the same name.
                lock (_syncObject)
                {
                    user = GetExplorerUser(userName);
                    if (user == null)
                    {
                        // CreateExplorerUser drops the cached list, so the following lookup
                        // reloads it and can find the new row.
                        CreateExplorerUser(userName);
                        tx.Commit();
                        user = GetExplorerUser(userName);
                    }
                }

            }
            return user.ID;
        }

        public int EnsureExplorerUserExists(string userName)
        {
            var user = GetExplorerUser(userName);
            if (user == null)
            {
                lock (_syncObject)
                {
                    user = GetExplorerUser(userName);
                    if (user == null)
                    {
                        CreateExplorerUser(userName);
                        user = GetExplorerUser(userName);
                    }
                }
            }
            return user.ID;
        }

        /// <summary>
        /// Unlike the user methods, this takes no lock. The second lookup reads a reloaded list
        /// because CreateExplorerUserGroup cleared the cache, and it returns null if no row matches
        /// after the insert.
        /// </summary>
        public DbExplorerUserGroup EnsureExplorerUserGroupExists(EnterpriseUserGroup bcGroup)
        {
            if (GetExplorerUserGroupByName(bcGroup.Name) == null)
            {
                CreateExplorerUserGroup(bcGroup.Name);
            }

            return GetExplorerUserGroupByName(bcGroup.Name);
        }

        private List<DbExplorerUser> GetAllUsers()
        {
            var key = CacheConstants.Key_GetAllUsers_Template(Util.RepositoryName);

            // Cache-aside read: the database is queried only when the key is missing, and the
            // loaded list is then added under the same key.
            var users = Cache.Get<List<DbExplorerUser>>(key);
            if (users == null)
            {
                users = GetAllUsersCore();
                Cache.Add(key, users);
            }

            return users;
        }

        private List<DbExplorerUserGroup> GetAllUserGroups()
        {
            var key = CacheConstants.Key_GetAllUserGroups_Template(Util.RepositoryName);

            var userGroups = Cache.Get<List<DbExplorerUserGroup>>(key);
            if (userGroups == null)
            {
                userGroups = GetAllUserGroupsCore();
                Cache.Add(key, userGroups);
            }

            return userGroups;
        }

        private List<DbExplorerUser> GetAllUsersCore()
        {
            var retVal = new List<DbExplorerUser>();

            using (var cmd = base.CreateCommand())
            {
                cmd.CommandText = SelectAllUsers();
                cmd.CommandType = CommandType.Text;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Column 0 is read as the ID and column 1 as the name, with -1 and an
                        // empty string passed to Util as fallbacks, so SelectAllUsers must select
                        // in that order.
                        var item = new DbExplorerUser()
                        {
                            ID = Util.GetInt32(reader, 0, -1),
                            Name = Util.GetString(reader, 1, "")
                        };

                        retVal.Add(item);
                    }
                }
            }
            return retVal;
        }

        private List<DbExplorerUserGroup> GetAllUserGroupsCore()
        {
            var retVal = new List<DbExplorerUserGroup>();

            using (var cmd = base.CreateCommand())
            {
                cmd.CommandText = SelectAllUserGroups();
                cmd.CommandType = CommandType.Text;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var item = new DbExplorerUserGroup()
                        {
                            ID = Util.GetInt32(reader, 0, -1),
                            Name = Util.GetString(reader, 1, "")
                        };

                        retVal.Add(item);
                    }
                }
            }
            return retVal;
        }

        public void CreateExplorerUser(string userName)
        {
            // create the user

            using (var cmd = CreateCommand())
            {
                var paramCollection = CreateDbParameters();
                // The name is trimmed before the insert, matching the trimmed comparison in
                // GetExplorerUser.
                var paramUserName = paramCollection.AddWithValue(Util.Var("userName"), userName.Trim());
                paramCollection.AssociateToCommand(cmd);

                cmd.CommandText = InsertUser(paramUserName.ParameterName);
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }

            // remove the cache of the users
            var key = CacheConstants.Key_GetAllUsers_Template(Util.RepositoryName);
            // Removing the entry makes the next GetAllUsers reload the whole list from the table.
            Cache.Remove(key);
        }

        public void UpdateExplorerUser(DbExplorerUser user)
        {
            using (var cmd = CreateCommand())
            {
                var paramCollection = CreateDbParameters();

                var userID = paramCollection.AddWithValue(Util.Var("userID"), user.ID);
                var userName = paramCollection.AddWithValue(Util.Var("userName"), user.Name.Trim());
                paramCollection.AssociateToCommand(cmd);

                cmd.CommandText = UpdateUser(userID.ParameterName, userName.ParameterName);
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }


            // remove the cache of the users
            var key = CacheConstants.Key_GetAllUsers_Template(Util.RepositoryName);
            // Cleared after the update too, so the renamed user is read back from the table on the
            // next lookup.
            Cache.Remove(key);
        }

        private void CreateExplorerUserGroup(string name)
        {
            using (var cmd = CreateCommand())
            {
                var paramCollection = CreateDbParameters();
                var paramname = paramCollection.AddWithValue(Util.Var("groupName"), name.Trim());
                paramCollection.AssociateToCommand(cmd);

                cmd.CommandText = InsertUserGroup(paramname.ParameterName);
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }

            var key = CacheConstants.Key_GetAllUserGroups_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        private DbExplorerUser GetExplorerUser(string userName)
        {
            var users = GetAllUsers();
            // Trimmed first; the exact lookup below ignores case.
            userName = userName.Trim();

            var user = users.FirstOrDefault(p => p.Name.Equals(userName, StringComparison.OrdinalIgnoreCase));
            if (user == null)
            {
                // Fallback that compares the requested name and each stored name after
                // GetUserNameWithoutDomain. On a match, the stored row is renamed to the requested
                // form through UpdateExplorerUser, which also clears the user cache, so a later
                // exact lookup finds it.
                var requestedUser = CommonUtilities.GetUserNameWithoutDomain(userName);

                user = users.FirstOrDefault(p => requestedUser.Equals(CommonUtilities.GetUserNameWithoutDomain(p.Name), StringComparison.OrdinalIgnoreCase));
                if (user != null)
                {
                    user.Name = userName;
                    UpdateExplorerUser(user);
                }
            }
            return user;
        }

        private DbExplorerUserGroup GetExplorerUserGroupByName(string name)
        {
            var items = GetAllUserGroups();
            name = name.Trim();

            return items.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public List<DbExplorerUserGroup> GetExplorerUserGroups(List<EnterpriseUserGroup> groups)
        {
            var retValue = new List<DbExplorerUserGroup>();

            var userGroups = GetAllUserGroups();

            // Each group is ensured, so missing groups are inserted first. A null result after
            // that throws, and an empty input list gives an empty result.
            foreach (var item in groups)
            {
                var group = EnsureExplorerUserGroupExists(item);
                if (group != null)
                {
                    retValue.Add(group);
                }
                else
                {
                    throw new Exception("User group not found. " + item.Name);
                }
            }

            return retValue;
        }
        #endregion
    }

}
