/*
 * Adds imported items on Oracle, where ids come from a sequence. Rows in the temp table without an
 * InternalID first get sequence ids in the new-items table. Those ids are then copied back to the
 * temp rows by matching ExternalID. Last, temp rows whose InternalID is not yet an Id in the
 * target table are inserted there.
 */
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleItemTable : ItemTable
    {
        public OracleItemTable(IRepositoryDao dao, BusinessObjectCategory category) : base(dao, category)
        {
        }

        /// <summary>
        /// insertColumnNames and insertColumnValues are each joined with commas, so they must list
        /// the same number of entries in the same order.
        /// </summary>
        protected override void InsertNewItems(int importSourceId, IEnumerable<string> insertColumnNames, IEnumerable<string> insertColumnValues,
            string newItemsTableName)
        {
            // The Document category draws from Document_SEQ. Every other category draws from
            // ObjectTag_SEQ.
            string table = BusinessObjectCategory.Document == Category ? "Document_SEQ" : "ObjectTag_SEQ";
            //inserimos todos los que InternalId sea nulo
            Execute(
                "INSERT INTO " + newItemsTableName+ " (Id,RootID,ExternalId,GlobalId,Imported) " +
                " SELECT " + table + ".nextval, RootId,  ExternalID,GlobalID,FtUpdated  " +
                " FROM " + TempTableName + " WHERE InternalID IS NULL");
            

            //guardar los ids generados en tabla temporal
            Execute(new BCMergeCommandBuilder(Dao,TempTableName,newItemsTableName)
            {
                On = "target.ExternalID = source.ExternalId",
                WhenMatched = "UPDATE SET InternalID=source.ID",
            });

            // This merge has only a WhenNotMatched clause, so items already in the target table
            // are left unchanged. It relies on the merge above having filled InternalID for new
            // rows.
            Execute(new BCMergeCommandBuilder(Dao,TargetTableName,TempTableName)
            {
                On = "target.Id = source.InternalID",
                WhenNotMatched = "INSERT (ID," + RootIdColumnName + ",ImportSourceID," +
                                 string.Join(",", insertColumnNames) + ") " +
                                 string.Format("VALUES({0},source.{1},{2},{3})", "InternalID", "RootId", importSourceId,
                                     string.Join(",", insertColumnValues))
            });
        }
    }
}
