/*
 * Turns multi-valued keyword properties of imported documents, tags or projects into keyword rows
 * and revision or area links in the database. The PopulateKeywordTable overloads have CopyValues
 * flatten each string-array value into SourceTable rows of placeholder revision ID -1, external
 * ID, property ID and value. After CreateTempTable, ImportForDocTag or ImportForProjects uploads
 * those rows and resolves the internal ID by external ID. It then clears the imported objects'
 * existing links and calls UpdateKeywords to insert missing keywords and new links.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.MeridianToExplorer.Common;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    public abstract class KeywordTable : TableBase
    {
        protected KeywordTable(IRepositoryDao dao, DTable sourceTable, BusinessObjectCategory category)
            : base(dao)
        {
            Category = category;
            // SourceTable is built from the category alone, starting with the four keyword columns
            // and no rows; CopyValues later appends to it.
            SourceTable = CreateTheKeywordTable(Category);
        }

        public DTable SourceTable { get; set; }

        public string TargetTableName { get; set; }
        BusinessObjectCategory Category { get; }

        /// <summary>
        /// Document, Tag and Project all get the same columns in the order RevisionID,
        /// ExternalRevisionID, PropertyID, Value, which is the order CopyValues adds values to each
        /// record. Any other category throws NotSupportedException, so construction fails for it.
        /// </summary>
        static DTable CreateTheKeywordTable(BusinessObjectCategory category)
        {
            DTable dataTable = new DTable();
            if(category == BusinessObjectCategory.Document || category == BusinessObjectCategory.Tag)
            {
                dataTable.AddColumn(new DColumn(ColumnName.RevisionId,DataType.INTEGER));
                dataTable.AddColumn(new DColumn(ColumnName.ExternalRevisionId,DataType.STRING));
                dataTable.AddColumn(new DColumn(ColumnName.PropertyId,DataType.INTEGER));
                dataTable.AddColumn(new DColumn(ColumnName.Value,DataType.STRING));
                return dataTable;
            }
            else if(category == BusinessObjectCategory.Project)
            {
                dataTable.AddColumn(new DColumn(ColumnName.RevisionId, DataType.INTEGER));
                dataTable.AddColumn(new DColumn(ColumnName.ExternalRevisionId, DataType.STRING));
                dataTable.AddColumn(new DColumn(ColumnName.PropertyId, DataType.INTEGER));
                dataTable.AddColumn(new DColumn(ColumnName.Value, DataType.STRING));
                return dataTable;
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        public void PopulateKeywordTable(DTable sourceTable, RevisionCustomTable revisionSourceTable,Dictionary<int, string> keywordPropertyNamesAndIds)
        {
            // Document and tag records carry their external revision ID in the versionable
            // property set column named here, and CopyValues reads that column for every row.
            CopyValues(sourceTable, "AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*", keywordPropertyNamesAndIds);
        }
        public void PopulateKeywordTable(DTable sourceTable, ProjectCustomTable projectTable, Dictionary<int, string> keywordPropertyNamesAndIds)
        {
            CopyValues(sourceTable, "AMID", keywordPropertyNamesAndIds);
        }

        protected TemporaryTable KeywordTempTable { get; set; }

        protected string KeywordTempTableName
        {
            get
            {
                // Valid only after CreateTempTable has set KeywordTempTable; before that this
                // getter throws NullReferenceException.
                return KeywordTempTable.TableName;
            }
        }
        public void CreateTempTable()
        {
            // The temp table name is built from the category, for example DocumentKWValues, and
            // its columns match those of SourceTable.
            KeywordTempTable = CreateTemporaryTable(String.Format("{0}KWValues", Category), new[]
            { new DColumn(ColumnName.RevisionId,DataType.INTEGER),
              new DColumn(ColumnName.ExternalRevisionId,DataType.STRING),
              new DColumn(ColumnName.PropertyId,DataType.INTEGER),
              new DColumn(ColumnName.Value,DataType.STRING)
            });
        }

        public void ImportForDocTag(RevisionTable revTempTable)
        {
            UploadDataToTempTable(KeywordTempTable, SourceTable);

            // Replaces the -1 placeholder RevisionID with the internal revision ID whose
            // ExternalRevisionID matches; rows with no match keep -1, and UpdateKeywords skips
            // them when linking.
            Execute(new BCMergeCommandBuilder(Dao, KeywordTempTableName, revTempTable.TempTableName)
            {
                On = "target.ExternalRevisionID = source.ExternalRevisionID",
                WhenMatched = "UPDATE SET RevisionID=source.RevisionID",
            });

            BCDeleteWhereExistsCommandBuilder deleteBuilder = new BCDeleteWhereExistsCommandBuilder(Dao, String.Format("LnkKeyword{0}Revision", Category));
            // Removes the existing keyword links of the imported revisions, for example from
            // LnkKeywordDocumentRevision by DocumentRevisionID, so UpdateKeywords rebuilds them
            // from the uploaded values alone.
            deleteBuilder.WhereExistsQuery = "SELECT RevisionID FROM " + revTempTable.TempTableName + " T " + String.Format(" WHERE T.{0}={1}.{2}RevisionID ", ColumnName.RevisionId, deleteBuilder.DeleteTableAlias, Category);
            Execute(deleteBuilder);

            UpdateKeywords();
        }

        public void ImportForProjects(ProjectTable projectTempTable)
        {
            UploadDataToTempTable(KeywordTempTable, SourceTable);

            Execute(new BCMergeCommandBuilder(Dao,KeywordTempTableName,projectTempTable.TempTableName)
            {
                On = "target.ExternalRevisionID = source.ExternalID",
                WhenMatched = "UPDATE SET RevisionID=source.ID",
            });

            BCDeleteWhereExistsCommandBuilder deleteBuilder = new BCDeleteWhereExistsCommandBuilder(Dao, "LnkKeywordArea");
            // Project links live in LnkKeywordArea keyed by AreaID, so all links of the imported
            // projects are cleared before UpdateKeywords re-creates them.
            deleteBuilder.WhereExistsQuery = "SELECT ID FROM " + projectTempTable.TempTableName + " T  WHERE T.ID=" + deleteBuilder.DeleteTableAlias + ".AreaID ";
            Execute(deleteBuilder);

            UpdateKeywords();
        }

        #region Populate

        /// <summary>
        /// For every property ID in keywordPropertyNamesAndIds, the named column is looked up. A
        /// negative index means the input has no such column, and that property adds nothing.
        /// </summary>
        void CopyValues(DTable inputTable, string extIdPropertyName, Dictionary<int,string> keywordPropertyNamesAndIds)
        {
            int extIdIndex = inputTable.GetSourcePropertyIndex(extIdPropertyName);
            List<DRecord> extendedRecords = new List<DRecord>();
            foreach (var dataRecord in inputTable.DataRecords)
            {
                object id = dataRecord.Values[extIdIndex];
                foreach (Int32 extValueOfPropertyId in keywordPropertyNamesAndIds.Keys)
                {
                    string propertyName = keywordPropertyNamesAndIds[extValueOfPropertyId];
                    int srcPropIndex = inputTable.GetSourcePropertyIndexIfAvailable(propertyName);
                    if (srcPropIndex >= 0)
                    {
                        // Only string arrays are used; a single string or any other type fails the
                        // cast, and the property is skipped for this record.
                        String[] propSourceValue = dataRecord.Values[srcPropIndex] as String[];
                        if (propSourceValue != null)
                        {
                           // Values are trimmed, duplicates are dropped ignoring case, and empties
                           // are skipped: [" A", "a ", "", "B"] gives rows for A and B only.
                           foreach (String keywordValue in propSourceValue.Select((v) => 
                           {
                                return v.Trim();
                            }).Distinct(StringComparer.OrdinalIgnoreCase))
                            {
                                if (!String.IsNullOrEmpty(keywordValue))
                                {
                                    DRecord record = new DRecord();
                                    // -1 marks the revision ID as unresolved; the import merge
                                    // fills it, and UpdateKeywords ignores rows still at -1.
                                    record.AddValue(-1);
                                    record.AddValue(id);
                                    record.AddValue(extValueOfPropertyId);
                                    record.AddValue(keywordValue);
                                    extendedRecords.Add(record);
                                }
                            }
                        }
                    }
                }
            }
            if (extendedRecords.Count > 0)
            {
                SourceTable.AppendRecords(extendedRecords);
            }
        }

        public void UpdateKeywords()
        {
            string keywordTableName = String.Format("{0}Keyword", Category);
            string keywordPropertyName = String.Format("{0}PropertyID", Category);
            // Names follow the category, for example DocumentKeyword, DocumentPropertyID,
            // DocumentRevisionID and LnkKeywordDocumentRevision. Projects use ProjectKeyword and
            // ProjectPropertyID but link through AreaID in LnkKeywordArea.
            string revisionColumnName = Category == BusinessObjectCategory.Project ? "AreaID" : String.Format("{0}RevisionID", Category);
            string linkTableName = Category == BusinessObjectCategory.Project ? "LnkKeywordArea" : String.Format("LnkKeyword{0}Revision", Category);

            //update dta
            Execute(new BCMergeCommandBuilder(Dao, keywordTableName, KeywordTempTableName)
            {
                Source = "SELECT DISTINCT PropertyID,Value FROM " + KeywordTempTableName,
                On = "target." + keywordPropertyName + " = source.PropertyID " + " AND target.Value = source.Value ",
                WhenNotMatched = "INSERT (" + keywordPropertyName + ", Value) VALUES (source.PropertyID,source.Value)"
            });

            // Runs after the merge above has inserted each distinct property ID and value pair
            // missing from the keyword table, so the join can find a keyword ID for every temp
            // row. Only unlinked keyword and revision pairs are inserted.
            BCMergeCommandBuilder linkBuilder = new BCMergeCommandBuilder(Dao,linkTableName,null);
            linkBuilder.Source = "SELECT B.ID AS KeywordID, A.RevisionID AS RevisionID FROM " + KeywordTempTableName + " A LEFT JOIN " + keywordTableName + " B ON A.PropertyID=B." + keywordPropertyName + " AND A.Value=B.Value WHERE A.RevisionID <> -1";
            linkBuilder.On = "target.KeywordID=source.KeywordID AND target." + revisionColumnName + "=source.RevisionID";
            linkBuilder.WhenNotMatched = "INSERT (KeywordID," + revisionColumnName + ") VALUES (source.KeywordID,source.RevisionId)";
            Execute(linkBuilder);
        }
        #endregion

        public static class ColumnName
        {
            public const string RevisionId = "RevisionID";
            public const string ExternalRevisionId = "ExternalRevisionID";
            public const string PropertyId = "PropertyID";
            public const string Value = "Value";
        }
    }
}
