/*
 * Exposes the user database interface over COM by forwarding each user and group operation to the
 * enterprise user-management service. Each method opens a short-lived client from the shared
 * ServiceProxyBase helper inside a using block, and that helper is configured by
 * UserManagerConnection.Open. Names or IDs come in as COM objects and are resolved through
 * GetUserByNameOrID and GetGroupByNameOrID. Results go back as wrapper objects, strings or string
 * arrays. A failed lookup throws UserDBComProxyException, throws a plain Exception or returns
 * null, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian;
using FenveTor.MeridianServices.UserManagement.DataObjects;
using ServiceProxyBase = FenveTor.MeridianServices.UserManagement.ServiceProxyBase;

namespace FenveTor.MeridianServices.UserManagement
{
    [ComVisible(true)]
    [Guid("FF60CEFA-CA35-41A8-A6F0-9D50335407E9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FenveTor.MeridianServices.UserManager")]
    public class UserManager : ServicedComponent, IICUserDB6
    {
        #region IICUserDB

        /// <summary>
        /// Each read builds and initialises a fresh collection object, so two reads never share an
        /// instance.
        /// </summary>
        public IICUsers Users
        {
            get
            {
                var users = new Users();
                users.Init(-1);
                return users;
            }
        }

        public IICGroups Groups
        {
            get
            {
                var groups = new Groups();
                groups.Init(-1, ICUDB_OBJECT_TYPE.UDB_NONE);
                return groups;
            }
        }

        /// <summary>
        /// The user is created active, with creation and modification times both set to the current
        /// UTC time. The object the service returns, not the local one, is wrapped, so any
        /// server-assigned fields reach the caller.
        /// </summary>
        public IICUser CreateUser(string workList)
        {
            User enterpriseUser;
            using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
            {
                var service = sc.Client;
                var user = new EnterpriseUser
                    {Name = workList, Active = true, CreationDate = DateTime.UtcNow, ModificationDate = DateTime.UtcNow};
                user = service.CreateUser(user, -1, null);
                enterpriseUser = new User(user);
            }
            return enterpriseUser;
        }

        public IICUser GetUser(ref object workListOrID)
        {
            // IDs are allowed here, so a numeric string or boxed int can resolve a user by ID as
            // well as by name.
            var enterpriseUser = GetUserByNameOrID(workListOrID, true);
                if (enterpriseUser == null)
                {
                    throw new UserDBComProxyException($"The user '{workListOrID}' is not found");
                }

            return new User(enterpriseUser);
        }

        public void DeleteUser(ref object workListOrID)
        {
            // A user that cannot be found is ignored silently, unlike GetUser, which throws.
            var enterpriseUser = GetUserByNameOrID(workListOrID, true);
                if (enterpriseUser != null)
                {
                    using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
                    {
                        sc.Client.DeleteUser(enterpriseUser.BCID, -1);
                    }
                }
        }

        public IICGroup CreateGroup(string name)
        {
            var enterpriseUserGroup = new EnterpriseUserGroup { Name = name };
            using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
            {
                enterpriseUserGroup = sc.Client.CreateGroup(enterpriseUserGroup, -1);
            }
            return new Group(enterpriseUserGroup);
        }

        public IICGroup GetGroup(ref object nameOrID)
        {
            var enterpriseUserGroup = GetGroupByNameOrID(nameOrID, true);
            if (enterpriseUserGroup == null)
            {
                throw new UserDBComProxyException($"The group '{nameOrID}' is not found");
            }

            return new Group(enterpriseUserGroup);
        }

        public void DeleteGroup(ref object nameOrID)
        {
            // A group that cannot be found is ignored silently, unlike GetGroup, which throws.
            var enterpriseUserGroup = GetGroupByNameOrID(nameOrID, true);
                if (enterpriseUserGroup != null)
                {
                    using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
                    {
                        sc.Client.DeleteGroup(enterpriseUserGroup.BCID, -1);
                    }
                }
        }

        public string GetWorkList(string account)
        {
            // The account lookup asks the service to ensure a registration for the Windows
            // identity. Null comes back only when the account is null or empty, and that case
            // lands on the exception below.
            var user = GetUserByAccountName(account);
            if (user != null)
            {
                return user.Name;
            }

            throw new Exception($"Failed to get worklist for {account}");
        }

        /// <summary>
        /// Returns the worklist for an account and creates the user if none exists. The account is
        /// tried first, then the worklist name produced by the naming object. A user is created
        /// only when both lookups find nothing.
        /// </summary>
        public string GetCreateWorkList(IICWorkListNaming workListNaming, string account)
        {
            using (var cl = new ComTracer())
            {
                // The caller's naming object is wrapped for tracing, and the tracer is disposed
                // when the using block ends, after every naming call below.
                var naming =
                    (IICWorkListNaming) (TraceUtils.getTracedComInstance(workListNaming, typeof(IICWorkListNaming), cl, true));
                var user = GetUserByAccountName(account);
                if (user == null)
                {
                    // The name comes from the caller's naming object, using the mode set by the
                    // last UserManagerConnection.Open (account-based by default).
                    var workList = naming[ServiceProxyBase.NamingOptions, account];
                    // IDs are not allowed here, so a generated worklist made only of digits is
                    // matched by name only.
                    user = GetUserByNameOrID(workList);
                    if (user == null)
                    {
                        var newuser = new EnterpriseUser
                            {Name = workList, DefaultAccountName = account, Active = true, CreationDate = DateTime.UtcNow, ModificationDate = DateTime.UtcNow};
                        using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
                        {
                            // The new user is created already linked to the Windows account, so a
                            // later GetWorkList for that account can find it by account.
                            var accounts = new List<WinIdentityInfo>();
                            var winIdentity = new WinIdentityInfo {Name = account};
                            accounts.Add(winIdentity);
                            user = sc.Client.CreateUser(newuser, -1, accounts);
                        }
                    }
                }

                if (user != null)
                {
                    return user.Name;
                }

                throw new Exception($"Failed to get or create worklist for {account}");
            }
        }

        public string GetUserAccount(string workList)
        {
            // IDs are not allowed here, so only a user whose name matches the worklist is found.
            var user = GetUserByNameOrID(workList);
            using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
            {
                // One user ID is sent, so the first outer list holds that user's accounts.
                var associatedAccounts = sc.Client.GetAssociatedAccounts(new List<int> {user.BCID});
                if (associatedAccounts.Count > 0 && associatedAccounts[0].Count > 0)
                {
                    // When a user has several accounts, the last one returned is used; for
                    // example, accounts [a, b] give b.
                    return associatedAccounts[0].Last().Name;
                }
                throw new UserDBComProxyException($"Could not retrieve account for user '{workList}'");
            }
        }

        public string GetUserFullName(string workList)
        {
            var enterpriseUser = GetUserByNameOrID(workList);
            if (enterpriseUser == null)
            {
                throw new UserDBComProxyException($"Could not retrieve full name for user '{workList}'");
            }

            return enterpriseUser.DisplayName;
        }

        public object GetUsersInfo(ref object usersOrGroupID, bool activeOnly)
        {
            // Full name, e-mail and account are always requested; activeOnly only adds the
            // active-user filter.
            var flags = ICUDB_USER_INFO.UDB_UI_FULLNAME |
                        ICUDB_USER_INFO.UDB_UI_EMAIL | ICUDB_USER_INFO.UDB_UI_ACCOUNT;
            if (activeOnly)
                flags |= ICUDB_USER_INFO.UDB_UI_ACTIVEONLY;
            return GetUsersInfoEx(ref usersOrGroupID, (int) flags);
        }

        /// <summary>
        /// Returns a 4-by-N string array, one column per user: row 0 is the name, row 1 the display
        /// name, row 2 the e-mail and row 3 the account. The input selects the users. An array
        /// means those user names, a string means a group name, and an int means a group ID. Null
        /// or Missing means all users.
        /// </summary>
        public object GetUsersInfoEx(ref object usersOrGroupID, int flags)
        {
            var usersInfo = default(EnterpriseUserInfoCollection);
            string[,] arr = null;
            // The loop runs at most once; every branch ends in break, which works as an early exit
            // while the client is still open.
            for (;;)
            {
                using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
                {
                    // Only the four state-filter bits are turned into service flags. The field
                    // bits do not change the result, and all four rows are always filled.
                    var usFlags = default(EnterpriseUserState);
                    if ((flags & (int) ICUDB_USER_INFO.UDB_UI_ACTIVEONLY) == (int) ICUDB_USER_INFO.UDB_UI_ACTIVEONLY)
                        usFlags |= EnterpriseUserState.Active;
                    if ((flags & (int) ICUDB_USER_INFO.UDB_UI_LOCKEDONLY) == (int) ICUDB_USER_INFO.UDB_UI_LOCKEDONLY)
                        usFlags |= EnterpriseUserState.Locked;
                    if ((flags & (int) ICUDB_USER_INFO.UDB_UI_UNLOCKEDONLY) == (int) ICUDB_USER_INFO.UDB_UI_UNLOCKEDONLY)
                        usFlags |= EnterpriseUserState.Unlocked;
                    if ((flags & (int) ICUDB_USER_INFO.UDB_UI_INACTIVEONLY) == (int) ICUDB_USER_INFO.UDB_UI_INACTIVEONLY)
                        usFlags |= EnterpriseUserState.Inactive;

                    var service = sc.Client;
                    if (usersOrGroupID != null && !(usersOrGroupID is Missing))
                    {
                        // 1. passed users
                        if (usersOrGroupID is Array)
                        {
                            // Items that are not strings are dropped by OfType, so {"ann", 5}
                            // queries only "ann".
                            var arrList = (usersOrGroupID as Array).OfType<string>().ToList();
                            usersInfo = service.GetUsersInfo(arrList, usFlags);
                            break;
                        }

                        // 2. need group info -> determine its ID
                        var groupId = -1;
                        // Other types, such as a long or a double, skip both branches, leave
                        // groupId at -1 and produce a null result.
                        if (usersOrGroupID is string)
                        {
                            var grName = usersOrGroupID as string;
                            var group = service.GetGroupByName(grName);
                            if (group != null)
                            {
                                groupId = group.BCID;
                            }
                        }
                        else if (usersOrGroupID is int)
                        {
                            // The value is already known to be an int, so the nullable cast always
                            // has a value here.
                            groupId = (int) (usersOrGroupID as int?);
                        }

                        if (groupId == -1)
                        {
                            // we know that we want group info, but don't know which one
                            break;
                        }

                        usersInfo = service.GetGroupUsersInfo(groupId, usFlags);
                        break;
                    }

                    // 3. no params - return all users
                    usersInfo = service.GetUsersInfo(null, usFlags);
                    break;
                }
            }

            // A null result, for example from an unknown group name, gives null rather than an
            // empty array.
            if (usersInfo != null)
            {
                var count = usersInfo.Items.Count;
                arr = new string[4, count];
                for (var i = 0; i < count; i++)
                {
                    arr[0, i] = usersInfo.Items[i].Name;
                    arr[1, i] = usersInfo.Items[i].DisplayName;
                    arr[2, i] = usersInfo.Items[i].EMail;
                    arr[3, i] = usersInfo.Items[i].Account;
                }
            }

            return arr;
        }

        public object ExecSQL(string query, ref object parameters, ref object fieldsInfo)
        {
            return null;
        }

        /// <summary>
        /// EnsureUserRegistrationFromName is used instead of a plain lookup, so an unknown worklist
        /// is handed to the service's registration call rather than failing here.
        /// </summary>
        public object GetUserGroupNames(string workList, bool includeIndirect)
        {
            string[] groupNames = null;
            using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
            {
                var service = sc.Client;

                var enterpriseUser = service.EnsureUserRegistrationFromName(workList);
                var groups = service.GetGroupsForUser(enterpriseUser.BCID, includeIndirect);
                // No groups gives null rather than an empty array; callers must handle both null
                // and non-null results.
                if (groups.Count > 0)
                {
                    groupNames = new string[groups.Count];
                    for (var i = 0; i < groups.Count; i++)
                    {
                        groupNames[i] = groups[i].Name;
                    }
                }
            }

            return groupNames;
        }

        public object GroupNames
        {
            get
            {
                string[] groupNames = null;
                using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
                {
                    var service = sc.Client;
                    // Zero and int.MaxValue are passed as the first two arguments with no filter,
                    // so all groups are requested in a single call.
                    var grCol = service.GetGroups(0, int.MaxValue, null).Items;
                    if (grCol.Count > 0)
                    {
                        groupNames = new string[grCol.Count];
                        for (var i = 0; i < grCol.Count; i++)
                        {
                            groupNames[i] = grCol[i].Name;
                        }
                    }
                }

                return groupNames;
            }
        }

        /// <summary>
        /// Users are checked before groups, so a name used by both reports UDB_USER. Numeric names
        /// are also tried as user and group IDs.
        /// </summary>
        public ICUDB_OBJECT_TYPE ValidateObjectName(string objectName)
        {
            var objType = ICUDB_OBJECT_TYPE.UDB_NONE;
            // check user name
            if (GetUserByNameOrID(objectName, true) != null)
                objType = ICUDB_OBJECT_TYPE.UDB_USER;
            // check group name
            else if (GetGroupByNameOrID(objectName, true) != null)
                objType = ICUDB_OBJECT_TYPE.UDB_GROUP;
            return objType;
        }

        #endregion

        #region IICUserDB4

        /// <summary>
        /// Expands a list of user or group names into user names through the service. UsersOrGroups
        /// must be a non-empty array of strings, and the service returns the matching users.
        /// FromUserNames is passed on only when it is an array and is null otherwise.
        /// </summary>
        public object UsersOrGroupsToUserNames(ref object UsersOrGroups, bool IncludeIndirect, ref object FromUserNames)
        {
            // 1. passed users
            var usOrGrList = new List<string>();
            // A single string rather than an array leaves the list empty and ends in the
            // ArgumentException below.
            if (UsersOrGroups != null && !(UsersOrGroups is Missing) && UsersOrGroups is Array)
                usOrGrList = (UsersOrGroups as Array).OfType<string>().ToList();

            if (usOrGrList.Count == 0)
                throw new ArgumentException(nameof(UsersOrGroups));

            List<string> fromUserNamesArr = null;
            if (FromUserNames != null && !(FromUserNames is Missing) && FromUserNames is Array)
                fromUserNamesArr = (FromUserNames as Array).OfType<string>().ToList();

            string[] userNames = null;

            using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
            {
                var users = sc.Client.UsersOrGroupsToUsers(usOrGrList, IncludeIndirect, fromUserNamesArr).Items;

                // No matching users gives null rather than an empty array.
                if (users.Count > 0)
                {
                    userNames = new string[users.Count];
                    for (var i = 0; i < users.Count; i++)
                    {
                        userNames[i] = users[i].Name;
                    }
                }
            }

            return userNames;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Tries a name lookup first. When canBeID is set and the text parses as an int, it also
        /// tries an ID lookup. If only one lookup finds a user, that user is returned. If both do,
        /// it throws, even when they are the same user. For example, "42" throws when a user is
        /// named "42" and user ID 42 also exists.
        /// </summary>
        internal static EnterpriseUser GetUserByNameOrID(object userNameOrID, bool canBeID = false)
        {
            EnterpriseUser user = null;
            if (userNameOrID == null)
            {
                throw new ArgumentNullException(nameof(userNameOrID));
            }

            using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
            {
                var service = sc.Client;
                // Boxed ints and strings both become text, so 42 and "42" resolve the same way.
                var uiString = userNameOrID.ToString();
                user = service.GetUserByName(uiString);
                if (canBeID && int.TryParse(uiString, out var userID))
                {
                    var idUser = service.GetUserByID(userID);
                    // cannot be different users resolved by name and by id
                    if (user == null)
                    {
                        user = idUser;
                    }
                    else if (idUser != null)
                    {
                        throw new UserDBComProxyException("User cannot be resolved by '" + uiString + "'");
                    }
                }
            }

            return user;
        }

        /// <summary>
        /// Null or empty account names return null without a service call, though a client is still
        /// opened.
        /// </summary>
        private static EnterpriseUser GetUserByAccountName(string accountName)
        {
            using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
            {
                var service = sc.Client;
                if (!string.IsNullOrEmpty(accountName))
                {
                    return service.EnsureUserRegistrationFromWinID(new WinIdentityInfo { Name = accountName });
                }
            }

            return null;
        }

        /// <summary>
        /// With canBeID set, numeric text is resolved only by ID with no fallback to the name. For
        /// example, "7" finds the group with ID 7 and never a group named "7". Unlike the user
        /// lookup, the null check runs after the client is opened.
        /// </summary>
        internal static EnterpriseUserGroup GetGroupByNameOrID(object groupNameOrID, bool canBeID = false)
        {
            using (var sc = ServiceProxyBase.GetServiceClientContract<EnterpriseService.Contracts.Configurations.IUserManagementService>())
            {
                var service = sc.Client;
                if (groupNameOrID == null)
                    throw new ArgumentNullException(nameof(groupNameOrID));
                if (canBeID && int.TryParse(groupNameOrID.ToString(), out var groupID))
                {
                    return service.GetGroupByID(groupID);
                }
                return service.GetGroupByName(groupNameOrID.ToString());
            }
        }

        #endregion        
    }
}
