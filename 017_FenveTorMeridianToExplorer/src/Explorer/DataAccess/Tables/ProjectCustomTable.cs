using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.DataAccess.Imports;
using FenveTor.Explorer.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.Logging;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    /// <summary>
    /// Imports project custom property values through per-table temp tables. It then rebuilds each
    /// project's full-text text in AreaIndex.
    /// </summary>
    public abstract class ProjectCustomTable : TableBase
    {
        protected ProjectCustomTable(IRepositoryDao dao)
            : base(dao)
        {
        }

        public static class ColumnName
        {
            public const string ProjectId = "ID";
            public const string ExternalId = "ExternalID";
            public const string FtiData = "FtiData";
        }

        /// <summary>
        /// ID and FtiData are empty on upload and filled later. ExternalID is read from the AMID
        /// source column and is what links rows to imported projects.
        /// </summary>
        private static readonly List<DColumn> FixedColumns = new List<DColumn>
                                                                 {
                                                                     new NullDColumn("ID", DataType.Int32, 0),
                                                                     new NullDColumn("FtiData", DataType.Text, 0),
                                                                     new MappedDColumn("ExternalID", DataType.String, "AMID")
                                                                  };

        private Dictionary<string, TemporaryTable> TempTablePerCustomTable { set; get; }
        private TemporaryTable TempTableForFtiValues { set; get; }
        private string FtiValuesTempTableName
        {
            get { return TempTableForFtiValues.TableName; }
        }

        /// <summary>
        /// Must be called before ImportCustomProperties. Each custom table gets a temp table named
        /// "cust" plus its table name, holding the fixed columns and only the properties found in
        /// the source.
        /// </summary>
        internal void CreateTempTables(DTable sourceTable, Dictionary<string, List<MappedDColumn>> customerPropertiesPerTable)
        {
            //for each table, create a temp table
            TempTablePerCustomTable = new Dictionary<string, TemporaryTable>();
            foreach (var pair in customerPropertiesPerTable)
            {
                //filter the properties, by checking that the column exists in the sourceTable
                var properties = customerPropertiesPerTable[pair.Key].Where(p => sourceTable.Columns.Any(c => c.ColumnName.EqualsCi(p.SourcePropertyName))).ToList();

                var columns = new List<DColumn>(FixedColumns);
                columns.AddRange(properties);
                var temptable = CreateTemporaryTable("cust" + pair.Key, columns.ToArray());

                TempTablePerCustomTable.Add(pair.Key, temptable);
            }

            // The full-text temp table holds only the fixed columns. FtiData is then built there
            // table by table.
            TempTableForFtiValues = CreateTemporaryTable("FtiValues", FixedColumns.ToArray());
        }

        /// <summary>
        /// The order matters. Custom tables are updated first, so the index text built next reads
        /// the new values.
        /// </summary>
        public void ImportCustomProperties(DTable sourceData, Dictionary<string, List<MappedDColumn>> propertiesPerTable, Dictionary<int, string> keywordPropertyNamesAndIds, ProjectTable projectTempTable)
        {
            try
            {
                //First update all the table tables.
                UpdateAreaCustomTables(sourceData, propertiesPerTable);

                //Second update the index table.
                UpdateAreaIndex(sourceData, propertiesPerTable);

                // Keyword data is filled only when at least one keyword property is mapped.
                if (keywordPropertyNamesAndIds.Count > 0)
                {
                    //in projects we need also to fill the AreaKeyword table.
                    Dao.AreaKeywordTable.PopulateKeywordTable(sourceData, this, keywordPropertyNamesAndIds);
                    Dao.AreaKeywordTable.ImportForProjects(projectTempTable);
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, LogCategory.Publishing);
                // The original exception is logged here in full, while the rethrown one carries
                // only its message.
                throw new PublishingException("Failed to import custom properties for projects. " + ex.Message);
            }
        }

        public void UpdateAreaCustomTables(DTable sourceData, Dictionary<string, List<MappedDColumn>> propertiesPerTable)
        {
            //foreach table 
            foreach (var pair in propertiesPerTable)
            {
                var tableName = pair.Key;
                var properties = propertiesPerTable[pair.Key];

                // This throws if CreateTempTables was not called first with the same table keys.
                var tempCustomTable = TempTablePerCustomTable[tableName];

                //filter the properties, by checking that the column exists in the sourceTable
                var propertiesForSourceProperties = properties.Where(p => sourceData.Columns.Any(c => c.ColumnName.EqualsCi(p.SourcePropertyName))).ToList();
                // Tables with none of their mapped properties present in the source are left
                // untouched.
                if (propertiesForSourceProperties.Count == 0)
                    continue;
                var columns = new List<DColumn>(FixedColumns);
                columns.AddRange(propertiesForSourceProperties);

                try
                {
                    //Executing one for all properties
                    UploadDataToTempTable(tempCustomTable, sourceData);
                }
                catch (Exception ex)
                {
                    throw new PublishingException("Failed to upload custom property values.", ex);
                }

                // The Area table itself is keyed by ID. Every other custom table points to its
                // project through AreaID.
                var joinColumn = tableName.EqualsCi("area") ? "ID" : "AreaID";

                var setColumns = propertiesForSourceProperties.Select(p => Dao.EncodeColumnsName(p.ColumnName) + "=source." + Dao.EncodeColumnsName(p.ColumnName)).ToList();

                // This must run after the upload and before the merge below. The merge joins on
                // source.ID, so rows without a resolved project ID update nothing.
                UpdateProjectIdsInTempTable(tempCustomTable);

                var command = new BCMergeCommandBuilder(Dao, tableName, tempCustomTable.TableName);
                command.On = "target." + joinColumn + " = source.ID";
                command.WhenMatched = "UPDATE SET " + string.Join(",", setColumns);
                Execute(command);
            }
        }

        public void UpdateProjectIdsInTempTable(TemporaryTable tempTable)
        {
            var command = new BCMergeCommandBuilder(Dao, tempTable.TableName, null);
            command.Source = "SELECT  ID AS ID,  GlobalID AS ExternalID " +
                             " FROM ImportArea WHERE GlobalID IS NOT NULL";
            command.OnColumns = new[] { "ExternalID" };
            // Only rows whose ID is still null are filled, so an ID already in the temp table is
            // never overwritten.
            command.WhenMatchedCondition = "target.ID IS NULL";
            command.WhenMatchedUpdateColumns = new[] { "ID" };

            Execute(command);
        }

        private void UpdateAreaIndex(DTable sourceData, Dictionary<string, List<MappedDColumn>> propertiesPerTable)
        {
            try
            {
                //Load the fix properties to temp table:
                UploadDataToTempTable(TempTableForFtiValues, sourceData);
                // Upload leaves ID empty. This merge fills it by matching ExternalID to
                // ImportArea.GlobalID. Rows whose ExternalID has no match keep a null ID and are
                // left out of every later join on T.ID.
                UpdateProjectIdsInTempTable(TempTableForFtiValues);

                //get all the properties that should be indexed, and split them per table.
                var propertiesInFullTextIndex = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
                ExecuteReader("SELECT ColumnName,TableAlias " +
                              " FROM AreaProperty WHERE" +
                              "  InFullText=1 AND PropertyType=1" +
                              " AND (DataType='String' OR DataType='Memo')",
                      read =>
                      {
                          var propertyColumnName = read.GetString(0);
                          var tableName = read.GetString(1);
                          if (!propertiesInFullTextIndex.ContainsKey(tableName))
                          {
                              propertiesInFullTextIndex.Add(tableName, new List<string>());
                          }
                          propertiesInFullTextIndex[tableName].Add(Dao.EncodeColumnsName(propertyColumnName));
                      });

                //Area table cannot be emtpy, and name and project number always indexed
                var indexedPropertiesForArea = new List<string>();
                if (propertiesInFullTextIndex.ContainsKey("Area"))
                {
                    indexedPropertiesForArea = new List<string>(propertiesInFullTextIndex["Area"]);
                }
                // Inserting at 0 twice puts Name first and ProjectNumber second, ahead of any
                // indexed Area custom properties.
                indexedPropertiesForArea.Insert(0, "ProjectNumber");
                indexedPropertiesForArea.Insert(0, "Name");


                // This runs even when no Area property is flagged, so every matched project gets
                // at least its name and number in the index text.
                AppendValuesForFtiToTempTable(indexedPropertiesForArea, "Area", "ID");

                foreach (var tableName in propertiesInFullTextIndex.Keys)
                {
                    if (tableName.EqualsCi("Area"))
                        continue;//already handled above
                    var indexedPropertiesForTable = propertiesInFullTextIndex[tableName];
                    // A table with no indexed columns would produce an empty select list, so it is
                    // skipped.
                    if (indexedPropertiesForTable.Count == 0)
                        continue;
                    AppendValuesForFtiToTempTable(indexedPropertiesForTable, tableName, "AreaID");
                }

                //The Contairment string is splitted per table (because we had to take data from different tables each time).
                //TempTableForFtiValues contains all these strings.
                //The problem is containment should work per one string for the entire project
                //For example, a search for xyz, should find docs that appear in xyz is in a custom property, and another is in a system property
                //Previously, we concatenated it in the same way as the Parser Publish concatenates it (printing columns one after the other)
                //And then we could perform an update.
                //However, if the data has lots of empty columns, we get VERY long strings
                //Result is that we got truncateed strings
                //This is the reason we are first adding to a temp table, that will have the full string with no empty spaces.
                //Finaly, we just take the data into the AreaIndex table. 
                Execute(new BCMergeCommandBuilder(Dao, "AreaIndex", null)
                {
                    Source = "SELECT FtiData AS CNTData, A.ID AS AreaID  FROM Area A INNER JOIN " + FtiValuesTempTableName + " T ON T.ID=A.ID",
                    On = "target.AreaID = source.AreaID",
                    WhenMatched = "UPDATE SET target." + Dao.FtiDataColumnName + " = " + Dao.ToCLOB("source.CNTData")
                });
            }
            catch (PublishingException)
            {
                // A PublishingException is rethrown as it is, so errors already wrapped further
                // down are not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                throw new PublishingException("Failed to update Index table", ex);
            }
        }

        private void AppendValuesForFtiToTempTable(List<string> indexedPropertiesForTable, string tableName, string idColumnName)
        {
            // Each value becomes an NCLOB, with null turned into an empty string, and is followed
            // by the separator. For Name "Alpha", ProjectNumber "P1" and a null property, this
            // gives "Alpha" + sep + "P1" + sep + "" + sep.
            var selectColumnsData = indexedPropertiesForTable.Select(p => "A." + p).
                                          Select(p => " COALESCE(" + Dao.ToNCLOB(p) + "," + Dao.ToNCLOB("N''") + ") " + Dao.ConCatString + " N'" + Dao.FtiSeparator + "'");

            Execute(new BCMergeCommandBuilder(Dao, FtiValuesTempTableName, null)
            {
                Source = "SELECT A." + idColumnName + " AS TheAreaID, " + String.Join(Dao.ConCatString, selectColumnsData.ToArray())
                         + " AS CNTData  FROM " + tableName + " A INNER JOIN " + FtiValuesTempTableName + " T ON T.ID=A." + idColumnName,
                On = "target.ID = source.TheAreaID",
                WhenMatched = "UPDATE SET target.FtiData = COALESCE(target.FtiData," + Dao.ToNCLOB("N''") + ") "
                                            + Dao.ConCatString + " source.CNTData"
            });
        }
    }
}
