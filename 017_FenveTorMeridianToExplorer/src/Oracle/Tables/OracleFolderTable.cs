/*
 * Oracle folder table that adds nothing to FolderTable and only forwards the repository instance.
 */
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleFolderTable : FolderTable
    {
        public OracleFolderTable(IRepositoryDao dao) : base(dao)
        {
        }
    }
}
