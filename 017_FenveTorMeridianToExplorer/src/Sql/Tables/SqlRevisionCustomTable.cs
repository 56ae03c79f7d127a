/*
 * Picks the revision id column of the custom table for the category.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    public class SqlRevisionCustomTable : RevisionCustomTable
    {
        public SqlRevisionCustomTable( IRepositoryDao dao, BusinessObjectCategory category ) : base( dao, category )
        {
        }

        /// <summary>
        /// Document maps to DocumentRevisionID. Every other category falls back to
        /// ObjectTagRevisionID.
        /// </summary>
        protected override string GetRevisionIdColumnNameForCustomTable()=>
            Category == BusinessObjectCategory.Document ? $"DocumentRevisionID" : $"ObjectTagRevisionID" ;
    }
}
