/*
 * Builds the Oracle form of a conditional update for relation tables. An anonymous PL/SQL block
 * runs the update only when the existence query finds no row.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleRelationTable : RelationTable
    {
        public OracleRelationTable(IRepositoryDao dao, BusinessObjectCategory category) : base(dao, category)
        {
        }

        protected override string UpdateNotIfExists(string existQuery, string updateQuery)
        {
            // The EXISTS test is read from dual into l_exist as 1 or 0, and updateQuery runs only
            // when it is 0.
            return "declare l_exist number(1); " +
                "begin  select case when exists("+existQuery+") then 1 else 0 end into l_exist from dual; "+
                "if l_exist = 0 then  "+updateQuery+";  "+
                "end if;end;";
        }
    }
}
