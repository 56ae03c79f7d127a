/*
 * Oracle keyword table for one business object category; it passes the repository and the category
 * to KeywordTable, with null as the second argument.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleKeywordTable : KeywordTable
    {
        public OracleKeywordTable(IRepositoryDao dao, BusinessObjectCategory category) : base(dao, null, category)
        {
        }
    }
}
