/*
 * Loads batches of source document or asset records into the explorer database by staging each
 * batch in a temporary table and merging from there. CreateTempTables must run before Import,
 * because Import reads and writes the two tables it builds: a staging table of item columns and a
 * table for newly created items. Import uploads a batch and gives each row a root id keyed by its
 * item number. It then resolves internal, folder, area and lock-area ids from the Import* mapping
 * tables, updates existing target rows, hands new rows to a subclass's InsertNewItems and records
 * the rows in the category's import table. Table and column names are derived from the category
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    /// <summary>
    /// Subclasses supply only how new rows are inserted into the target table; staging, id
    /// resolution, updating and import bookkeeping are shared here.
    /// </summary>
    public abstract class ItemTable:TableBase
    {
        protected ItemTable(IRepositoryDao dao, BusinessObjectCategory category):base(dao)
        {
            Category = category;
        }

        /// <summary>
        /// Drives every derived table and column name below as well as the document-only extra
        /// columns and mappings; any category other than Document reads its item number from the
        /// AssetNumber property.
        /// </summary>
        protected BusinessObjectCategory Category { get; }

        /// <summary>
        /// For Category Document this yields DocumentRoot; the same pattern gives ImportDocument,
        /// Document, DocumentNumber and DocumentRootID in the properties below.
        /// </summary>
        protected string RootTableName
        {
            get { return string.Format("{0}Root", Category.ToString()); }
        }

        /// <summary>
        /// Maps internal IDs to a global id, two flags and an import timestamp; it is read to find
        /// already imported items and written to register the batch.
        /// </summary>
        protected string ImportTableName {  
            get { return string.Format("Import{0}", Category.ToString()); }
        }
        protected string TargetTableName { 
            get { return string.Format("{0}", Category.ToString()); }
        }

        /// <summary>
        /// Item number column of the root table, which UpdateRootTable fills with the distinct
        /// numbers seen in staging.
        /// </summary>
        protected  string NumberColumnName
            {get {return string.Format("{0}Number", Category.ToString()); }}
        /// <summary>
        /// Target table column that receives the staging RootId when existing rows are updated.
        /// </summary>
        protected  string RootIdColumnName
            {get {return string.Format("{0}RootID", Category.ToString()); }}
        /// <summary>
        /// Staging table for the current batch; it is null until CreateTempTables runs, so
        /// TempTableName and Import fail before that call.
        /// </summary>
        protected TemporaryTable ItemsTempTable { get; set; }
        public string TempTableName { get { return ItemsTempTable.TableName; } }
        /// <summary>
        /// Rows for items created during the batch; the final merge in ImportFromTable reads ID,
        /// GlobalId, ExternalId and Imported from it.
        /// </summary>
        private TemporaryTable NewItemsTable { get; set; }

        public void CreateTempTables()
        {
            // Each MappedDColumn pairs a staging column with the source property it is filled
            // from; NullDColumn entries have no source value and start empty, to be filled by the
            // merges in UpdateRootTable and UpdateKnownIds.
            var sourceItemColumns = new List<DColumn>{
                new MappedDColumn(ColumnName.ExternalId,DataType.String,"AMID"),
                new MappedDColumn(ColumnName.GlobalId,DataType.String,"AMDocumentPropertySet._GLOBALID"),
                new MappedDColumn(ColumnName.ItemNumber,DataType.String,   Category==BusinessObjectCategory.Document?"DocumentNumber":"AssetNumber"),
                new MappedDColumn(ColumnName.FolderExternalId,DataType.String , "AMDocumentPropertySet.*XC4800881716f11d1b47b000000000000%"),
                new NullDColumn(ColumnName.ItemId,DataType.Integer),
                new NullDColumn(ColumnName.RootId,DataType.Integer), 
                new NullDColumn(ColumnName.FolderId,DataType.Integer),
                new NullDColumn(ColumnName.AreaId,DataType.Integer),
                new NullDColumn(ColumnName.LockAreaId,DataType.Integer),
                new NullDColumn(ColumnName.ProjectCopyState,DataType.Integer),
                new MappedDColumn(ColumnName.Name,DataType.String , "CommonPropertySet._DISPLAYNAME"),
                new MappedDColumn(ColumnName.StateText,DataType.String , "AMDocumentWorkFlowPropertySet._STATUSTEXT"),
                new MappedDColumn(ColumnName.ToDoPerson,DataType.String ,  "AMDocumentWorkFlowPropertySet._TODOPERSON"),
                new MappedDColumn(ColumnName.ToDoAction,DataType.String ,  "AMDocumentWorkFlowPropertySet._TODOACTION"),
                new MappedDColumn(ColumnName.StateChanged,DataType.DateTime, "StateChanged"),
                new MappedDColumn(ColumnName.WorkflowLog,DataType.Xml , "WorkflowLog"),
                new MappedDColumn(ColumnName.LockedPcFolderId,DataType.String, "AMDocumentPropertySet._DOCLOCKID"),
                new MappedDColumn(ColumnName.RetentionExpirationDate,DataType.DateTime ,  "AMRetentionControlPropertySet._EXPIRATIONDATE"),
                new MappedDColumn(ColumnName.RetentionRemoveLocalCopy,DataType.Boolean ,  "AMRetentionControlPropertySet._REMOVELOCALCOPY"),
                new MappedDColumn(ColumnName.RetentionRestrictedAccess,DataType.DateTime ,  "AMRetentionControlPropertySet._RESTRICTEDACCESSDATE"),
                new MappedDColumn(ColumnName.RetentionModified,DataType.DateTime ,  "AMRetentionControlPropertySet._RETENTIONMODIFIED"),
                new MappedDColumn(ColumnName.RetentionModifiedBy,DataType.String ,  "AMRetentionControlPropertySet._RETENTIONMODIFIEDBY"),
                new MappedDColumn(ColumnName.HasRevisionUnderChange, DataType.Boolean,  "AMVersionablePropertySet._ISUNDERREVISION"),
                new MappedDColumn(ColumnName.FtUpdatedTicks,DataType.Ticks, "_FTUPDATED")
            };

            // Documents also carry rendition settings and workflow state;
            // Source2TargetColumnMappings adds matching entries under the same condition, so the
            // two lists have to stay in step.
            if (Category == BusinessObjectCategory.Document)
            {
                sourceItemColumns.Add(new MappedDColumn(ColumnName.RenditionPageLayout, DataType.String, "BCRenditionPropertySet._PAGELAYOUT"));
                sourceItemColumns.Add(new MappedDColumn(ColumnName.RenditionPageSize, DataType.String, "BCRenditionPropertySet._PAGESIZE"));
                sourceItemColumns.Add(new MappedDColumn(ColumnName.RenditionPageOrientation, DataType.String, "BCRenditionPropertySet._PAGEORIENTATION"));
                sourceItemColumns.Add(new MappedDColumn(ColumnName.RenditionRenderColor, DataType.String, "BCRenditionPropertySet._RENDERCOLOR"));
                sourceItemColumns.Add(new MappedDColumn(ColumnName.RenditionPenSettingsFile, DataType.String, "BCRenditionPropertySet._PENSETTINGSFILE"));
                sourceItemColumns.Add(new MappedDColumn(ColumnName.WorkflowState, DataType.String, "AMDocumentWorkFlowPropertySet._STATUS"));
            }
            // Names are prefixed with the category, e.g. DocumentItems and DocumentNewItems, so
            // document and asset imports use separate staging tables.
            ItemsTempTable = CreateTemporaryTable($"{Category}Items", sourceItemColumns.ToArray());

            NewItemsTable = CreateTemporaryTable($"{Category}NewItems",
                new DColumn("ID", DataType.Integer),
                new DColumn("RootID", DataType.Integer),
                new DColumn("ExternalId", DataType.String),
                new DColumn("GlobalId", DataType.String),
                new DColumn("Imported", DataType.Ticks));
        }

        /// <summary>
        /// Processes one batch; an empty batch is treated as the end of the data and changes
        /// nothing. The steps must keep this order, since each fills staging columns that the next
        /// one reads, and the final step decides between update and insert by InternalID.
        /// </summary>
        public void Import(DTable sourceTable, string rootFolderExternalId, int importSourceId, bool autoDelete)
        {
            if (sourceTable.RowCount == 0)
            {
                /*No more data to import*/
                return;
            }

            UploadDataToTempTable(ItemsTempTable, sourceTable);

            // Adds any item number not yet in the root table, with null numbers stored as an empty
            // string, then sets each staging row's RootId. For example, rows numbered A-1, A-1 and
            // null insert root rows A-1 and '' only if missing, and then take those rows' IDs.
            UpdateRootTable();

            // InternalID comes from matching the item's GlobalID, or its ExternalID when GlobalID
            // is null, against the import table; rows left with a null InternalID are treated as
            // new by ImportFromTable. FolderID and AreaId come from the imported folder whose
            // global id equals FolderExternalID.
            UpdateKnownIds(rootFolderExternalId, importSourceId);

            ImportFromTable(importSourceId, autoDelete);
        }

        /// <summary>
        /// Updates RootID of each item in TempTable
        /// </summary>
        private void UpdateRootTable()
        {
            //RootTable = Set of different names
            Execute(new BCMergeCommandBuilder(Dao, RootTableName, null)
            {
                Source = "SELECT DISTINCT COALESCE(ItemNumber, N'') AS ItemNumber FROM " + TempTableName,
                On = "COALESCE(target." + NumberColumnName + ", N'')=source.ItemNumber",
                WhenNotMatched = "INSERT(" + NumberColumnName + ") VALUES(source.ItemNumber)"
            });

            //The minimum in RootTable for each name should be put into the field RootID for each row in TempTable
            var updateRootIdCommand = new BCMergeCommandBuilder(Dao, TempTableName, RootTableName)
            {
                Source = "SELECT COALESCE(" + NumberColumnName + ", N'') AS ITEMNUM,MIN(ID) AS ID FROM " + RootTableName + " GROUP BY COALESCE(" + NumberColumnName + ", N'')",
                On = "COALESCE(target.ItemNumber, N'')=source.ITEMNUM OR (COALESCE(target.ItemNumber, N'') IS NULL AND source.ITEMNUM IS NULL)",
                WhenMatched = "UPDATE SET RootId = source.ID"
            };
            // Grouping by the coalesced number and taking MIN(ID) yields one ID per number even if
            // the root table holds duplicates of it, and lets null-numbered rows match the '' root
            // row.
            Execute(updateRootIdCommand);
        }

        /// <summary>
        /// Updates values of InternalID, FolderID, AreaID for each item in TempTable
        /// </summary>
        /// <param name="rootFolderExternalId"></param>
        /// <param name="importSourceId"></param>
        private void UpdateKnownIds(string rootFolderExternalId, int importSourceId)
        {
            // Update internal ID using InternalID table
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = "SELECT ID,GlobalID FROM " + ImportTableName,
                On = "COALESCE(target.GlobalID, target.ExternalID) = source.GlobalID",
                WhenMatched = "UPDATE SET InternalID=source.ID"
            });

            // Update Folder ID using Folder and InternalID table
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = "SELECT F.ID AS ID, I.GlobalID AS GlobalID, F.AreaID AS AreaID FROM Folder F INNER JOIN ImportFolder I ON I.ID=F.ID",
                On = "target.FolderExternalID = source.GlobalID",
                WhenMatched = "UPDATE SET target.FolderID=source.ID,target.AreaId=source.AreaID"
            });

            // Rows that point at the given root folder but matched no imported folder fall back to
            // the import source's root folder and the root area. The FolderID IS NULL filter keeps
            // folders already mapped above. The external id is passed as a parameter, while the
            // integer ids are formatted into the text.
            if (!String.IsNullOrEmpty(rootFolderExternalId))
            {
                var importSourceFolderId = Convert.ToInt32(ExecuteScalar(String.Format("SELECT RootFolderID FROM ImportSource WHERE ID={0}", importSourceId)));
                var importSourceAreaId = Dao.GetRootAreaId();

                var rootIdParam = BCParameter.Create(Dao, "pRootID", rootFolderExternalId, false);
                var cmd = String.Format("UPDATE {0} SET {1} = {2}, {3}={4}", TempTableName, ColumnName.FolderId, importSourceFolderId, ColumnName.AreaId, importSourceAreaId) +
                          " WHERE FolderID IS NULL AND FolderExternalID=" + rootIdParam.Name;
                Execute(cmd, rootIdParam);
            }

            // Update AreaID using Area and InternalID table
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = "SELECT I.GlobalID AS GlobalID, A.ID AS AreaID, A.RootFolderID AS FolderID FROM ImportArea I INNER JOIN Area A ON A.ID=I.ID",
                On = "target.FolderExternalID = source.GlobalID",
                WhenMatched = "UPDATE SET target.FolderID=source.FolderID,target.AreaId=source.AreaID"
            });

            // The area merge above runs after the fallback, so a FolderExternalID that names an
            // imported area takes that area's ID and root folder. LockAreaID is then set from the
            // area of an imported folder named by LockedPcFolderId, and after that from an
            // imported area with that id, so the latter wins if both match.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = "SELECT ImpF.GlobalID AS FolderGlobalID, F.AreaID AS AreaID  FROM Folder F  INNER JOIN ImportFolder ImpF ON ImpF.ID=F.ID",
                On = "target.LockedPcFolderId = source.FolderGlobalID",
                WhenMatched = "UPDATE SET target.LockAreaID=source.AreaID"
            });

            Execute(new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = "SELECT ImpA.GlobalID AS ProjectGlobalID, A.ID AS AreaID  FROM Area A  INNER JOIN ImportArea ImpA ON ImpA.ID=A.ID",
                On = "target.LockedPcFolderId = source.ProjectGlobalID",
                WhenMatched = "UPDATE SET target.LockAreaID=source.AreaID"
            });
        }

        /// <summary>
        /// Updates existing target rows, creates new ones through InsertNewItems, and then records
        /// both groups in the import table, storing autoDelete as Flag1 (1 or 0) and resetting
        /// Flag2 to 0.
        /// </summary>
        private void ImportFromTable(int importSourceId, bool autoDelete)
        {
            var column2ColumnMappings = Source2TargetColumnMappings();
            // Each mapping becomes an assignment from the staging column, e.g. the first gives
            // AreaID=source.AreaId.
            var updateSql = column2ColumnMappings.Select(c => c.Item1 + "=source." + c.Item2);

            // Only staging rows whose InternalID matches a target Id are updated; there is no
            // insert branch, so unmatched rows are left for InsertNewItems. For documents with
            // import source 5 the SET list begins DocumentRootID=source.RootId,ImportSourceID=5,
            // SecProfileID = NULL, followed by the mapped columns.
            Execute(new BCMergeCommandBuilder(Dao, TargetTableName, TempTableName)
            {
                On = "target.Id = source.InternalID",
                WhenMatched = String.Format("UPDATE SET {0}=source.{1},ImportSourceID={2},", RootIdColumnName, ColumnName.RootId, importSourceId)
                               + $" SecProfileID = NULL, "
                               + String.Join(",", updateSql)
            });

            // Column names and value expressions come from the same list, so they line up position
            // by position in the subclass's insert.
            var insertColumns = column2ColumnMappings.Select(c => c.Item1);
            var insertValues = column2ColumnMappings.Select(c => "source." + c.Item2);
            InsertNewItems(importSourceId, insertColumns, insertValues, NewItemsTable.TableName);

            // Register import information   
            Execute(new BCMergeCommandBuilder(Dao, ImportTableName, TempTableName)
            {
                On = "target.ID = source.InternalID",
                WhenMatched = "UPDATE SET GlobalId=COALESCE(source.GlobalID, source.ExternalID)," + String.Format("Flag1={0},Flag2=0,", autoDelete ? 1 : 0) +
                               "Imported=source.FtUpdated"
            });

            // Adds import-table rows for IDs in the new-items table that have none yet, using
            // GlobalId as the global id, or ExternalId when GlobalId is null, and the row's
            // Imported value.
            Execute(new BCMergeCommandBuilder(Dao, ImportTableName, NewItemsTable.TableName)
            {
                On = "target.ID = source.ID",
                WhenNotMatched = "INSERT (ID,GlobalId,Flag1,Flag2,Imported) "+ 
                                 $" VALUES (source.ID,COALESCE(source.GlobalId, source.ExternalId),{(autoDelete? 1 : 0)},0,source.Imported)"
            });
        }

        /// <summary>
        /// Receives matching target column names and source value expressions, plus the new-items
        /// table name; whatever an override places in that table is what the last merge in
        /// ImportFromTable registers.
        /// </summary>
        protected abstract void InsertNewItems(int importSourceId, IEnumerable<string> insertColumnNames, IEnumerable<string> insertColumnValues,  string newItemsTableName);

        /// <summary>
        /// Item1 is the target table column and Item2 the staging column; most share a name, but
        /// the target names AreaID and WFLog differ from their staging columns. Documents get 21
        /// mappings and other categories 14, and only documents have FolderID copied to the target
        /// on update and insert.
        /// </summary>
        protected List<Tuple<string, string>> Source2TargetColumnMappings()
        {
            var column2ColumnMappings = new List<Tuple<string, string>>()
            {
                 new Tuple < string, string >("AreaID", ColumnName.AreaId),
                 new Tuple < string, string >(ColumnName.ProjectCopyState, ColumnName.ProjectCopyState),
                 new Tuple < string, string >(ColumnName.LockAreaId, ColumnName.LockAreaId),
                 new Tuple < string, string >(ColumnName.StateText, ColumnName.StateText),
                 new Tuple < string, string >(ColumnName.ToDoPerson, ColumnName.ToDoPerson),
                 new Tuple < string, string >(ColumnName.ToDoAction, ColumnName.ToDoAction),
                 new Tuple < string, string >(ColumnName.StateChanged,ColumnName.StateChanged),
                 new Tuple < string, string >("WFLog", ColumnName.WorkflowLog),
                 new Tuple<string, string>(ColumnName.RetentionExpirationDate,ColumnName.RetentionExpirationDate),
                 new Tuple<string, string>(ColumnName.RetentionRemoveLocalCopy, ColumnName.RetentionRemoveLocalCopy),
                 new Tuple<string, string>(ColumnName.RetentionRestrictedAccess, ColumnName.RetentionRestrictedAccess),
                 new Tuple<string, string>(ColumnName.RetentionModified, ColumnName.RetentionModified),
                 new Tuple<string, string>(ColumnName.RetentionModifiedBy, ColumnName.RetentionModifiedBy),
                 new Tuple<string, string>(ColumnName.HasRevisionUnderChange, ColumnName.HasRevisionUnderChange)
            };

            if (Category == BusinessObjectCategory.Document)
            {
                column2ColumnMappings.Add(new Tuple<string, string>(ColumnName.FolderId, ColumnName.FolderId));
                column2ColumnMappings.Add(new Tuple <string,string>(ColumnName.RenditionPageLayout, ColumnName.RenditionPageLayout));
                column2ColumnMappings.Add(new Tuple<string, string>(ColumnName.RenditionPageSize, ColumnName.RenditionPageSize));
                column2ColumnMappings.Add(new Tuple<string, string>(ColumnName.RenditionPageOrientation, ColumnName.RenditionPageOrientation));
                column2ColumnMappings.Add(new Tuple<string, string>(ColumnName.RenditionRenderColor, ColumnName.RenditionRenderColor));
                column2ColumnMappings.Add(new Tuple<string, string>(ColumnName.RenditionPenSettingsFile, ColumnName.RenditionPenSettingsFile));
                column2ColumnMappings.Add(new Tuple<string, string>(ColumnName.WorkflowState, ColumnName.WorkflowState));
            }

            return column2ColumnMappings;
        }

        /// <summary>
        /// Staging column names; several of these strings also appear literally in the SQL above
        /// (InternalID, RootId, FolderExternalID, FtUpdated), so renaming one means changing that
        /// SQL too.
        /// </summary>
        public static class ColumnName
        {
            /// <summary>
            /// Target Id of an already imported item; it stays null for items not found in the
            /// import table.
            /// </summary>
            public const string ItemId = "InternalID";
            public const string ItemNumber = "ItemNumber";
            public const string Name = "Name";
            public const string AreaId = "AreaId";
            public const string ExternalId = "ExternalID";
            public const string GlobalId = "GlobalID";
            /// <summary>
            /// Set by UpdateRootTable and copied to the category's RootID column of the target
            /// table.
            /// </summary>
            public const string RootId = "RootId";
            public const string FolderId = "FolderID";
            public const string FolderExternalId = "FolderExternalID";
            public const string ProjectCopyState = "ProjectCopyState";
            public const string StateText = "StateText";
            public const string StateChanged = "StateChanged";
            public const string ToDoPerson = "ToDoPerson";
            public const string ToDoAction = "ToDoAction";
            public const string WorkflowLog = "WorkflowLog";
            public const string RetentionExpirationDate = "RetentionExpirationDate";
            public const string RetentionRemoveLocalCopy = "RetentionRemoveLocalCopy";
            public const string RetentionRestrictedAccess = "RetentionRestrictedAccess";
            public const string RetentionModified = "RetentionModified";
            public const string RetentionModifiedBy = "RetentionModifiedBy";
            public const string RenditionPageLayout = "RenditionPageLayout";
            public const string RenditionPageSize = "RenditionPageSize";
            public const string RenditionPageOrientation = "RenditionPageOrientation";
            public const string RenditionRenderColor = "RenditionRenderColor";
            public const string RenditionPenSettingsFile = "RenditionPenSettingsFile";
            public const string HasRevisionUnderChange = "HasRevisionUnderChange";
            public const string WorkflowState = "WorkflowState";
            /// <summary>
            /// Compared with imported folder and area global ids to resolve LockAreaID.
            /// </summary>
            public const string LockedPcFolderId = "LockedPcFolderId";
            public const string LockAreaId = "LockAreaID";
            /// <summary>
            /// Filled from the source _FTUPDATED value as ticks and stored as Imported in the
            /// import table.
            /// </summary>
            public const string FtUpdatedTicks = "FtUpdated";
        }
    }
}
