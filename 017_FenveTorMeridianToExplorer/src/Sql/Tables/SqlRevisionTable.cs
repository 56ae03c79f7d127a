/*
 * Upserts staging revisions into the revision table, writes the resulting ids back to staging, and
 * makes sure each custom table has a row for every output revision. Three steps run in sequence,
 * each reading the table the last one filled.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;
using System.Collections.Generic;
using System.Linq;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    public class SqlRevisionTable : RevisionTable
    {
        public SqlRevisionTable( IRepositoryDao dao, BusinessObjectCategory category ) : base( dao, category )
        {
        }

        protected override void InsertNewItems(
            List<string> customTableNames,
            IEnumerable<string> updateColumns,
            IEnumerable<string> insertColumnNames,
            IEnumerable<string> insertColumnValues,
            string newRevisionsTableName
        )
        {
            // Staging rows whose RevisionID matches an existing Id are updated, and the rest are
            // inserted. In a SQL Server MERGE, OUTPUT INSERTED covers both actions, so updated and
            // new revisions both land in newRevisionsTableName.
            Execute( new BCMergeCommandBuilder( Dao, RevisionTableName, TempTableName )
            {
                On = "target.Id = source.RevisionID",
                WhenMatched = "UPDATE SET " + string.Join( ",", updateColumns ),
                WhenNotMatched = "INSERT (" + string.Join( ",", insertColumnNames ) + ") " +
                                 "VALUES(" + string.Join( ",", insertColumnValues ) + ")",
                Output = "INSERTED.Id,source.ExternalRevisionID,source.GlobalID INTO " + newRevisionsTableName,
            } );

            // This matches by ExternalRevisionID and stores the resulting id in the staging
            // RevisionID. Later steps can then join staging to revisions directly.
            Execute( new BCMergeCommandBuilder( Dao, TempTableName, newRevisionsTableName )
            {
                On = "target.ExternalRevisionID = source.ExternalId",
                WhenMatched = "UPDATE SET RevisionID=source.ID"
            } );
            // Each custom table gets a row keyed by revision id for every output id it lacks.
            // Existing rows are left alone, and an empty list runs no merge.
            customTableNames
                .ForEach(
                    tableName => Execute( new BCMergeCommandBuilder(Dao, tableName, newRevisionsTableName )
                    {
                        On = $"target.{Category}RevisionId = source.Id",
                        WhenNotMatched = $"INSERT({Category}RevisionId) VALUES (source.Id)" }
                    )
                );
        }
    }
}
