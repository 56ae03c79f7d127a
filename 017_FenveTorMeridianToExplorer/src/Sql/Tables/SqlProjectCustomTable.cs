/*
 * A SQL Server project custom table that only passes the DAO to the inherited ProjectCustomTable.
 */
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    public class SqlProjectCustomTable : ProjectCustomTable
    {
        public SqlProjectCustomTable(IRepositoryDao dao) : base(dao)
        {
        }
    }
}
