/*
 * Imports revisions on Oracle. Temp rows without a RevisionID get ids from the revision sequence
 * in a staging table. Those ids are mapped back to the temp rows by ExternalRevisionID. A final
 * merge updates existing revisions and inserts new ones.
 */
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleRevisionTable : RevisionTable
    {
        public OracleRevisionTable(IRepositoryDao dao, BusinessObjectCategory category) : base(dao, category)
        {
        }

        /// <summary>
        /// insertColumnNames and insertColumnValues are joined with commas into the column and
        /// VALUES lists, so they must match in count and order.
        /// </summary>
        protected override void InsertNewItems(List<string> customTableNames, IEnumerable<string> updateColumns, IEnumerable<string> insertColumnNames,
            IEnumerable<string> insertColumnValues, string newRevisionsTableName)
        {
            //inserimos todos los que RevisionId sea nulo
            
            Execute(
                "INSERT INTO " + newRevisionsTableName +
                " (ID,ExternalId,GlobalId) " +
                " SELECT " + RevisionTableSequenceName + ".nextval,ExternalRevisionID,GlobalID " +
                " FROM " + TempTableName + " WHERE RevisionID IS NULL");

            //guardar los ids generados en tabla temporal
            Execute(new BCMergeCommandBuilder(Dao,TempTableName,newRevisionsTableName)
            {
                On = "target.ExternalRevisionID = source.ExternalId",
                WhenMatched = "UPDATE SET RevisionID=source.ID",
            });

            // A temp row whose RevisionID matches an existing Id gets the updateColumns
            // assignments, so updateColumns needs at least one entry. Any other row is inserted
            // using its sequence-assigned RevisionID as ID.
            Execute(new BCMergeCommandBuilder(Dao,RevisionTableName,TempTableName)
            {
                On = "target.Id = source.RevisionID",
                WhenMatched = "UPDATE SET " + string.Join(",", updateColumns),
                WhenNotMatched = "INSERT (ID," +
                                 string.Join(",", insertColumnNames) + ") " +
                                 "VALUES(source.RevisionID," +
                                 string.Join(",", insertColumnValues) + ")"
            });
        }
    }
}
