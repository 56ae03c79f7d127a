/*
 * Loads custom property values and full-text index text for revisions of one category into the
 * repository through temporary tables. CreateTempTables must run first: it makes one temp table
 * per custom table and one for the revision index, and each starts with the shared fixed columns.
 * Import bulk-uploads source rows into the matching temp table, fills in internal revision IDs by
 * merging on the external revision ID, and then merges the mapped property columns into the target
 * custom table. UpdateRevisionIndex builds one text value per revision. The text comes from the
 * name, the root number and the full-text string and memo properties. It collects that text in the
 * index temp table and merges it into the revision index table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    public abstract class RevisionCustomTable : TableBase
    {
        /// <summary>
        /// Names the column in the target custom table that holds the internal revision ID;
        /// UpdateRevisionCustomN_Table matches on it against the temp table's RevisionID.
        /// </summary>
        protected abstract string GetRevisionIdColumnNameForCustomTable();

        protected RevisionCustomTable(IRepositoryDao dao, BusinessObjectCategory category)
            : base(dao)
        {
            Category = category;
        }

        protected BusinessObjectCategory Category { get; }

        /// <summary>
        /// Keyed by the custom table names given to CreateTempTables; Import uses the dictionary
        /// indexer, so an unknown name throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, TemporaryTable> TempTablesPerCustomTable { get; set; }

        private TemporaryTable TempTableForRevisionIndex { get; set; }

        public void CreateTempTables(Dictionary<string, List<MappedDColumn>> propertiesPerTable)
        {
            // Each call replaces the dictionary. With a null argument no custom temp tables are
            // made, but the revision index temp table is still created below.
            TempTablesPerCustomTable = new Dictionary<string, TemporaryTable>();
            var index = 0;
            propertiesPerTable?.Keys.ToList().ForEach(k =>
            {
                // Fixed columns come first, then that table's mapped property columns.
                var columns = new List<DColumn>(FixedColumns);
                columns.AddRange(propertiesPerTable[k]);
                // The counter keeps names unique: for Document and two keys the tables are
                // DocumentRevCust0 and DocumentRevCust1, in key enumeration order.
                var tempTable = CreateTemporaryTable($"{Category}RevCust{index++}", columns.ToArray());
                TempTablesPerCustomTable.Add(k, tempTable);
            });

            TempTableForRevisionIndex = CreateTemporaryTable($"{Category}RevIndex", FixedColumns.ToArray());
        }

        public void Import(DTable sourceData, string revCustomTableName, List<MappedDColumn> propertiesForTable)
        {
            if (sourceData == null)
            {
                throw new ArgumentNullException("sourceData");
            }

            // Keeps only properties whose source name appears among the source columns, compared
            // case-insensitively. Properties left out are not in the UPDATE SET, so their target
            // values stay as they are.
            var propertiesInDColumns = propertiesForTable.Where(p => sourceData.Columns.Any(c => c.ColumnName.EqualsCi(p.SourcePropertyName))).ToList();
            var tempTable = TempTablesPerCustomTable[revCustomTableName];
            // Only upload failures are wrapped in PublishingException; failures in the merge below
            // propagate as thrown.
            try
            {
                UploadDataToTempTable(tempTable, sourceData);
            }
            catch (Exception ex)
            {
                throw new PublishingException("Failed to upload custom property values.", ex);
            }
            UpdateRevisionCustomN_Table(tempTable, revCustomTableName, propertiesInDColumns);
        }

        public void UpdateRevisionCustomN_Table(TemporaryTable tempTable, string targetTableName, List<MappedDColumn> propertyColumns)
        {
            var revIdColumnName = GetRevisionIdColumnNameForCustomTable();

            // With no properties to set, the method returns before revision IDs are resolved, so
            // nothing in the temp table or target changes.
            if (propertyColumns.Count == 0)
                return;

            List<string> valueUpdates = new List<string>();
            propertyColumns.ForEach(p =>
            {
                // The target side uses the plain column name and the source side the DAO-encoded
                // one, giving "Col=source.<encoded Col>".
                valueUpdates.Add(p.ColumnName + "=source." + this.Dao.EncodeColumnsName(p.ColumnName));
            });
            // The merge below matches on source.RevisionID, so the IDs must be resolved first or
            // no row would match.
            this.UpdateRevisionIdsInTempTable(tempTable);
            var command = new BCMergeCommandBuilder(this.Dao, targetTableName, tempTable.TableName);
            // There is no WhenNotMatched clause, so only revisions that already have a row in the
            // custom table are updated; none are inserted.
            command.On = "target." + revIdColumnName + " = source.RevisionID";
            command.WhenMatched = "UPDATE SET " + string.Join(",", valueUpdates.ToArray());
            this.Execute(command);


        }

        private void UpdateRevisionIdsInTempTable(TemporaryTable tempTable)
        {
            // Document reads ImportDocumentRevision; every other category reads
            // ImportObjectTagRevision.
            var revisionTableName = Category == BusinessObjectCategory.Document ? "ImportDocumentRevision" : "ImportObjectTagRevision";

            var command = new BCMergeCommandBuilder(this.Dao, tempTable.TableName, revisionTableName);
            // The temp table's external revision ID is matched to the import table's GlobalId, and
            // its Id becomes RevisionID. Rows without a match are left unchanged.
            command.On = "target.ExternalRevisionID = source.GlobalId";
            command.WhenMatched = "UPDATE SET RevisionID=source.Id";
            this.Execute(command);
        }

        public void UpdateRevisionIndex(DTable sourceTable, Dictionary<string, List<MappedDColumn>> propertiesPerTable)
        {
            try
            {
                // For Document these give DocumentRevision, Filename, DocumentRevisionIndex, and
                // DocumentRevisionID for both ID column names.
                var mainTableName = ($"{Category}Revision");
                var nameProperty = Category == BusinessObjectCategory.Document ? "Filename" : "Name";
                var itemIdColumnName = $"{Category}RevisionID";
                var indexTargetTableName = $"{Category}RevisionIndex";
                var revIdColumnName = $"{Category}RevisionID";

                UploadDataToTempTable(TempTableForRevisionIndex, sourceTable);
                UpdateRevisionIdsInTempTable(TempTableForRevisionIndex);

                // Full-text columns are grouped by table. A property with a null TableAlias
                // belongs to the main revision table, and column names are stored DAO-encoded.
                var propertiesInFullTextIndex = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase); // key: table name ,   value:column name
                ExecuteReader($"SELECT ColumnName,TableAlias,DataType " +
                    $" FROM {Category}Property WHERE " +
                    " InFullText=1 AND PropertyType=1 AND (DataType='String' OR DataType='Memo')", (read) =>
                    {
                        string cName = read.GetString(0);
                        string tName = read.IsDBNull(1) ? mainTableName : read.GetString(1);
                        read.GetString(2);
                        if (!propertiesInFullTextIndex.ContainsKey(tName))
                            propertiesInFullTextIndex.Add(tName, new List<string>());

                        propertiesInFullTextIndex[tName].Add(Dao.EncodeColumnsName(cName));
                    });

                List<string> propertiesForMainTable = new List<string>();
                if (propertiesInFullTextIndex.ContainsKey(mainTableName))
                    propertiesForMainTable = new List<string>(propertiesInFullTextIndex[mainTableName]);
                // The name column is put first, so the main table's text begins with the file name
                // or name even when no main-table property is flagged.
                propertiesForMainTable.Insert(0, nameProperty);
                // The main table is joined on its own ID and also prefixes the root number. The
                // other tables below join on the category revision ID column and append after it.
                AppendValuesForFtiToTempTable(propertiesForMainTable, mainTableName, "ID", true);

                foreach (var table in propertiesInFullTextIndex.Keys)
                {
                    if (table.EqualsCi(mainTableName))
                        continue;//already processed
                    var propertyToIndex = propertiesInFullTextIndex[table];
                    if (propertyToIndex.Count == 0)
                        continue; //no data to index
                    AppendValuesForFtiToTempTable(propertyToIndex, table, revIdColumnName, false);
                }



                // A null source table with an explicit Source query; the join limits the merge to
                // revisions in the uploaded batch.
                var command = new BCMergeCommandBuilder(this.Dao, indexTargetTableName, null);
                command.Source = "SELECT FtiData AS Data, A.ID AS RevisionID " +
                    " FROM " + mainTableName + " A " +
                    " INNER JOIN " + TempTableForRevisionIndex.TableName + " T ON T.RevisionID=A.ID";


                command.On = "target." + itemIdColumnName + " = source.RevisionID";
                // Only existing index rows are updated; RevisionTable.ImportCore inserts an empty
                // one for each new revision.
                command.WhenMatched = "UPDATE SET target." + this.Dao.FtiDataColumnName + " = " + this.Dao.ToCLOB("source.Data");
                this.Execute(command);
            }
            catch (PublishingException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new PublishingException("Failed to update Revision Index", ex);
            }
        }


        /// <summary>
        /// Appends one table's indexed column values to FtiData in the index temp table, for every
        /// revision in that table that also appears in the temp table.
        /// </summary>
        private void AppendValuesForFtiToTempTable(List<string> indexedPropertiesForTable, string tableName, string revIdColumnName, bool includeNumberFromRoot)
        {
            var numberExpression = string.Empty;
            var numberJoins = string.Empty;
            // The prefix is the root's number, or empty when no root is found through the LEFT
            // JOINs, followed by the separator. For Document it reaches DocumentRoot through
            // Document C ON C.ID=A.DocumentID.
            if (includeNumberFromRoot)
            {
                numberExpression = string.Format(" COALESCE(RT.{0}Number,N'') {1} N'{2}' {3} ",
                  Category, Dao.ConCatString, Dao.FtiSeparator, Dao.ConCatString);
                numberJoins = string.Format(" LEFT JOIN {0} C ON C.ID=A.{1}ID LEFT JOIN {2}Root RT ON RT.ID=C.{3}RootID ",
                    Category, Category, Category, Category);

            }

            // Each column turns a null into an empty string and is followed by the separator, so
            // columns Filename and Title with separator S give "<number>S<filename>S<title>S".
            var ftiCols = indexedPropertiesForTable.Select(p => "A." + (p)).Select(p => " COALESCE(" + Dao.ToNCLOB(p) + "," + Dao.ToNCLOB("N''") + ") "+Dao.ConCatString+" N'" + Dao.FtiSeparator + "'");
            var command = new BCMergeCommandBuilder(this.Dao, TempTableForRevisionIndex.TableName, null);
            command.Source = "SELECT A." + revIdColumnName + " AS TheRevID, " + numberExpression + " " + string.Join(Dao.ConCatString, ftiCols.ToArray()) + " AS Data " +
                " FROM " + tableName + " A" +
                numberJoins +
                " INNER JOIN " + TempTableForRevisionIndex.TableName + " T ON T.RevisionID=A." + revIdColumnName;


            command.On = "target.RevisionID = source.TheRevID";
            // The new text is appended to the existing FtiData, with a null treated as empty.
            // Calls therefore accumulate, and the main table's text comes first.
            command.WhenMatched = "UPDATE SET target.FtiData = COALESCE(target.FtiData," + Dao.ToNCLOB("N''") + ") " + Dao.ConCatString + " source.Data";
            this.Execute(command);
        }

        /// <summary>
        /// Shared by every temp table this class creates. The external revision ID is mapped from
        /// the source data, while RevisionID and FtiData are filled by the merges here.
        /// </summary>
        private static readonly List<DColumn> FixedColumns = new List<DColumn>
        {
            new MappedDColumn(ColumnName.ExternalRevisionId,
                DataType.String, "AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*"),

            new NullDColumn(ColumnName.RevisionId, DataType.Int32),
            new NullDColumn(ColumnName.FtiData, DataType.LongString)
        };

        public static class ColumnName
        {
            public const string RevisionId = "RevisionID";
            public const string ExternalRevisionId = "ExternalRevisionID";
            public const string FtiData = "FtiData";
        }
    }
}
