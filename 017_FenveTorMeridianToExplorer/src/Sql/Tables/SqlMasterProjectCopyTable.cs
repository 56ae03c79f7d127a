/*
 * Inserts a record into the table named after the category and returns its new identity.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    public class SqlMasterProjectCopyTable : MasterProjectCopyTable
    {
        public SqlMasterProjectCopyTable( IRepositoryDao dao, BusinessObjectCategory category ) : base( dao, category )
        {
        }

        protected override int CreateNewRecord( BCParameter prmAnyRootId )
        {
            // For Document, this inserts into Document (DocumentRootID). SCOPE_IDENTITY returns
            // the identity made in the same batch as a decimal, so it is converted to int.
            return Convert.ToInt32(ExecuteScalar($"INSERT INTO {Category} ({Category}RootID) VALUES ({prmAnyRootId});" +
                                                  "SELECT SCOPE_IDENTITY()",
                new object[] { prmAnyRootId }));
        }
    }
}
