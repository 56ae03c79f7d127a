/*
 * Implements the SQL Server side of the identity store: paged and filtered reads of users and
 * groups, listing a user's mapped Windows accounts, inserting groups, users and sites, and adding
 * a user to the Everyone group. The paged reads build a column list, a FROM clause, a WHERE
 * fragment and an ORDER BY, then hand them to SqlUtils.ExecutePagedReader, which counts the
 * matching rows and returns one page. Each row is mapped by ReadUserDataFromReader or
 * ReadUserGroupDataFromReader, and the count is stored in ActualCount.
 * GetUsersFilteredAndSortedCore and GetUsersCore only shape a filter and delegate to
 * GetFilteredUsersCore. The user-info queries are built as complete SQL text and run by
 * ExecuteGetUsersInfo, while the create methods insert a row and read back SCOPE_IDENTITY as the
 * new ID.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.EnterpriseService.Data.Supports.Expressions;
using System.Data;
using System.Data.SqlClient;
using FenveTor.EnterpriseService.Data.Sql.Supports;

namespace FenveTor.EnterpriseService.Data.Sql.Security
{
    /// <summary>
    /// Store Identity data to Sql server.
    /// </summary>
    public class SqlSecurityDao : DbSecurityDao
    {
        /// <summary>
        /// Initializes a new instance of the SqlSecurityDao class.
        /// </summary>
        /// <param name="facade">The facade.</param>
        public SqlSecurityDao(SqlDaoFacade facade)
            : base(facade)
        {
        }

        /// <summary>
        /// Gets the users filtered and sorted (Core).
        /// </summary>
        /// <param name="pageStart">The page start.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="sorting">The sorting.</param>
        /// <param name="isAsc">The is asc.</param>
        /// <param name="nameAndUnitFilter">The name and unit filter.</param>
        /// <returns>A EnterpriseUserCollection.</returns>
        protected override EnterpriseUserCollection GetUsersFilteredAndSortedCore(int pageStart, int pageSize, string sorting, bool isAsc, string nameAndUnitFilter)
        {
            // An empty filter adds no WHERE fragment, so GetFilteredUsersCore pages through all
            // users.
            var filter = string.Empty;
            if (!string.IsNullOrWhiteSpace(nameAndUnitFilter))
            {
                // Single quotes are doubled so the value stays inside the LIKE literal, e.g. ab'c
                // becomes ab''c. The same text is matched against both NAME and OrgUnit, so
                // "sales" gives u.NAME like '%sales%' OR u.OrgUnit like '%sales%'.
                filter = string.Format(" u.NAME like '%{0}%' OR u.OrgUnit like '%{0}%'", nameAndUnitFilter.Replace("'", "''"));
            }

            // The sort column is used only if it is a single word of letters, digits or
            // underscores. Otherwise, or when it is empty, the order falls back to u.NAME with no
            // direction and isAsc is ignored. E.g. sorting "EmailAddress" with isAsc false gives "
            // u.EmailAddress DESC ".
            var orderBy = string.IsNullOrEmpty(sorting) || !Regex.IsMatch(sorting, @"^\w+$") ? " u.NAME " : string.Format(" u.{0} {1} ", sorting, isAsc ? "ASC" : "DESC");

            // A group filter of 0 keeps the plain user query without the group join.
            return GetFilteredUsersCore(pageStart, pageSize, filter, 0, orderBy);
        }

        /// <summary>
        /// This method retrieves users based only on their name filter. Must be overriden and in case
        /// a more complex filtering is needed, i.e. combined with group membership, then the base, the derived
        /// class must retrieved the group owered users and sorted them accordingly to the name filter.
        /// </summary>
        /// <param name="pageStart"></param>
        /// <param name="pageSize"></param>
        /// <param name="nameFilter">Like filter applied to both name and surname</param>
        /// <param name="groupFilter">Macro selector for filtering the users based on their group membership.</param>
        /// <returns></returns>
        protected override EnterpriseUserCollection GetUsersCore(int pageStart, int pageSize, string nameFilter, int groupFilter)
        {

            var filter = string.Empty;
            if (!string.IsNullOrWhiteSpace(nameFilter))
            {
                // Only NAME is matched here, with quotes doubled as in the sorted variant.
                filter = string.Format(" u.NAME like '%{0}%' ", nameFilter.Replace("'", "''"));
            }
            // groupFilter is passed through, and orderBy is left null so the callee sorts by
            // u.[NAME].
            return GetFilteredUsersCore(pageStart, pageSize, filter, groupFilter);
        }

        /// <summary>
        /// This method retrieves a page of users based on a custom filtering parameter on the query's
        /// where caluse.
        /// </summary>
        /// <param name="pageStart"></param>
        /// <param name="pageSize"></param>
        /// <param name="customFilter"></param>
        /// <param name="groupFilter"></param>
        /// <param name="orderBy"></param>
        protected override EnterpriseUserCollection GetFilteredUsersCore(int pageStart, int pageSize, string customFilter, int groupFilter, string orderBy = null)
        {
            // ActualCount starts at 0 and is replaced by the total count from the paged reader
            // once it has run.
            var result = new EnterpriseUserCollection { ActualCount = 0 };

            // The left self join on MANAGERID keeps users without a manager. The same FROM text is
            // used for both the count query and the page query, so ActualCount counts rows of this
            // join.
            string selectFrom = "[BCUSER] u left join [BCUSER] m on u.MANAGERID = m.ID";

            int actualCount = -1;

            StringBuilder where = new StringBuilder();

            List<SqlParameter> parameters = new List<SqlParameter>();

            string columnList = "u.[ID], u.[NAME], u.[ORGUNIT], u.[ACTIVEUSER],  u.[DATEADDED], u.[ADDEDBYUSERID], u.[DATEMODIFIED], u.[MODIFIEDBYUSERID], u.[MANAGERID], u.[EXTUSER], u.[ExtKey],u.[EmailAddress], u.[Address], u.[Initials], u.[Title],u.[DisplayName], u.[Description], u.[DefaultAccountName],u.[SecurityToken],u.[SecurityTokenCreated],u.[AllowFormsAuthentication],u.[LockedUser]";

            // customFilter is placed into the WHERE text as given, so it must be a complete
            // condition that refers to users through the alias u, or to the manager through m.
            if (!string.IsNullOrWhiteSpace(customFilter))
            {
                where.Append(string.Format(" {0} ", customFilter));
            }

            // A positive groupFilter is taken as a BCGroup ID. The inner join keeps only members
            // of that group, and its condition is joined to any custom filter with AND.
            if (groupFilter > 0)
            {
                selectFrom = "[BCUser] u left join [BCUSER] m on u.MANAGERID = m.ID INNER JOIN [BCGroupUsers] ON u.[ID]=[BCGroupUsers].[BCUserID] ";

                if (where.Length > 0)
                {
                    where.Append(" AND ");
                }
                // The group ID travels as a parameter. ExecutePagedReader copies it for the count
                // query and also appends @MinRow and @MaxRow to this same list.
                parameters.Add(new SqlParameter("@GroupIDParam", groupFilter));

                where.Append(" [BCGroupUsers].[BCGroupID] = @GroupIDParam ");
            }


            // Callers that pass no order get the default name sort, which ROW_NUMBER needs in
            // order to number the rows.
            orderBy = string.IsNullOrEmpty(orderBy) ? " u.[NAME] " : orderBy;

            // pageStart is a row offset, not a page number: pageStart 20 with pageSize 10 returns
            // rows 21 to 30 of the sorted result.
            using (SqlDataReader reader = SqlUtils.ExecutePagedReader(this.ConnectionString, columnList, selectFrom, where.ToString(), orderBy, pageStart, pageSize, parameters, out actualCount))
            {
                while (reader.Read())
                {
                    // Besides the listed columns, the page query also returns a leading Row
                    // column.
                    EnterpriseUser item = ReadUserDataFromReader(reader);
                    result.Items.Add(item);
                }
            }
            result.ActualCount = actualCount;
            return result;
        }

        /// <summary>
        /// Gets the groups (Core).
        /// </summary>
        /// <param name="pageStart">The page start.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="nameFilter">The name filter.</param>
        /// <param name="sort">The sort.</param>
        /// <param name="isAsc">The is asc.</param>
        /// <returns>A EnterpriseUserGroupCollection.</returns>
        protected override EnterpriseUserGroupCollection GetGroupsCore(int pageStart, int pageSize, string nameFilter, string sort, bool isAsc)
        {

            var result = new EnterpriseUserGroupCollection();
            int actualCount = -1;

            StringBuilder where = new StringBuilder();

            List<SqlParameter> parameters = new List<SqlParameter>();

            string columnList = "[ID], [NAME],[DISPLAYNAME],[DESCRIPTION],[Everyone],[SiteID]";

            if (!string.IsNullOrWhiteSpace(nameFilter))
            {
                // Here the filter is a parameter rather than inlined text, and the % wildcards are
                // added to the value, so "adm" matches any NAME containing adm and quotes need no
                // doubling.
                parameters.Add(new SqlParameter("@SearchNameParam", string.Format("%{0}%", nameFilter)));
                where.Append(" [NAME] like @SearchNameParam ");
            }

            // This uses the same column check as for users, but the column is bracketed and
            // unqualified because BCGroup is the only table in the query.
            var orderBy = string.IsNullOrEmpty(sort) || !Regex.IsMatch(sort, @"^\w+$") ? " [NAME] " : string.Format(" [{0}] {1} ", sort, isAsc ? "ASC" : "DESC");

            using (SqlDataReader reader = SqlUtils.ExecutePagedReader(this.ConnectionString, columnList, "[BCGroup]", where.ToString(), orderBy, pageStart, pageSize, parameters, out actualCount))
            {
                while (reader.Read())
                {
                    EnterpriseUserGroup item = ReadUserGroupDataFromReader(reader);
                    result.Items.Add(item);
                }
            }
            result.ActualCount = actualCount;

            return result;

        }


        /// <summary>
        /// Gets the filtered groups (Core).
        /// </summary>
        /// <param name="pageStart">The page start.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="customFilter">The custom filter.</param>
        /// <returns>A EnterpriseUserGroupCollection.</returns>
        protected override EnterpriseUserGroupCollection GetFilteredGroupsCore(int pageStart, int pageSize, string customFilter)
        {
            var result = new EnterpriseUserGroupCollection();
            int actualCount = -1;

            StringBuilder where = new StringBuilder();

            List<SqlParameter> parameters = new List<SqlParameter>();

            string columnList = "[ID], [NAME],[DISPLAYNAME],[DESCRIPTION],[Everyone],[SiteID]";

            // Only customFilter narrows the groups. The parameter list stays empty apart from the
            // paging bounds that ExecutePagedReader adds, and the order is fixed to NAME.
            if (!string.IsNullOrWhiteSpace(customFilter))
            {
                where.Append(string.Format(" {0} ", customFilter));
            }

            using (SqlDataReader reader = SqlUtils.ExecutePagedReader(this.ConnectionString, columnList, "[BCGroup]", where.ToString(), " [NAME] ", pageStart, pageSize, parameters, out actualCount))
            {
                while (reader.Read())
                {
                    EnterpriseUserGroup item = ReadUserGroupDataFromReader(reader);
                    result.Items.Add(item);
                }
            }

            result.ActualCount = actualCount;

            return result;

        }

        /// <summary>
        /// Gets the associated accounts (Core).
        /// </summary>
        /// <param name="bcUserID">The user id.</param>
        /// <returns>A List of WinIdentityInfos.</returns>
        protected override List<WinIdentityInfo> GetAssociatedAccountsCore(int bcUserID)
        {
            var result = new List<WinIdentityInfo>();
            List<SqlParameter> parameters = new List<SqlParameter>();
            int actualCount = -1;
            // The integer ID is formatted directly into the text, so this query needs no
            // parameter.
            string where = string.Format("[BCUserID] = {0}", bcUserID);
            var columnList = "[BCUserID],[SID],[AccountName]";
            // An offset of 0 and a page size of int.MaxValue give maxRow int.MaxValue, so every
            // mapped account of the user is returned, ordered by Prior ascending. The total count
            // is computed but not passed back.
            using (SqlDataReader reader = SqlUtils.ExecutePagedReader(ConnectionString, columnList, "[BCUserAcountMap]", where, "[Prior]", 0, int.MaxValue, parameters, out actualCount))
            {
                while (reader.Read())
                {
                    WinIdentityInfo item = ReadUserAccountDataFromReader(reader);
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the group (Core).
        /// </summary>
        /// <param name="groupName">The group name.</param>
        /// <returns>An Int32 - New group ID</returns>
        protected override int CreateGroupCore(string groupName)
        {

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddWithValue("@GNAME", groupName);

                    // DisplayName and Description start as empty strings. SCOPE_IDENTITY yields a
                    // decimal, and the CAST to int in SQL lets the (int) unboxing below succeed
                    // where a boxed decimal would throw.
                    cmd.CommandText =
                        " INSERT INTO [BCGroup] ( [NAME], [DisplayName], [Description] ) VALUES ( @GNAME,'','' ); SELECT CAST(SCOPE_IDENTITY() AS int); ";

                    return (int)cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Creates the user (Core).
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="userName">The user name.</param>
        /// <param name="createdByID">The created by ID.</param>
        /// <returns>The new user ID.</returns>
        protected override int CreateUserCore(DbQueryScope scope, string userName, int createdByID)
        {
            var result = -1;
            // The command comes from the caller's scope rather than from a new connection, so the
            // insert runs on whatever connection the scope holds, alongside the caller's other
            // steps.
            using (SqlCommand cmd = (SqlCommand)scope.CreateCommand(-1))
            {

                cmd.CommandType = CommandType.Text;
                cmd.Parameters.AddWithValue("@USERNAME", userName);
                // DateTime.UtcNow is read twice, so DateAdded and DateModified may differ by a few
                // ticks.
                cmd.Parameters.AddWithValue("@CREATIONDATE", DateTime.UtcNow);
                // A createdByID of 0 or less stores NULL in both AddedByUserID and
                // ModifiedByUserID instead of the number.
                cmd.Parameters.AddWithValue("@CRETEDUSERID", createdByID > 0 ? createdByID : (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@MODIFYDATE", DateTime.UtcNow);
                cmd.Parameters.AddWithValue("@MODIFIEDBYID", createdByID > 0 ? createdByID : (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@MANAGERID", DBNull.Value);

                // New users start active, not external and not locked, with every text column
                // empty and no manager. The trailing SELECT returns the new ID.
                cmd.CommandText =
                    " INSERT INTO [BCUser] ([NAME], [OrgUnit], [ActiveUser], [DateAdded], [AddedByUserID], [DateModified], [ModifiedByUserID], [ManagerID], [ExtUser], [ExtKey], [EmailAddress], [Address], [Initials], [Title], [DisplayName], [Description], [DefaultAccountName], [LockedUser] )  " +
                    " VALUES ( @USERNAME, '', 1, @CREATIONDATE, @CRETEDUSERID, @MODIFYDATE, @MODIFIEDBYID, @MANAGERID, 0,'','','','', '', '', '', '', 0 ); " +
                    "SELECT CAST(SCOPE_IDENTITY() AS int); ";

                result = (int)cmd.ExecuteScalar();

            }
            return result;
        }

        protected override void EnsureUserBelongToEveryone(DbQueryScope scope, int userID)
        {
            // When GetEveryoneGroup returns null, nothing is written. Otherwise the insert is
            // guarded by IF NOT EXISTS, so calling this again for an existing member adds no
            // duplicate row.
            var everyoneGroup = GetEveryoneGroup();
            if (everyoneGroup != null)
            {
                using (var cmd = scope.CreateCommand(-1))
                {
                    cmd.CommandText = string.Format(
                        @"If Not Exists(SELECT [BCUserID], [BCGroupID] from [BCGroupUsers] where [BCGroupID]={0} AND [BCUserID] = {1}) Begin insert into [BCGroupUsers] ([BCGroupID],[BCUserID]) values ({0}, {1}) End ",
                        everyoneGroup.BCID,
                        userID);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        protected override EnterpriseUserInfoCollection GetUsersInfoCore(IList<string> userNames, EnterpriseUserState state)
        {
            // For each user, OUTER APPLY picks the mapped account with the highest Prior, or NULL
            // when the user has none, so users without accounts still appear.
            string query = string.Format(
                @"SELECT u.NAME, u.DISPLAYNAME, u.EMailAddress, da.AccountName FROM BCUSER as u 
						OUTER APPLY (SELECT TOP (1) a.AccountName from BCUserAcountMap as a where a.BCUserID = u.ID ORDER BY a.[Prior] DESC) as da");

            var whereClause = string.Empty;
            if (userNames != null && userNames.Count > 0)
            {
                // Names are de-duplicated, a null name becomes an empty string, and each name has
                // its quotes doubled and is wrapped in quotes, e.g. [a, b'c, a] gives 'a','b''c'.
                // A null or empty list adds no name condition.
                var names = string.Join(",", userNames.Distinct().Select(userName => string.Format("'{0}'", (userName ?? string.Empty).Replace("'", "''"))));
                whereClause = string.Format("u.NAME IN ( {0} )", names);
            }

            // A condition is added only when exactly one of Active and Inactive is set; both or
            // neither leave activity unfiltered. The same rule holds for Synced and NoSynced
            // below, e.g. Active|Synced|NoSynced yields only u.ActiveUser = '1'.
            var statusFilter = state & (EnterpriseUserState.Active | EnterpriseUserState.Inactive);
            if (statusFilter == EnterpriseUserState.Active || statusFilter == EnterpriseUserState.Inactive)
            {
                if (!string.IsNullOrEmpty(whereClause))
                    whereClause += " AND ";
                whereClause += String.Format("u.ActiveUser = '{0}'", statusFilter == EnterpriseUserState.Active ? 1 : 0);
            }

            // Synced selects users with ExtUser 1, and NoSynced selects users with ExtUser 0.
            var syncFilter = state & (EnterpriseUserState.Synced | EnterpriseUserState.NoSynced);
            if (syncFilter == EnterpriseUserState.Synced || syncFilter == EnterpriseUserState.NoSynced)
            {
                if (!string.IsNullOrEmpty(whereClause))
                    whereClause += " AND ";
                whereClause += String.Format("u.ExtUser = '{0}'", syncFilter == EnterpriseUserState.Synced ? 1 : 0);
            }

            // A WHERE clause is appended only if at least one condition was built.
            if (!string.IsNullOrEmpty(whereClause))
            {
                query += string.Format(" WHERE( {0} )", whereClause);
            }

            return ExecuteGetUsersInfo(query);
        }

        protected override EnterpriseUserInfoCollection GetGroupUsersInfoCore(int groupID, EnterpriseUserState state)
        {
            var result = new EnterpriseUserInfoCollection();
            // A groupID of 0 or less returns an empty collection without running a query.
            if (groupID > 0)
            {
                string query = string.Format(
                    @"SELECT u.NAME, u.DISPLAYNAME, u.EMailAddress, da.AccountName FROM BCUSER as u 
						INNER JOIN  BCGROUPUSERS as gu ON u.ID = gu.BCUSERID
						OUTER APPLY (SELECT TOP (1) a.AccountName from BCUserAcountMap as a where a.BCUserID = u.ID ORDER BY a.[Prior] DESC) as da");

                // The group condition is always present, so each later filter is joined with AND.
                var whereClause = string.Format("gu.BCGroupID = {0} ", groupID);

                var statusFilter = state & (EnterpriseUserState.Active | EnterpriseUserState.Inactive);
                if (statusFilter == EnterpriseUserState.Active || statusFilter == EnterpriseUserState.Inactive)
                {
                    if (!string.IsNullOrEmpty(whereClause))
                        whereClause += " AND ";
                    whereClause += String.Format("u.ActiveUser = '{0}'", statusFilter == EnterpriseUserState.Active ? 1 : 0);
                }

                var syncFilter = state & (EnterpriseUserState.Synced | EnterpriseUserState.NoSynced);
                if (syncFilter == EnterpriseUserState.Synced || syncFilter == EnterpriseUserState.NoSynced)
                {
                    if (!string.IsNullOrEmpty(whereClause))
                        whereClause += " AND ";
                    whereClause += String.Format("u.ExtUser = '{0}'", syncFilter == EnterpriseUserState.Synced ? 1 : 0);
                }

                if (!string.IsNullOrEmpty(whereClause))
                {
                    query += string.Format(" WHERE( {0} )", whereClause);
                }

                result = ExecuteGetUsersInfo(query);
            }
            return result;
        }

        protected override int CreateSiteCore(DbQueryScope scope, EnterpriseSite site)
        {
            using (var cmd = scope.CreateCommand(-1))
            {
                // The text returned by AddParameterWithValue for the name and the description is
                // placed into the VALUES list of the insert below.
                AddParameterWithValue(cmd, "IDPrm", site.BCID);
                var namePrm = AddParameterWithValue(cmd, "NamePrm", site.Name);
                var descriptionPrm = AddParameterWithValue(cmd, "DescriptionPrm", site.Description);

                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "INSERT INTO BCSite (Name, Description) VALUES (" + namePrm + ", " + descriptionPrm + "); \r\n" +
                                  "SELECT CAST(SCOPE_IDENTITY() AS int); ";

                // Returns the identity value the database assigned to the new BCSite row.
                return (int)cmd.ExecuteScalar();
            }
        }
    }
}
