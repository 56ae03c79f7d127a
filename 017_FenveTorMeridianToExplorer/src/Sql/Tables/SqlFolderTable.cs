/*
 * A SQL Server folder table that only passes the DAO to the inherited FolderTable.
 */
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    public class SqlFolderTable : FolderTable
    {
        public SqlFolderTable(IRepositoryDao dao) : base(dao)
        {
        }
    }
}
