/*
 * Supplies the Oracle SQL behind user, group, account-map and site storage for the security base
 * class. Group and account-map lists go through OracleUtils.ExecutePagedReader. User lists go
 * through GetFilteredUsersCore, which counts on its own connection and then pages with ROW_NUMBER
 * through the base ExecuteCommand. Inserts return generated IDs by writing RETURNING ... INTO into
 * a ReturnValue parameter, and CreateUserCore, CreateSiteCore and EnsureUserBelongToEveryone run
 * on a DbQueryScope supplied by the caller. Name filters are either bound as parameters or inlined
 * after quote escaping, and sort strings are checked character by character before they are
 * spliced into ORDER BY.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.Exceptions;
using FenveTor.EnterpriseService.Data.Oracle.Supports;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.Supports;

namespace FenveTor.EnterpriseService.Data.Oracle.Security
{
    public class OracleSecurityDao : DbSecurityDao
    {
        public OracleSecurityDao(OracleDaoFacade facade) : base(facade)
        {
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, and turns
        /// null into an empty string. Example: O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// True when every character is a letter, digit, underscore or double quote. A plain or
        /// quoted column name passes, but "NAME DESC" fails because of its space, and callers then
        /// fall back to their default order. An empty string would return true, so callers check
        /// for null or empty first.
        /// </summary>
        private static bool IsSafeSortExpression(string value)
        {
            return value.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '"');
        }

        /// <summary>
        /// Returns every account mapped to the user: page start 0 and size int.MaxValue select all
        /// rows, and the total count is discarded.
        /// </summary>
        protected override List<WinIdentityInfo> GetAssociatedAccountsCore(int bcUserID)
        {
            var accounts = new List<WinIdentityInfo>();


            var parameters = new Dictionary<string, object>();
            var actualCount = -1;
            // The key is used verbatim as the bind name in both the count query and the page
            // query.
            var userParameter = ":userIdParam";
            parameters.Add(userParameter, bcUserID);
            var where = $"BCUserID = {userParameter}";
            // "Prior" is quoted because PRIOR is an Oracle SQL keyword; the quotes also make the
            // column name case-sensitive.
            OracleUtils.ExecutePagedReader(ConnectionString, "BCUserID, SID, AccountName", "BCUserAcountMap", where ,
                "\"Prior\"", 0, int.MaxValue, parameters,
                mapReader =>
                {
                    while (mapReader.Read())
                    {
                        var account = ReadUserAccountDataFromReader(mapReader);
                        accounts.Add(account);
                    }
                }, out actualCount);

            return accounts;
        }

        protected override EnterpriseUserGroupCollection GetGroupsCore(int pageStart, int pageSize, string nameFilter,
            string sort, bool isAsc)
        {
            var groupColl = new EnterpriseUserGroupCollection();

            var actualCount = -1;

            var filter = new StringBuilder();
            var parameters = new Dictionary<string, object>();

            // The filter is bound rather than inlined, and wrapped in % so it matches anywhere in
            // NAME; for example, adm becomes %adm%.
            if (!string.IsNullOrWhiteSpace(nameFilter))
            {
                parameters.Add(":SearchNameParam", $"%{nameFilter}%");
                filter.Append(" NAME like :SearchNameParam ");
            }

            // Example: sort DISPLAYNAME with isAsc false gives ' DISPLAYNAME DESC '. An empty or
            // rejected sort gives NAME in ascending default order and ignores isAsc.
            var orderBy = string.IsNullOrEmpty(sort) || !IsSafeSortExpression(sort)
                ? " \"NAME\" "
                : $" {sort} {(isAsc ? "ASC" : "DESC")} ";

            OracleUtils.ExecutePagedReader(ConnectionString, "ID, NAME, DISPLAYNAME, DESCRIPTION, Everyone, SiteID",
                "BCGroup", filter.ToString(), orderBy, pageStart, pageSize, parameters, groupReader =>
                {
                    while (groupReader.Read())
                    {
                        var group = ReadUserGroupDataFromReader(groupReader);
                        groupColl.Items.Add(group);
                    }
                }, out actualCount);

            // ActualCount is the total number of matching groups, not the number of groups on this
            // page.
            groupColl.ActualCount = actualCount;

            return groupColl;
        }

        /// <summary>
        /// customFilter goes into the WHERE clause unchanged and no parameters are bound, so it has
        /// to be complete SQL with inline literals; the order is always NAME.
        /// </summary>
        protected override EnterpriseUserGroupCollection GetFilteredGroupsCore(int pageStart, int pageSize,
            string customFilter)
        {
            var groupColl = new EnterpriseUserGroupCollection();
            var actualCount = -1;
            var filter = new StringBuilder();
            var parameters = new Dictionary<string, object>();
            if (!string.IsNullOrWhiteSpace(customFilter))
            {
                filter.Append($" {customFilter} ");
            }

            OracleUtils.ExecutePagedReader(ConnectionString, "ID, NAME, DISPLAYNAME, DESCRIPTION, Everyone, SiteID",
                "BCGroup", filter.ToString(), "\"NAME\"", pageStart, pageSize, parameters,
                groupReader =>
                {
                    while (groupReader.Read())
                    {
                        var group = ReadUserGroupDataFromReader(groupReader);
                        groupColl.Items.Add(group);
                    }
                }, out actualCount);

            groupColl.ActualCount = actualCount;
            return groupColl;
        }

        /// <summary>
        /// Inserts a group with only its name and returns the generated ID, which stays -1 if the
        /// delegate never assigns it.
        /// </summary>
        protected override int CreateGroupCore(string groupName)
        {
            var groupId = -1;
            ExecuteCommand(command =>
            {
                var nameParam = AddParameterWithValue(command, "GNAME", groupName);
                var pidParam = command.CreateParameter();
                pidParam.ParameterName = ":pid";
                pidParam.DbType = DbType.Int32;
                pidParam.Direction = ParameterDirection.ReturnValue;
                command.Parameters.Add(pidParam);

                // Oracle stores the '' display name and description as NULL.
                command.CommandText =
                    $" INSERT INTO BCGroup ( NAME,DisplayName,Description ) VALUES ( {nameParam},'','' ) RETURNING ID INTO {pidParam.ParameterName} ";

                // The scalar result is ignored; the ID comes back through pidParam.
                command.ExecuteScalar();

                groupId = (int) pidParam.Value;
            }, -1);

            return groupId;
        }

        /// <summary>
        /// Runs on the caller's scope and returns the new user ID taken from the RETURNING clause.
        /// </summary>
        protected override int CreateUserCore(DbQueryScope scope, string userName, int createdByID)
        {
            var userId = -1;

            using (var command = scope.CreateCommand())
            {
                var userNameParam = AddParameterWithValue(command, "USERNAME", userName);
                var creationParam = AddParameterWithValue(command, "CREATIONDATE", DateTime.UtcNow);
                // A createdByID of 0 or less is stored as NULL in both the creator and modifier
                // columns.
                var createdByParam = AddParameterWithValue(command, "CRETEDUSERID",
                    createdByID > 0 ? (object) createdByID : DBNull.Value);
                // This is a second UtcNow call, so DateAdded and DateModified can differ slightly.
                var modifyParam = AddParameterWithValue(command, "MODIFYDATE", DateTime.UtcNow);
                var modifiedByParam = AddParameterWithValue(command, "MODIFIEDBYID",
                    createdByID > 0 ? (object) createdByID : DBNull.Value);
                var managerParam = AddParameterWithValue(command, "MANAGERID", DBNull.Value);

                var pidParam = command.CreateParameter();
                pidParam.ParameterName = ":pid";
                pidParam.DbType = DbType.Int32;
                pidParam.Direction = ParameterDirection.ReturnValue;
                command.Parameters.Add(pidParam);

                // Every other column gets a literal: ActiveUser 1, ExtUser 0, LockedUser 0, and
                // empty strings that Oracle stores as NULL.
                command.CommandText =
                    $" INSERT INTO BCUser (NAME, OrgUnit, ActiveUser, DateAdded, AddedByUserID, DateModified, ModifiedByUserID, ManagerID, ExtUser, ExtKey, EmailAddress, Address, Initials, Title, DisplayName, Description, DefaultAccountName, LockedUser)   VALUES ( {userNameParam}, '', 1, {creationParam}, {createdByParam}, {modifyParam}, {modifiedByParam}, {managerParam}, 0, '', '','','', '', '', '', '', 0 ) RETURNING ID INTO {pidParam.ParameterName} ";

                command.ExecuteNonQuery();

                userId = (int) pidParam.Value;
            }
            return userId;
        }

        /// <summary>
        /// Turns a name-or-unit search and a sort column into SQL text for GetFilteredUsersCore,
        /// with no group restriction.
        /// </summary>
        protected override EnterpriseUserCollection GetUsersFilteredAndSortedCore(int pageStart, int pageSize,
            string sorting, bool isAsc, string nameAndUnitFilter)
        {
            var filter = string.Empty;

            if (!string.IsNullOrWhiteSpace(nameAndUnitFilter))
            {
                // Inlined instead of bound because GetFilteredUsersCore takes the filter as SQL
                // text; the same escaped value feeds both LIKE terms.
                var escapedFilter = EscapeLiteral(nameAndUnitFilter);
                filter = $" u.NAME like '%{escapedFilter}%' OR u.OrgUnit like '%{escapedFilter}%' ";
            }

            // Example: sorting Title with isAsc true gives ' u.Title ASC '; empty or rejected
            // input sorts by u.NAME.
            var orderBy = string.IsNullOrEmpty(sorting) || !IsSafeSortExpression(sorting)
                ? " u.NAME "
                : $" u.{sorting} {(isAsc ? "ASC" : "DESC")} ";

            return GetFilteredUsersCore(pageStart, pageSize, filter, 0, orderBy);
        }

        /// <summary>
        /// Filters by name substring and an optional group, sorting by the default u.NAME because
        /// no sort order is passed.
        /// </summary>
        protected override EnterpriseUserCollection GetUsersCore(int pageStart, int pageSize, string nameFilter,
            int groupFilter)
        {
            var filter = string.Empty;

            if (!string.IsNullOrWhiteSpace(nameFilter))
            {
                filter = $" u.NAME like '%{EscapeLiteral(nameFilter)}%' ";
            }

            return GetFilteredUsersCore(pageStart, pageSize, filter, groupFilter);
        }


        /// <summary>
        /// Returns one page of users plus the total match count. The count runs first on its own
        /// OracleConnection, and the page query then runs through ExecuteCommand. Each query builds
        /// its own WHERE clause and group parameter, because a bound parameter belongs to one
        /// command.
        /// </summary>
        protected override EnterpriseUserCollection GetFilteredUsersCore(int pageStart, int pageSize,
            string customFilter, int groupFilter, string sortOrder = null)
        {
            // ActualCount starts at 0 and is replaced only inside the page delegate.
            var userColl = new EnterpriseUserCollection {ActualCount = 0};

            // Default source: every user left-joined to its manager row, so the manager's display
            // name can be selected.
            var tableNames = "BCUSER u left join BCUSER m on u.MANAGERID = m.ID ";


            var actualCount = -1;


            var columns =
                "u.ID, u.NAME, u.ORGUNIT, u.ACTIVEUSER,  u.DATEADDED, u.ADDEDBYUSERID, u.DATEMODIFIED, u.MODIFIEDBYUSERID, u.MANAGERID, u.EXTUSER, u.ExtKey, u.EmailAddress, u.Address, u.Initials, u.Title,u.DisplayName, u.Description, u.DefaultAccountName,u.SecurityToken, u.SecurityTokenCreated, u.AllowFormsAuthentication, u.LockedUser, m.DisplayName as ManagerDisplayName";


            using (var connection = new OracleConnection(ConnectionString))
            {
                connection.Open();
                using (var countCommand = new OracleCommand())
                {
                    var where = new StringBuilder();
                    if (!string.IsNullOrWhiteSpace(customFilter))
                    {
                        where.Append($" {customFilter} ");
                    }

                    // With a group, the count replaces the manager join with the group-membership
                    // join and counts that group's membership rows.
                    if (groupFilter > 0)
                    {
                        tableNames =
                            " BCUser u INNER JOIN BCGroupUsers ON u.ID=BCGroupUsers.BCUserID ";

                        if (where.Length > 0)
                        {
                            where.Append(" AND ");
                        }

                        var groupIdParameter = AddParameterWithValue(countCommand,"GroupIDParam", groupFilter);
                        where.Append($" BCGroupUsers.BCGroupID = {groupIdParameter} ");
                    }

                    var countQuery = $"SELECT COUNT(*) FROM {tableNames}";
                    if (where.Length > 0)
                    {
                        countQuery += $" WHERE {where}";
                    }

                    countCommand.CommandText = countQuery;
                    countCommand.Connection = connection;
                    // Convert.ToInt32 accepts whatever numeric type the provider returns for
                    // COUNT(*).
                    actualCount = Convert.ToInt32(countCommand.ExecuteScalar());
                }
            }

            ExecuteCommand(command =>
            {
                var where = new StringBuilder();
                if (!string.IsNullOrWhiteSpace(customFilter))
                {
                    where.Append($" {customFilter} ");
                }

                // The page query keeps the manager join and adds the group join, so
                // ManagerDisplayName stays available.
                if (groupFilter > 0)
                {
                    tableNames =
                        " BCUser u left join BCUSER m on u.MANAGERID = m.ID INNER JOIN BCGroupUsers ON u.ID=BCGroupUsers.BCUserID ";

                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    var groupIdParameter = AddParameterWithValue(command, "GroupIDParam", groupFilter);
                    where.Append($" BCGroupUsers.BCGroupID = {groupIdParameter} ");
                }

                // pageStart is a row offset, not a page index: pageStart 40 with pageSize 20 keeps
                // Rw 41 to 60, and a negative start counts as 0.
                var minRow = Math.Max(0, pageStart);
                var maxRow = Math.Max(0, minRow + pageSize);
                var whereClause = string.Empty;
                if (where.Length > 0)
                {
                    whereClause = $" WHERE {where} ";
                }

                var minRowParam = AddParameterWithValue(command, "MinRow", minRow);
                var maxRowParam = AddParameterWithValue(command, "MaxRow", maxRow);
                // sortOrder has to be a complete ORDER BY body such as ' u.NAME DESC '; null or
                // empty sorts by name.
                var orderClause = string.IsNullOrEmpty(sortOrder) ? " u.NAME " : sortOrder;
                command.CommandText =
                    $"SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY {orderClause}) AS Rw, {columns} FROM {tableNames}  {whereClause} ) tmp WHERE Rw > {minRowParam} AND Rw <= {maxRowParam}";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var user = ReadUserDataFromReader(reader);
                        user.ManagerDisplayName = GetString(reader, reader.GetOrdinal("ManagerDisplayName"),
                            string.Empty);
                        userColl.Items.Add(user);
                    }
                }

                userColl.ActualCount = actualCount;
            }, -1);


            return userColl;
        }

        /// <summary>
        /// Adds the user to the Everyone group when that group exists; if there is none, nothing
        /// happens.
        /// </summary>
        protected override void EnsureUserBelongToEveryone(DbQueryScope scope, int userID)
        {
            var everyoneGroup = GetEveryoneGroup();
            if (everyoneGroup != null)
            {
                using (var command = scope.CreateCommand())
                {
                    var groupIdParameter = AddParameterWithValue(command, "groupId", everyoneGroup.BCID);
                    var userIdParameter = AddParameterWithValue(command, "userId", userID);
                    // The PL/SQL block counts the existing membership and inserts only when the
                    // count is 0, so repeated calls leave a single row.
                    command.CommandText =
                        $"declare ifexists int; begin  select count(*) into ifexists from BCGroupUsers where BCGroupID={groupIdParameter} AND BCUserID = {userIdParameter};  if ifexists = 0 then    insert into BCGroupUsers (BCGroupID, BCUserID) values ({groupIdParameter}, {userIdParameter});  END if; END; ";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the name, display name, e-mail and one account name for each user, filtered by
        /// name list and state bits.
        /// </summary>
        protected override EnterpriseUserInfoCollection GetUsersInfoCore(IList<string> userNames,
            EnterpriseUserState state)
        {
            // OUTER APPLY keeps users that have no mapped account, with a NULL AccountName, and
            // picks the account with the highest Prior. The ORDER BY sits inside the nested query
            // because Oracle assigns ROWNUM before ORDER BY in the same query block.
            var command =
                $"SELECT u.NAME, u.DISPLAYNAME, u.EMailAddress, da.AccountName FROM BCUSER u OUTER APPLY (SELECT * FROM (SELECT a.AccountName from BCUserAcountMap a where a.BCUserID = u.ID ORDER BY a.\"Prior\" DESC) WHERE ROWNUM = 1) da";

            var where = string.Empty;

            if (userNames != null && userNames.Count > 0)
            {
                // Drops duplicates and escapes and quotes each name, so [ann, O'Neil, ann] gives
                // 'ann','O''Neil'. A null or empty list adds no name filter, and every user
                // matches.
                var validNames = string.Join(",", userNames.Distinct().Select(userName => $"'{EscapeLiteral(userName)}'"));
                where = $"u.NAME IN ( {validNames} )";
            }

            // Only an exact Active or Inactive value filters; if both bits or neither are set,
            // active state is ignored. The ext-user bits below follow the same rule.
            var userStateMask = state & EnterpriseUserState.ActiveMask;

            if (userStateMask == EnterpriseUserState.Active || userStateMask == EnterpriseUserState.Inactive)
            {
                if (!string.IsNullOrEmpty(where))
                {
                    where += " AND ";
                }

                where +=
                    $"u.ActiveUser = '{(userStateMask == EnterpriseUserState.Active ? 1 : 0)}'";
            }

            var extStateMask = state & EnterpriseUserState.ExtUserMask;
            if (extStateMask == EnterpriseUserState.ExtUser || extStateMask == EnterpriseUserState.NotExtUser)
            {
                if (!string.IsNullOrEmpty(where))
                {
                    where += " AND ";
                }

                where +=
                    $"u.ExtUser = '{(extStateMask == EnterpriseUserState.ExtUser ? 1 : 0)}'";
            }

            if (!string.IsNullOrEmpty(where))
            {
                // Example: names [ann] with state Active give WHERE( u.NAME IN ( 'ann' ) AND
                // u.ActiveUser = '1' ).
                command += $" WHERE( {where} )";
            }


            return ExecuteGetUsersInfo(command);
        }

        /// <summary>
        /// Works like GetUsersInfoCore but joins to one group's members; a groupID of 0 or less
        /// returns an empty collection without running a query.
        /// </summary>
        protected override EnterpriseUserInfoCollection GetGroupUsersInfoCore(int groupID, EnterpriseUserState state)
        {
            var userInfoColl = new EnterpriseUserInfoCollection();
            if (groupID > 0)
            {
                var command =
                    $"SELECT u.NAME, u.DISPLAYNAME, u.EMailAddress, da.AccountName FROM BCUSER u INNER JOIN  BCGROUPUSERS gu ON u.ID = gu.BCUSERID OUTER APPLY (SELECT * FROM (SELECT a.AccountName from BCUserAcountMap a where a.BCUserID = u.ID ORDER BY a.\"Prior\" DESC) WHERE ROWNUM = 1) da";

                // groupID is an int and is inlined as a number. This where is never empty, so each
                // state term is joined with AND.
                var where = $"gu.BCGroupID = {groupID} ";

                var userStateMask = state & EnterpriseUserState.ActiveMask;

                if (userStateMask == EnterpriseUserState.Active || userStateMask == EnterpriseUserState.Inactive)
                {
                    if (!string.IsNullOrEmpty(where))
                    {
                        where += " AND ";
                    }

                    where +=
                        $"u.ActiveUser = '{(userStateMask == EnterpriseUserState.Active ? 1 : 0)}'";
                }

                var extStateMask = state & EnterpriseUserState.ExtUserMask;
                if (extStateMask == EnterpriseUserState.ExtUser || extStateMask == EnterpriseUserState.NotExtUser)
                {
                    if (!string.IsNullOrEmpty(where))
                    {
                        where += " AND ";
                    }

                    where +=
                        $"u.ExtUser = '{(extStateMask == EnterpriseUserState.ExtUser ? 1 : 0)}'";
                }

                if (!string.IsNullOrEmpty(where))
                {
                    command += $" WHERE( {where} )";
                }


                userInfoColl = ExecuteGetUsersInfo(command);

            }

            return userInfoColl;
        }

        /// <summary>
        /// Inserts the site on the caller's scope and returns the ID that RETURNING writes into
        /// pidParam.
        /// </summary>
        protected override int CreateSiteCore(DbQueryScope scope, EnterpriseSite site)
        {
            using (var command = scope.CreateCommand())
            {
                var namePrm = AddParameterWithValue(command, "NamePrm", site.Name);
                var descPrm = AddParameterWithValue(command, "DescriptionPrm", site.Description);

                var pidParam = command.CreateParameter();
                pidParam.ParameterName = ":pid";
                pidParam.DbType = DbType.Int32;
                pidParam.Direction = ParameterDirection.ReturnValue;
                command.Parameters.Add(pidParam);

                command.CommandText =
                    $"INSERT INTO BCSite (Name, Description) VALUES ({namePrm}, {descPrm}) RETURNING ID INTO {pidParam.ParameterName}";

                command.ExecuteNonQuery();


                return (int) pidParam.Value;
            }
        }
    }
}
