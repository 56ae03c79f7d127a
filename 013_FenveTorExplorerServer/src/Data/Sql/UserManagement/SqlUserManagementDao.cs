using System.Data.SqlClient;

using FenveTor.Logging;

using FenveTor.Afx.Extensions.Caching.GarveTia;

using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.UserManagement;


namespace FenveTor.ExplorerServer.Data.Sql.UserManagement
{
    internal sealed class SqlUserManagementDao : DbUserManagementDao
    {
        internal SqlUserManagementDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, Sql.Common.SqlUtil dbUtil, Sql.Common.SqlValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {

        }
 
         
        /// <summary>
        /// [User] is bracketed because USER is a reserved word in SQL Server.
        /// </summary>
        override protected string SelectAllUsers()
        {
            return string.Format("SELECT ID,Name FROM [User]");
        }

        /// <summary>
        /// Simplify data object construction
        /// </summary>
        /// <returns>SQL Query for inserting a user into a relational database</returns>
        override protected string InsertUser(string paramName)
        {
            // New users are created active and marked as not created by the profile provider.
            return string.Format(@"INSERT INTO [User] (Name,ISACTIVE,CreatedByProfileProvider) VALUES ({0},1,0)", paramName);
        }

        /// <summary>
        /// Simplify data object construction
        /// </summary>
        /// <returns>SQL Query for updating a user in a relational database</returns>
        override protected string UpdateUser(string paramID, string paramName)
        {
            // Note the argument order: the ID is the first format argument and the name the
            // second.
            return string.Format(@"UPDATE [User] SET Name={1} WHERE ID={0}", paramID, paramName);
        }

        override protected string SelectAllUserGroups()
        {
            return string.Format("SELECT ID,Name FROM UserGroup");
        }

        /// <summary>
        /// Simplify data object construction
        /// </summary>
        /// <returns>SQL Query for inserting a new UserGroup into a relational database</returns>
        override protected string InsertUserGroup(string paramName)
        {
            return string.Format("INSERT INTO UserGroup (Name) VALUES ({0})", paramName);
        }
    }
}
