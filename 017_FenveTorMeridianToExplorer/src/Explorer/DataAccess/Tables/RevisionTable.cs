/*
 * Imports revision rows for one category, documents or object tags, into the repository from a
 * temp table filled by bulk upload. CreateTempTables must run first and makes the main revision
 * temp table plus a table for newly created revisions. Import fills in the known revision, item
 * and type IDs in the temp table. It then has the subclass write revision rows and list new ones,
 * and registers those new revisions in the import revision table and the revision index. It next
 * refreshes each item's revision count, adds superseded revisions to the caller's list and flags
 * them as not latest. Last, it deletes index rows of revisions that are not latest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    public abstract class RevisionTable : TableBase
    {
        /// <summary>
        /// The subclass receives the assignments, insert names and insert values built from
        /// AllColumns, along with the new-revisions table name. ImportCore then reads ID and
        /// ExternalID from that table, so the rows put there drive registration and indexing.
        /// </summary>
        protected abstract void InsertNewItems(List<string> customTableNames, IEnumerable<string> updateColumns, IEnumerable<string> insertColumnNames, IEnumerable<string> insertColumnValues, string newRevisionsTableName);

        protected RevisionTable(IRepositoryDao dao, BusinessObjectCategory category)
            : base(dao)
        {
            Category = category;
        }


        protected BusinessObjectCategory Category { get; }

        /// <summary>
        /// Names follow from the category: for Document these are DocumentRevisionID, DocumentID,
        /// DocumentTypeID, DocumentRevision, ImportDocumentRevision and DocumentRevisionIndex.
        /// </summary>
        protected string RevisionIdColumnName => $"{Category}RevisionID";
        protected string ItemIdColumnName => $"{Category}ID";
        protected string ItemTypeIdColumnName => $"{Category}TypeID";
        protected string ItemTypeSourceColumn => Category == BusinessObjectCategory.Document ? "DocTypeName" : "AssetTypeName";

        protected string ItemTypeTableName => $"{Category}Type";
        protected string RevisionTableName => $"{Category}Revision";
        protected string ImportRevisionTableName => $"Import{Category}Revision";
        protected string ImportItemTableName => $"Import{Category}";
        protected string RevisionIndexTableName => $"{Category}RevisionIndex";
        protected string RevisionTableSequenceName => $"{Category}Revision_SEQ";



        public TemporaryTable MainTempTable { get; set; }

        /// <summary>
        /// Throws NullReferenceException until CreateTempTables has set MainTempTable.
        /// </summary>
        public string TempTableName => this.MainTempTable.TableName;

        public void CreateTempTables()
        {
            // ItemID, RevisionID and TypeID are not mapped from source data; SetKnownIds fills
            // them. The mapped columns take their values from the named source properties during
            // upload.
            MainTempTable = CreateTemporaryTable($"{Category}Revs", 
                new NullDColumn("ItemID", DataType.Int32),
                new NullDColumn("RevisionID", DataType.Int32),
                new NullDColumn("TypeID", DataType.Int32),

                new MappedDColumn("DocTypeName", DataType.String, "AMDocumentPropertySet.*class%.CommonPropertySet._INTERNALNAME"),
                
                new MappedDColumn("AssetTypeName", DataType.String, "AssetTypeName"),
                new MappedDColumn("StartDate",DataType.DateTime, "EffectivityStart"),
                new MappedDColumn("EndDate", DataType.DateTime, "EffectivityEnd"),
                new MappedDColumn("ExternalRevisionID",
                    DataType.String, "AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*"),
                new MappedDColumn("ExternalID", DataType.String, "AMID"),
                new MappedDColumn("GlobalID", DataType.String, "AMDocumentPropertySet._GLOBALID"),
                new MappedDColumn("Name", DataType.String, "CommonPropertySet._DISPLAYNAME"),
                new MappedDColumn("RevisionNumber", DataType.String, "AMVersionablePropertySet._VERSIONNUMBER"),
                new MappedDColumn("ModificationDate", DataType.DateTime, "AMFSObjectPropertySet._MODIFIED"),
                new MappedDColumn("IsLastestRevision", DataType.Boolean, "IsLatestRevision"),
                new MappedDColumn("RevisionState", DataType.Int32, "RevisionState"),
                new MappedDColumn("FileSize", DataType.Int64, "AMFSObjectPropertySet._SIZE"),
                new MappedDColumn("RenditionUpdated", DataType.DateTime, "AMDocumentPropertySet._RENDITION_UPDATED"),
                new DColumn("CreatedByUserID", DataType.Int32),
                new DColumn("ModifiedByUserID", DataType.Int32)
            );
            // Filled by the subclass in InsertNewItems with the internal ID and identifiers of
            // revisions it creates.
            NewRevisionsTable = CreateTemporaryTable($"{Category}NewRevs", new DColumn("ID", DataType.Int32),
                new DColumn("ExternalId", DataType.String),
                new DColumn("GlobalId", DataType.String));
        }

        protected TemporaryTable NewRevisionsTable { get; set; }

        public void Import(List<string> customTableNames, List<int> obsoleteRevisionIds)
        {
            // IDs must be resolved before ImportCore, because the subclass, the revision counts
            // and the obsolete check all read ItemID and RevisionID.
            SetKnownIds();
            ImportCore(customTableNames, obsoleteRevisionIds);
        }

        /// <summary>
        /// Set ID, for known items
        /// </summary>
        private void SetKnownIds()
        {
            // A known revision's external revision ID equals the import table's GlobalId;
            // unmatched rows keep their uploaded RevisionID.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, ImportRevisionTableName)
            {
                On = "target.ExternalRevisionID = source.GlobalId",
                WhenMatched = "UPDATE SET RevisionID=source.Id"
            });


            // Items match case-insensitively on GlobalID, or on ExternalID when GlobalID is null.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, ImportItemTableName)
            {
                On = $"upper(COALESCE(target.GlobalID, target.ExternalID)) = upper(source.GlobalId)",
                WhenMatched = "UPDATE SET ItemID=source.Id"
            });


            // The type is found by name, from DocTypeName for documents or AssetTypeName
            // otherwise.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, ItemTypeTableName)
            {
                On = $"target.{ItemTypeSourceColumn} = source.Name",
                WhenMatched = "UPDATE SET TypeID=source.Id"
            });


        }

        private void ImportCore(List<string> customTableNames, List<int> obsoleteRevisionIds)
        {
            // Item1 is the revision table column and Item2 the temp column.
            // ("IsLatestRevision","IsLastestRevision") yields
            // "IsLatestRevision=source.IsLastestRevision", the name IsLatestRevision and the value
            // source.IsLastestRevision.
            var allColumns = AllColumns();
            var updateColumns = allColumns.Select(c => $"{c.Item1}=source.{c.Item2}");
            var insertColumnNames = allColumns.Select(c => c.Item1);
            var insertColumnValues = allColumns.Select(c => $"source.{c.Item2}");
            InsertNewItems(customTableNames, updateColumns, insertColumnNames, insertColumnValues, NewRevisionsTable.TableName);
            // Records each new revision, stored with its ExternalID as GlobalId, so a later
            // SetKnownIds resolves it. Existing GlobalIds are not inserted again.
            Execute(new BCMergeCommandBuilder(Dao, ImportRevisionTableName, NewRevisionsTable.TableName)
            {
                On = "target.GlobalId = source.ExternalID",
                WhenNotMatched = "INSERT(Id,GlobalId) VALUES(source.ID,source.ExternalID)"
            });

            // Gives every new revision an empty index row, which UpdateRevisionIndex's update-only
            // merge then fills.
            var op = new BCMergeCommandBuilder(Dao, RevisionIndexTableName, NewRevisionsTable.TableName);
            op.On = $"target.{RevisionIdColumnName}=source.Id";
            op.WhenNotMatched = $"INSERT({RevisionIdColumnName}, {Dao.FtiDataColumnName}) VALUES(source.Id, N'')";
            this.Execute(op);



            // The target is the item table named by the category. RevisionCount becomes the number
            // of distinct batch revisions per item: rows for revisions 10, 10 and 11 of one item
            // give 2.
            Execute(new BCMergeCommandBuilder(Dao, $"{Category}",null)
            {
                Source = "SELECT ItemID AS ItemID, COUNT(DISTINCT(RevisionID)) AS RevCount FROM " + TempTableName + " GROUP BY ItemID",
                On = "target.ID=source.ItemId",
                WhenMatched = "UPDATE SET RevisionCount=source.RevCount"
            });


            // Stored revisions of the batch's items minus the batch's revisions. If an item has
            // 10, 11 and 12 stored and the batch holds 12, then 10 and 11 are appended to the
            // caller's list.
            ExecuteReader($"SELECT DISTINCT(ID) FROM {Category}Revision R " +
                          $" INNER JOIN {TempTableName} T ON T.{ColumnName.ItemId}=R.{Category}ID" +
                          $" {Dao.Except}  SELECT RevisionID FROM {TempTableName}",
                read =>
                {
                    obsoleteRevisionIds.Add(read.GetInt32(0));
                });

            // Every ID in the list is flagged, including any the caller passed in.
            foreach (var revId in obsoleteRevisionIds)
            {
                //although sql is faster, Dao.NewBulkCopy is much complicated and looses
                //this functionality, since I already run at this point and this wont effect performance much, I
                //am going with this one
                Execute($"UPDATE {Category}Revision SET IsLatestRevision=0 WHERE ID={revId}");
            }

            // Runs after the insert and after the superseded revisions are flagged, so rows of
            // revisions already or now flagged as not latest are removed again.
            var op2 = new BCDeleteWhereExistsCommandBuilder(Dao, $"{Category}RevisionIndex");
            //revindex will only row contain latest row
            op2.WhereExistsQuery =
            $"SELECT * FROM {Category}Revision R WHERE " +
            $"R.ID={op2.DeleteTableAlias}.{Category}RevisionID " +
            "AND R.IsLatestRevision=0"; 

            // DeleteTableAlias names the index rows being deleted, so the subquery checks each
            // row's own revision.
            Execute(op2);
        }

        /// <summary>
        /// Eight columns are common to every category. Document and ObjectTag add their name, item
        /// ID and type ID columns, and Document also adds its file columns.
        /// </summary>
        protected List<Tuple<string, string>> AllColumns()
        {
            var allColumns = new List<Tuple<string, string>>
            {
                new Tuple<string, string>("RevisionNumber", "RevisionNumber"),
                new Tuple<string, string>("IsLatestRevision", "IsLastestRevision"),
                new Tuple<string, string>("StartDate", "StartDate"),
                new Tuple<string, string>("EndDate", "EndDate"),
                new Tuple<string, string>("CreatedByUserId", "CreatedByUserID"),
                new Tuple<string, string>("ModificationDate", "ModificationDate"),
                new Tuple<string, string>("ModifiedByUserId", "ModifiedByUserID"),
                new Tuple<string, string>("RevisionState", "RevisionState")
            };

            if (Category == BusinessObjectCategory.Document)
            {
                allColumns.Add(new Tuple<string, string>("FileName", "Name"));
                allColumns.Add(new Tuple<string, string>("DocumentID", "ItemID"));
                allColumns.Add(new Tuple<string, string>("DocumentTypeID", "TypeID"));
                allColumns.Add(new Tuple<string, string>("FileSize", "FileSize"));
                allColumns.Add(new Tuple<string, string>("RenditionUpdated", "RenditionUpdated"));
            }

            if (Category == BusinessObjectCategory.ObjectTag)
            {
                allColumns.Add(new Tuple<string, string>("Name", "Name"));
                allColumns.Add(new Tuple<string, string>("ObjectTagID", "ItemID"));
                allColumns.Add(new Tuple<string, string>("ObjectTagTypeID", "TypeID"));
            }

            return allColumns;
        }

        /// <summary>
        /// Values are temp table column names, which can differ from the revision table's, as
        /// IsLatestRevision shows.
        /// </summary>
        public static class ColumnName
        {
            public const string ItemId = "ItemID";
            public const string RevisionId = "RevisionID";
            public const string DocTypeName = "DocTypeName";
            public const string AssetTypeName = "AssetTypeName";
            public const string TypeId = "TypeID";
            public const string StartDate = "StartDate";
            public const string EndDate = "EndDate";
            public const string IsLatestRevision = "IsLastestRevision";
            public const string RevisionState = "RevisionState";
            public const string FileSize = "FileSize";
            public const string RenditionUpdated = "RenditionUpdated";
            public const string ExternalRevisionId = "ExternalRevisionID";
            public const string ExternalId = "ExternalID";
            public const string GlobalId = "GlobalID";
            public const string Name = "Name";
            public const string RevisionNumber = "RevisionNumber";
            public const string ModificationDate = "ModificationDate";
            public const string ModifiedByUserId = "ModifiedByUserID";
            public const string CreatedByUserId = "CreatedByUserID";
        }
    }
}
