/*
 * Supplies the Oracle SQL text for user and user group queries, leaving execution and parameter
 * binding to the shared base class.
 */
using FenveTor.ExplorerServer.Data.Oracle.Common;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Oracle.UserManagement
{
    using global::Oracle.DataAccess.Client;
    using FenveTor.Afx.Extensions.Caching.GarveTia;
    using ExplorerServer.Data.UserManagement;

    internal sealed class OracleUserManagementDao : DbUserManagementDao
    {
        internal OracleUserManagementDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, OracleUtil dbUtil, OracleValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
        }

        protected override string SelectAllUsers()
        {
            // USER is reserved in Oracle, so the table name is quoted, which also makes it match
            // only a table named exactly User in that case.
            return string.Format("SELECT ID, NAME FROM \"User\" ");
        }

        protected override string InsertUser(string paramName)
        {
            // New users start active and are marked as not created by the profile provider; the
            // name arrives as a parameter placeholder.
            return string.Format(@"INSERT INTO ""User"" (Name,ISACTIVE,CreatedByProfileProvider) VALUES ({0},1,0)", paramName);
        }

        protected override string UpdateUser(string paramID, string paramName)
        {
            return string.Format(@"UPDATE ""User"" SET Name={1} WHERE ID={0}", paramID, paramName);
        }

        protected override string SelectAllUserGroups()
        {
            return string.Format("SELECT ID,Name FROM UserGroup");
        }

        protected override string InsertUserGroup(string paramName)
        {
            return string.Format("INSERT INTO UserGroup (Name) VALUES ({0})", paramName);
        }
    }
}
