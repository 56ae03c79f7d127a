/*
 * A SQL Server user table whose name is bracketed, because USER is a reserved word in T-SQL.
 */
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    public class SqlUserTable : UserTable
    {
        public SqlUserTable(IRepositoryDao dao) : base(dao)
        {
        }

        protected override string UserTableName => "[User]";
    }
}
