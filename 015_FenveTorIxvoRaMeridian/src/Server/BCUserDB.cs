using System.Collections.Generic;

#region Using Directives

using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Internal;
using FenveTor.IxvoRa.Meridian.Properties;

#endregion

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Provides services for manipulating user names and passwords as well as associated information.
    /// </summary>
    public class BCUserDB : DisposableObject
    {
        #region Internal Definitions

        /// <summary>
        /// Table and column names used to build the lookup SQL in WorkListToId and GroupNameToId;
        /// they must match the server's user database schema.
        /// </summary>
        internal const string ICUDB_WORKLIST = "WorkList";
        internal const string ICUDB_NAME = "Name";
        internal const string ICUDB_GROUPID = "GroupID";
        internal const string ICUDB_USERID = "UserID";
        internal const string ICUDB_USERS = "Users";
        /// <summary>
        /// BCUserDBCollection also uses ICUDB_USERID and ICUDB_GROUPID to find the ID column in its
        /// Fields matrix.
        /// </summary>
        internal const string ICUDB_GROUPS = "Groups";

        #endregion

        #region Private Fields

        private readonly FenveTor.IxvoRa.Interop.AMOm.IICUserDB _theUserDB;

        #endregion

        #region Internal Properties

        internal FenveTor.IxvoRa.Interop.AMOm.IICUserDB TheUserDB
        {
            get
            {
                ThrowIfDisposed();
                return _theUserDB;
            }
        }

        #endregion

        #region Private Constructor

        /// <summary>
        /// Holds one factory per wrapper type, created on first request and reused afterwards. A
        /// plain Dictionary is not synchronised, so concurrent callers can race on the first
        /// request for a type.
        /// </summary>
        private readonly Dictionary<Type, BCUserDBObjectFactory> _wrapperFactoryCache = new Dictionary<Type, BCUserDBObjectFactory>();

        internal BCUserDB(FenveTor.IxvoRa.Interop.AMOm.IICUserDB objectToWrap) : base(objectToWrap)
        {
            _theUserDB = objectToWrap;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns the cached factory for T, creating and storing it on first use.
        /// </summary>
        internal BCUserDBObjectFactory<T> GetWrapperFactory<T>() where T : BCUserDBObject
        {
            BCUserDBObjectFactory factory;
            if (!_wrapperFactoryCache.TryGetValue(typeof(T), out factory))
            {
                factory = new BCUserDBObjectFactory<T>(this);
                _wrapperFactoryCache[typeof(T)] = factory;
            }
            // The cast always succeeds because each key typeof(T) is only ever stored with a
            // BCUserDBObjectFactory<T>.
            return (BCUserDBObjectFactory<T>)factory;
        }

        internal T GetWrapper<T>(object objectToWrap) where T : BCUserDBObject
        {
            // COM lookups that return nothing arrive here as null, so a missing group or user
            // surfaces as ArgumentNullException rather than a null result.
            if (objectToWrap == null)
                throw new ArgumentNullException("objectToWrap");

            return GetWrapperFactory<T>().CreateInstance(objectToWrap);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new FenveTor.IxvoRa.Meridian.Server.BCUserGroup in the FenveTor.IxvoRa.Meridian.Server.BCUserDB.
        /// </summary>
        /// <param name="groupName">
        /// The name of a new group.
        /// </param>
        /// <returns>
        /// A new group.
        /// </returns>
        public BCUserGroup CreateGroup(string groupName)
        {
            return GetWrapper<BCUserGroup>(TheUserDB.CreateGroup(groupName));
        }

        /// <summary>
        /// Creates a new user in the user database.
        /// </summary>
        /// <param name="workList">
        /// The worklist of the new user.
        /// </param>
        /// <returns>
        /// An object that represents the new user.
        /// </returns>
        public BCUser CreateUser(string workList)
        {
            return GetWrapper<BCUser>(TheUserDB.CreateUser(workList));
        }

        /// <summary>
        /// Deletes a group from the user database by name.
        /// </summary>
        /// <param name="groupName">
        /// The name of group that is being deleted.
        /// </param>
        public void DeleteGroup(string groupName)
        {
            // Name and ID overloads box the key into an object because the COM method takes a
            // variant key by reference and resolves it by its type.
            object keyObj = groupName;
            TheUserDB.DeleteGroup(ref keyObj);
        }

        /// <summary>
        /// Deletes a group from the user database by ID.
        /// </summary>
        /// <param name="groupID">
        /// The ID of group that is being deleted.
        /// </param>
        public void DeleteGroup(int groupID)
        {
            object keyObj = groupID;
            TheUserDB.DeleteGroup(ref keyObj);
        }

        /// <summary>
        /// Deletes a user from the user database.
        /// </summary>
        /// <param name="workList">
        /// The worklist of user that is being deleted.
        /// </param>
        public void DeleteUser(string workList)
        {
            object keyObj = workList;
            TheUserDB.DeleteUser(ref keyObj);
        }

        /// <summary>
        /// Deletes a user from the user database.
        /// </summary>
        /// <param name="userID">
        /// The ID of the user that is being deleted.
        /// </param>
        public void DeleteUser(int userID)
        {
            object keyObj = userID;
            TheUserDB.DeleteUser(ref keyObj);
        }

        /// <summary>
        /// Retrieves information about a group.
        /// </summary>
        /// <param name="groupName">
        /// The name of the group for which to obtain information.
        /// </param>
        /// <returns>
        /// The object that represents a group.
        /// </returns>
        public BCUserGroup GetGroup(string groupName)
        {
            object keyObj = groupName;
            return GetWrapper<BCUserGroup>(TheUserDB.GetGroup(ref keyObj));
        }

        /// <summary>
        /// Retrieves information about a group.
        /// </summary>
        /// <param name="groupID">
        /// The ID of the group for which to obtain information.
        /// </param>
        /// <returns>
        /// The object that represents a group.
        /// </returns>
        public BCUserGroup GetGroup(int groupID)
        {
            object keyObj = groupID;
            return GetWrapper<BCUserGroup>(TheUserDB.GetGroup(ref keyObj));
        }

        /// <summary>
        /// Retrieves information about a user.
        /// </summary>
        /// <param name="workList">
        /// The worklist of the user for which to retrieve information.
        /// </param>
        /// <returns>
        /// The object that represents user information.
        /// </returns>
        public BCUser GetUser(string workList)
        {
            object keyObj = workList;
            return GetWrapper<BCUser>(TheUserDB.GetUser(ref keyObj));
        }

        /// <summary>
        /// Retrieves information about a user.
        /// </summary>
        /// <param name="userID">
        /// The ID of the user for which to retrieve information.
        /// </param>
        /// <returns>
        /// The object that represents user information.
        /// </returns>
        public BCUser GetUser(int userID)
        {
            object keyObj = userID;
            return GetWrapper<BCUser>(TheUserDB.GetUser(ref keyObj));
        }

        /// <summary>
        /// Retrieves the window user account associated with a worklist.  If the worklist was associated to more than one account, the first account is returned.
        /// </summary>
        /// <param name="workList">
        /// A worklist.
        /// </param>
        /// <returns>
        /// The window user account.
        /// </returns>
        public string GetUserAccount(string workList)
        {
            return TheUserDB.GetUserAccount(workList);
        }

        /// <summary>
        /// Retrieves the full name of a user.
        /// </summary>
        /// <param name="workList">
        /// A worklist.
        /// </param>
        /// <returns>
        /// The full name of a user.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This method interacts with an external resource (has side effects) so treat as a method.")]
        public string GetUserFullName(string workList)
        {
            return TheUserDB.GetUserFullName(workList);
        }

        /// <summary>
        /// Retrieves the worklist associated with a specific Windows NT account name.  The name must be an exact match.
        /// </summary>
        /// <param name="account">
        /// A window NT account name.
        /// </param>
        /// <returns>
        /// The worklist associated with an account name.
        /// </returns>
        public string GetWorkList(string account)
        {
            return TheUserDB.GetWorkList(account);
        }

        /// <summary>
        /// Gets the user groups in the user database.
        /// </summary>
        public BCUserDBCollection<BCUserGroup> Groups
        {
            get
            {
                return new BCUserDBCollection<BCUserGroup>(TheUserDB.Groups, GetWrapperFactory<BCUserGroup>());
            }
        }

        /// <summary>
        /// Gets the users in the user database.
        /// </summary>
        public BCUserDBCollection<BCUser> Users
        {
            get
            {
                return new BCUserDBCollection<BCUser>(TheUserDB.Users, GetWrapperFactory<BCUser>());
            }
        }

        /// <summary>
        /// Executes the specified SQL command. Executes the command with no parameters.
        /// </summary>
        /// <param name="query">
        /// SQL command to execute.
        /// </param>
        /// <returns>
        /// An array with the result set (0-based 2-dimensional array, [field, row]).
        /// </returns>
        public Array ExecSQL(string query)
        {
            // The out argument is required by doExecSQL but discarded; with getFieldsInfo false,
            // no column information is requested.
            Array dummy;
            return doExecSQL(query, null, out dummy, false);
        }

        /// <summary>
        /// Executes the specified SQL command with a specific parameters list.
        /// </summary>
        /// <param name="query">
        /// SQL command to execute.
        /// </param>
        /// <param name="parameters">
        /// List of parameters to be bound to the query.
        /// </param>
        /// <returns>
        /// An array with the result set (0-based 2-dimensional array, [field, row]).
        /// </returns>
        public Array ExecSQL(string query, IEnumerable<object> parameters)
        {
            Array dummy;
            // Parameters are bound to the ? placeholders in the query in the order given.
            return doExecSQL(query, Utils.ConvertCollectionToArray(parameters), out dummy, false);
        }

        /// <summary>
        /// Executes the specified SQL command with a specific parameters list. 
        /// </summary>
        /// <param name="query">
        /// SQL command to execute.
        /// </param>
        /// <param name="parameters">
        /// List of parameters to be bound to the query.
        /// </param>
        /// <param name="fieldsInfo">
        /// Returned columns info array. 0-based 2-dimensional array (field, property). Properties are 0-based: DataServerColumnName(0), ClientDataType(1), DataServerDataType(2), DataLength(3), OriginalDataLength(4), NumericScale(5), PrimaryKeyPosition(6), IsNullable(7), IsAutoIncrement(8), IsUpdateable(9).
        /// </param>
        /// <returns>
        /// An array with the result set (0-based 2-dimensional array, [field, row]).
        /// </returns>
        public Array ExecSQL(string query, IEnumerable<object> parameters, out Array fieldsInfo)
        {
            return doExecSQL(query, Utils.ConvertCollectionToArray(parameters), out fieldsInfo, true);
        }

        private Array doExecSQL(string query, object[] parameters, out Array fieldsInfo, bool getFieldsInfo)
        {
            // Missing.Value tells COM interop that an optional argument was omitted; null is
            // passed differently.
            object notSpecified = System.Reflection.Missing.Value;
            fieldsInfo = null;

            // With no parameters, the parameters argument is sent as omitted instead of as a null
            // array.
            object paramsArray = (parameters != null) ? parameters : notSpecified;
            // fieldsInfo is always null at this point, so when column info is wanted a null is
            // sent for the server to fill in; otherwise the argument is omitted.
            object fieldsArray = getFieldsInfo ? fieldsInfo : notSpecified;

            // ExecSQL is only on IICUserDB3, so the user database object must implement that newer
            // interface.
            Array res = (Array)Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IICUserDB3>(TheUserDB).ExecSQL(query, ref paramsArray, ref fieldsArray);

            // Callers always get a non-null fieldsInfo: the server's array when it was requested
            // and returned, or an empty 0 by 0 array otherwise.
            fieldsInfo = (fieldsArray != null && getFieldsInfo) ? (Array)fieldsArray : new object[0, 0];
            // An empty result also becomes a 0 by 0 array, so GetLength(0) is 0 and callers need
            // no null check.
            if (res == null) res = new object[0, 0];
            return res;
        }

        /// <summary>
        /// Validates the specified worklist.  If the worklist currently exists, it will return the existing worklist without any changes;  otherwise, it will create the worklist depending upon other settings.
        /// </summary>
        /// <param name="repository">
        /// The repository for which validation will occur.
        /// </param>
        /// <param name="account">
        /// A user's account name.
        /// </param>
        /// <returns>
        /// The validated or new worklist.
        /// </returns>
        public string GetCreateWorkList(BCRepository repository, string account)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");

            // The section comes from the repository's persistence interface and is released by the
            // using block once the worklist call returns.
            var section = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IPersistAMSection>(repository.TheRepository).AMSection;
            using (section)
            {
                // The section supplies the worklist naming rules that the server uses when it has
                // to create a worklist.
                return TheUserDB.GetCreateWorkList(Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IICWorkListNaming>(section), account);
            }
        }

        /// <summary>
        /// Retrieves information about a group.
        /// </summary>
        /// <param name="groupID">
        /// The numeric identifier of a user group.
        /// </param>
        /// <returns>
        /// Information about a group.
        /// </returns>
        public Array GetUsersInfo(int groupID)
        {
            // The overloads without activeOnly default it to true, so only active users are
            // returned.
            return doGetUserInfo(groupID, true);
        }
       
        /// <summary>
        /// Retrieves information about the users in a group.
        /// </summary>
        /// <param name="groupID">
        /// An ID that identifies a group.
        /// </param>
        /// <param name="activeOnly">
        /// Specifies whether to retrieve info about active or all users.
        /// </param>
        /// <returns>
        /// Information about the users in a group.
        /// </returns>
        public Array GetUsersInfo(int groupID, bool activeOnly)
        {
            return doGetUserInfo(groupID, activeOnly);
        }

        /// <summary>
        /// Retrieves information about a group.
        /// </summary>
        /// <param name="groupName">
        /// The name of a group.
        /// </param>
        /// <returns>
        /// Information about a group.
        /// </returns>
        public Array GetUsersInfo(string groupName)
        {
            return doGetUserInfo(groupName, true);
        }

        /// <summary>
        /// Retrieves information about the users in a group.
        /// </summary>
        /// <param name="groupName">
        /// The name of a group.
        /// </param>
        /// <param name="activeOnly">
        /// Specifies whether to retrieve info about active or all users.
        /// </param>
        /// <returns>
        /// Information about the users in a group.
        /// </returns>
        public Array GetUsersInfo(string groupName, bool activeOnly)
        {
            return doGetUserInfo(groupName, activeOnly);
        }
       
        /// <summary>
        /// Retrieves information about a list of users based on their worklist.
        /// </summary>
        /// <param name="userWorkLists">
        /// The list of valid worklists for which to retrieve information.
        /// </param>
        /// <returns>
        /// An array that contains specified user information.
        /// </returns>
        public Array GetUsersInfo(IEnumerable<string> userWorkLists)
        {
            // The worklists are converted to an array so the COM call receives a variant array of
            // keys.
            return doGetUserInfo(Utils.ConvertCollectionToArray(userWorkLists), true);
        }

        /// <summary>
        /// Retrieves information about a list of users based on their worklist.
        /// </summary>
        /// <param name="userWorkLists">
        /// The list of valid worklists for which to retrieve information.
        /// </param>
        /// <param name="activeOnly">
        /// Specifies whether to retrieve info about active or all users.
        /// </param>
        /// <returns>
        /// An array that contains specified user information.
        /// </returns>
        public Array GetUsersInfo(IEnumerable<string> userWorkLists, bool activeOnly)
        {
            return doGetUserInfo(Utils.ConvertCollectionToArray(userWorkLists), activeOnly);
        }

        /// <summary>
        /// Retrieves information about group users.
        /// </summary>
        /// <param name="groupID">
        /// An ID that identifies a group. If groupID is 0, the query returns all users.
        /// </param>
        /// <param name="flags">
        /// A set of flags governing which users to return and what information to return about them.
        /// </param>
        /// <returns>
        /// An array that contains user properties.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Compat")]
        public Array GetUsersInfo(int groupID, UserInfoFlags flags)
        {
            return doGetUserInfoEx(groupID, flags);
        }

        /// <summary>
        /// Retrieves information about group users.
        /// </summary>
        /// <param name="groupName">
        /// A name that identifies a group. If null, the query returns all users.
        /// </param>
        /// <param name="flags">
        /// A set of flags governing which users to return and what information to return about them.
        /// </param>
        /// <returns>
        /// An array that contains user properties.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Compat")]
        public Array GetUsersInfo(string groupName, UserInfoFlags flags)
        {
            return doGetUserInfoEx(groupName, flags);
        }

        /// <summary>
        /// Retrieves information about group users.
        /// </summary>
        /// <param name="userWorkLists">
        /// A collection of valid worklists for which to retrieve information. If userKeys == null, the query returns all users.
        /// </param>
        /// <param name="flags">
        /// A set of flags governing which users to return and what information to return about them.
        /// </param>
        /// <returns>
        /// An array that contains user properties.
        /// </returns>
        public Array GetUsersInfo(IEnumerable<string> userWorkLists, UserInfoFlags flags)
        {
            // When userWorkLists is null the key passed is presumably null as well, and the
            // documented behaviour is that all users are returned.
            return doGetUserInfoEx(Utils.ConvertCollectionToArray(userWorkLists), flags);
        }
        
        private Array doGetUserInfo(object userKeys, bool activeOnly)
        {
            // The key may be an ID, a name or an array of worklists; the COM method tells them
            // apart by the variant type.
            return (Array)TheUserDB.GetUsersInfo(ref userKeys, activeOnly);
        }

        private Array doGetUserInfoEx(object userKeys, UserInfoFlags flags)
        {
            // GetUsersInfoEx is only on IICUserDB2, and the flags enum is passed as its underlying
            // int.
            return (Array)Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IICUserDB2>(TheUserDB).GetUsersInfoEx(ref userKeys, (int)flags);
        }

        /// <devdoc>
        /// This method returns ID of the user with the specified work list.
        /// </devdoc>
        internal int? WorkListToId(string workList)
        {
            return WorkListToId(workList, null);
        }

        /// <devdoc>
        /// This method returns ID of the user with the specified work list, provided that the user meets an additional condition.
        /// </devdoc>
        internal int? WorkListToId(string workList, string filter)
        {
            // The worklist is bound as a parameter, but filter is appended as raw SQL text. For
            // example, with filter "Active = 1" this builds "SELECT UserID FROM Users WHERE
            // WorkList = ? AND Active = 1".
            var sql = string.Format("SELECT {0} FROM {1} WHERE {2} = ?{3}",
                                    ICUDB_USERID, ICUDB_USERS, ICUDB_WORKLIST, !string.IsNullOrEmpty(filter) ? " AND " + filter : "");
            var result = ExecSQL(sql, new[] { workList });
            // The result is indexed [field, row], so dimension 0 is the field count; an empty
            // result from doExecSQL is 0 by 0, which means no match.
            if (result.GetLength(0) == 0 || result.GetLength(1) == 0)
                return null;
            // Takes the first field of the first row; if several users share the worklist, only
            // the first row counts.
            return (int?)result.GetValue(0, 0);
        }

        /// <devdoc>
        /// This method returns ID of the user group with the specified name.
        /// </devdoc>
        internal int? GroupNameToId(string groupName)
        {
            return GroupNameToId(groupName, null);
        }

        /// <devdoc>
        /// This method returns ID of the user group with the specified name, provided that the group meets an additional condition.
        /// </devdoc>
        internal int? GroupNameToId(string groupName, string filter)
        {
            // Same pattern as WorkListToId, but matches group Name and returns GroupID.
            var sql = string.Format("SELECT {0} FROM {1} WHERE {2} = ?{3}",
                                    ICUDB_GROUPID, ICUDB_GROUPS, ICUDB_NAME, !string.IsNullOrEmpty(filter) ? " AND " + filter : "");
            var result = ExecSQL(sql, new[] { groupName });
            if (result.GetLength(0) == 0 || result.GetLength(1) == 0)
                return null;
            // The cast assumes the server returns the ID as a boxed int.
            return (int?)result.GetValue(0, 0);
        }

        #endregion
    }
}
