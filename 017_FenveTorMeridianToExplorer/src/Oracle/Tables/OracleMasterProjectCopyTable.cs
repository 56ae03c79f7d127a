/*
 * Creates a master project copy record on Oracle. It takes the next id from the category's
 * sequence, inserts a row that links that id to the root id, and returns the id.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleMasterProjectCopyTable : MasterProjectCopyTable
    {
        public OracleMasterProjectCopyTable(IRepositoryDao dao, BusinessObjectCategory category) : base(dao, category)
        {
        }

        protected override int CreateNewRecord(BCParameter prmAnyRootId)
        {
            // Sequence, table and root column names all come from the category name. For example,
            // Document gives Document_SEQ, table Document and column DocumentRootID.
            int newId = Convert.ToInt32(ExecuteScalar(string.Format("SELECT {0}_SEQ.nextval FROM Dual",Category)));
            Execute(string.Format("INSERT INTO {0} (ID,{1}RootID) VALUES ({2},{3})",Category, Category, newId, prmAnyRootId ), prmAnyRootId);
            return newId;
        }
    }
}
