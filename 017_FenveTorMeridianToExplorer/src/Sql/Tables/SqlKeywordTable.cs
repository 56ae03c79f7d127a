/*
 * A SQL Server keyword table for one business object category. It passes null as the base
 * constructor's second argument and inherits everything else.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    public class SqlKeywordTable : KeywordTable
    {
        public SqlKeywordTable(IRepositoryDao dao, BusinessObjectCategory category) : 
            base(dao, null, category) {}
    }
}
