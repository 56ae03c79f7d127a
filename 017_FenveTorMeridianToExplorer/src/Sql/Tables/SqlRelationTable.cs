/*
 * Gives relation tables the SQL Server form of an update that runs only when a check finds
 * nothing.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    public class SqlRelationTable : RelationTable
    {
        public SqlRelationTable( IRepositoryDao dao, BusinessObjectCategory category ) : base( dao, category )
        {
        }

        protected override string UpdateNotIfExists( string existQuery, string updateQuery )
        {
            // updateQuery runs only if existQuery returns no rows. The semicolon ends the inner
            // statement before END.
            return "IF NOT EXISTS(" + existQuery + ") BEGIN  " + updateQuery + "; END ";
        }
    }
}
