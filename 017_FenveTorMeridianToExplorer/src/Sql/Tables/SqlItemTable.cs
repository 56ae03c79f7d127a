/*
 * Adds staging rows that are not yet in the target item table, then writes each new item's
 * identity back onto its staging row, using two MERGE statements run in order.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;
using System.Collections.Generic;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    public class SqlItemTable : ItemTable
    {        
        public SqlItemTable( IRepositoryDao dao, BusinessObjectCategory category ) : base( dao, category )
        {
        }

        protected override void InsertNewItems(
            int importSourceId, 
            IEnumerable<string> insertColumnNames, 
            IEnumerable<string> insertColumnValues, 
            string newItemsTableName
        )
        {
            // Staging rows whose InternalID matches no target Id are inserted, with importSourceId
            // written into the SQL as a literal. OUTPUT copies each new Id, with the row's
            // ExternalID, GlobalID and FtUpdated, into newItemsTableName.
            Execute( new BCMergeCommandBuilder( Dao, TargetTableName, TempTableName )
            {
                On = "target.Id = source.InternalID",
                WhenNotMatched = "INSERT (" + RootIdColumnName + ",ImportSourceID," + string.Join( ",", insertColumnNames ) + ") " + 
                                 $"VALUES(source.RootId,{importSourceId},{string.Join( ",", insertColumnValues )})",
                Output = "INSERTED.Id,source.RootId,source.ExternalID,source.GlobalID,source.FtUpdated INTO " + newItemsTableName,
            } );
            // This step needs the first merge to have filled newItemsTableName. It links rows by
            // ExternalID and sets InternalID to the new Id.
            Execute( new BCMergeCommandBuilder( Dao, TempTableName, newItemsTableName )
            {
                On = "target.ExternalID = source.ExternalId",
                WhenMatched = "UPDATE SET InternalID=source.ID"
            } );
        }
    }
}
