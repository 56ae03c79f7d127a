/*
 * Oracle variant of the revision custom table. Here the column holding the revision id in custom
 * tables is named ID.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleRevisionCustomTable : RevisionCustomTable
    {
        public OracleRevisionCustomTable(IRepositoryDao dao, BusinessObjectCategory category)
            : base(dao, category)
        {
        }

        protected override string GetRevisionIdColumnNameForCustomTable()
        {
            return "ID";
        }
    }
}
