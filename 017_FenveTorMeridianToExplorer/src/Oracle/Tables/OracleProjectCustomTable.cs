/*
 * Oracle project custom table that keeps all of ProjectCustomTable's behavior and only forwards
 * the repository instance.
 */
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleProjectCustomTable : ProjectCustomTable
    {
        public OracleProjectCustomTable(IRepositoryDao dao)
            : base(dao)
        {
        }
    }
}
