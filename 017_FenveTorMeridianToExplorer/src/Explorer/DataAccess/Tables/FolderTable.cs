/*
 * Imports a folder tree from source data into the Folder table. CreateTempTable must run first,
 * because ImportFolders and UpdateFolderHierarchy both work on the temporary table it creates.
 * ImportFolders uploads the source rows and places the import source's root folder. It then
 * resolves each row's FolderID, ParentID and AreaID from ImportArea, ImportFolder and Folder, and
 * writes hierarchy and name changes for existing folders. New folders are created level by level
 * in a loop that stops when every row has a FolderID, or throws when a pass makes no progress.
 * ReportDuplicates runs only when that loop fails, and logs sibling folders whose names clash.
 */
using System;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.DataAccess;
using System.Collections.Generic;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{


    /// <summary>
    /// Base class for the Folder table handler.
    /// Handles queries against the Folder table.
    /// </summary>
    public abstract class FolderTable:TableBase
    {
        /// <summary>
        /// Column names used for the temporary table. Many SQL strings below also spell these names
        /// out as literals, so renaming a constant means changing those literals too.
        /// </summary>
        public static class ColumnName
        {
            public const string FolderId = "FolderID";
            public const string GlobalId = "GlobalID";
            public const string Name = "Name";
            public const string ParentId = "ParentID";
            public const string ParentExternalId = "ParentExternalID";
            public const string AreaId = "AreaID";
            public const string CreationDate = "CreationDate";
            public const string CreatedByUserId = "CreatedByUserID";
        };


        /// <summary>
        /// Initializes with database interface.
        /// </summary>
        /// <param name="dao">Database access object</param>
        protected FolderTable(IRepositoryDao dao) : base(dao){}

        /// <summary>
        /// Set by CreateTempTable. Until then TempTableName throws a NullReferenceException, so any
        /// import needs CreateTempTable first.
        /// </summary>
        private TemporaryTable MainTempTable { get; set; }

        /// <summary>
        /// Gets the main temporary table name.
        /// </summary>
        private string TempTableName
        {
            get { return MainTempTable.TableName; }
        }

        /// <summary>
        /// Removes and creates the temporary table the object will be using.
        /// </summary>
        public void CreateTempTable()
        {
            // The mapped columns take their values from the named source properties.
            // ReportDuplicates reads the same property names. The queries below treat a NULL
            // FolderID or ParentID as a row that is not yet resolved.
            this.MainTempTable = CreateTemporaryTable("FldMain",

                new DColumn(ColumnName.CreatedByUserId, DataType.TypeString),
                new DColumn(ColumnName.AreaId, DataType.TypeString),

                new NullDColumn(ColumnName.FolderId, DataType.TypeInt),
                new NullDColumn(ColumnName.ParentId, DataType.TypeInt),
                new MappedDColumn(ColumnName.GlobalId, DataType.TypeString, "AMID"),
                new MappedDColumn(ColumnName.Name, DataType.TypeString, "CommonPropertySet._DISPLAYNAME"),
                new MappedDColumn(ColumnName.ParentExternalId, DataType.TypeString, "*XC4800880716f11d1b47b000000000000%"),
                new MappedDColumn(ColumnName.CreationDate, DataType.TypeDateTime, "AMFSObjectPropertySet._CREATED")
            );
        }
        
        /// <summary>
        /// Order matters: the root row is placed first. Parents and existing folders are resolved
        /// next, then existing folders are updated, and only after that are missing folders
        /// created.
        /// </summary>
        public void ImportFolders(DTable sourceData, int importSourceId)
        {
            // Uploads every source row first, because each later statement reads or changes the
            // temporary table rather than sourceData.
            UploadDataToTempTable(this.MainTempTable, sourceData);

            // Verify the import source is created and has a corresponding root folder
            var sourceRootObj = ExecuteScalar(string.Format("SELECT RootFolderID FROM ImportSource WHERE ID={0}", importSourceId));
            // Without a root folder for the import source, the source's root row has nowhere to
            // go, so the import stops before anything is written to Folder.
            if (sourceRootObj == null || sourceRootObj == DBNull.Value)
            {
                throw new PublishingException("No root folder for Import Source");
            }

            // Both values come from the Area row with IsRoot=1. Convert.ToInt32 turns a null
            // scalar into 0, so a missing root area is not caught here.
            var areaObj = ExecuteScalar("SELECT ID FROM Area WHERE IsRoot=1");
            var fallbackParentObj = ExecuteScalar("SELECT RootFolderID FROM Area WHERE IsRoot=1");


            // A row with no ParentExternalID is the source's root. Two or more such rows throw.
            // With none, the root update below changes no rows.
            if (Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM " + TempTableName + " WHERE ParentExternalID IS NULL")) > 1)
            {
                throw new PublishingException("Multiple root folders");
            }

            // Update root folder. Set its parent folder id to the ImportSource's root
            // folder

            Execute("UPDATE " + TempTableName + " SET " //
                + string.Format("{0}={1}, ", ColumnName.FolderId, Convert.ToInt32(sourceRootObj))
                + string.Format("{0}={1}, ", ColumnName.AreaId, Convert.ToInt32(areaObj))
                + string.Format("{0}={1} ", ColumnName.ParentId, Convert.ToInt32(fallbackParentObj))
                + "WHERE ParentExternalID IS NULL");

            // Replace external ID matching the root folder with the real folder ID
            // This should be temporary anyway because it makes no sense to associte
            // the import source root folder with its parent from source as it may have
            // been assigned to an artbitrary folder (eg My Documents).

            string rootExternalId = ExecuteScalar(
                string.Format("SELECT {0} FROM {1} WHERE {2}={3}", ColumnName.GlobalId, TempTableName, ColumnName.FolderId, sourceRootObj))?.ToString();

            // Finds the source root row by the FolderID it was just given. If that row has no
            // GlobalID, its children are left for the merges below.
            if (!string.IsNullOrEmpty(rootExternalId))
            {
                // The external ID comes from source data, so it is passed as a parameter instead
                // of being spliced into the SQL text.
                var rootExtIdParam = BCParameter.Create(Dao, "rootExtId", rootExternalId, false);

                // Children of the source root are attached to the import source's root folder, in
                // place of the parent they had in the source.
                Execute("UPDATE " + TempTableName + " SET " //
                    + string.Format(" {0}={1}, ", ColumnName.ParentId, Convert.ToInt32(sourceRootObj)) //
                    + string.Format(" {0}={1} ", ColumnName.AreaId, Convert.ToInt32(areaObj)) //
                    + " WHERE ParentExternalID=" + rootExtIdParam.Name, rootExtIdParam);

                // Clear the root GUID in the temp table; it was only used to tell the import source root folder apart.
                Execute("UPDATE " + TempTableName + " SET " + ColumnName.GlobalId + "=NULL "//
                    + string.Format(" WHERE {0}={1}", ColumnName.FolderId, Convert.ToInt32(sourceRootObj)));
            }

            // Match vault folders with import areas based on their RootFolderGlobalID
            var matchRootFolders = new BCMergeCommandBuilder(Dao, TempTableName)
            {
                Source = "SELECT "
                            + " I.ID AS AreaID, "
                            + " I.GlobalID AS GlobalID, "
                            + " A.RootFolderID AS RootFolderID "
                            + " FROM ImportArea I INNER JOIN Area A ON I.ID=A.ID",

                On = "target.ParentExternalID=source.GlobalID",
                WhenMatchedCondition = "target.ParentID IS NULL",
                WhenMatched = "UPDATE SET "
                                + " target.ParentID=source.RootFolderID, "
                                + " target.AreaID=source.AreaID"
            };
            // Rows whose parent is an import area's GlobalID go under that area's root folder. The
            // ParentID IS NULL condition leaves already placed rows, such as the root, untouched.
            Execute(matchRootFolders);

            // Update temp GlobalID parent for folders that have been created for import areas
            var matchImportFolders = new BCMergeCommandBuilder(Dao, TempTableName)
            {
                Source = "SELECT "
                            + " I.GlobalID as GlobalID, "
                            + " F.ID AS FolderID, "
                            + " F.AreaID AS AreaID "
                            + " FROM Folder F INNER JOIN ImportFolder I ON F.ID=I.ID WHERE GlobalID IS NOT NULL",

                On = "target.GlobalID=source.GlobalID",

                WhenMatched = "UPDATE SET "
                               + " target.FolderID=source.FolderID, "
                               + " target.AreaID=source.AreaID"
            };
            // Rows whose GlobalID is already recorded in ImportFolder get that folder's ID. This
            // marks them as existing, so they are updated below rather than created.
            Execute(matchImportFolders);


            //Resolve parent id and areas for folders whose parents were just created.
            var matchImportFoldersToParents = new BCMergeCommandBuilder(Dao, TempTableName)
            {
                Source = "SELECT "
                           + " I.GlobalID as GlobalID, "
                           + " F.ID AS FolderID, "
                           + " F.AreaID AS AreaID "
                           + " FROM Folder F INNER JOIN ImportFolder I ON F.ID=I.ID WHERE GlobalID IS NOT NULL",

                On = "target.ParentExternalID=source.GlobalID",

                WhenMatchedCondition = "target.ParentID IS NULL",

                WhenMatched = "UPDATE SET "
                               + " target.ParentID=source.FolderID, "
                               + " target.AreaID=source.AreaID"
            };
            // Resolves parents that already exist in Folder. Rows whose parent is also new keep
            // ParentID NULL until UpdateFolderHierarchy creates that parent.
            Execute(matchImportFoldersToParents);



            // Update changed info for existing folders
            // According to MergeUpdate article on cite (http://stackoverflow.com/questions/4575819/sql-merge-update-fails-when-condition-handles-no-update-cases)
            // Using Update query without null check is consider dirty.
            string mergeUpdateQry = @"UPDATE Folder SET Name = COALESCE((select I.GlobalID from ImportFolder I where I.ID = Folder.ID), Folder.Name)
                                        WHERE EXISTS(SELECT 1 from " + TempTableName + @" TT
	                                                WHERE 
                                                    TT.Name=Folder.Name AND 
                                                    TT.ParentID=Folder.ParentID AND 
                                                    TT.AreaID=Folder.AreaID AND 
                                                   (TT.FolderID IS NULL OR TT.FolderID <> Folder.ID))";
          
            // Any existing folder that clashes on name, parent and area with a temp row for a
            // different folder is renamed to its own GlobalID, if it has one. This keeps the name updates below
            // from creating two folders with the same name under one parent.
            Execute(mergeUpdateQry);
          
            // Update parent and area for folders that already exist
            var updateFolderHierarchy = new BCMergeCommandBuilder(Dao, "Folder")
            {
                Source = @"SELECT "
                            + " FolderID AS FolderID, "
                            + " ParentID AS ParentID, "
                            + " AreaID AS AreaID "
                            + " FROM " + TempTableName
                            + " WHERE FolderID IS NOT NULL AND ParentID IS NOT NULL ",

                On = "target.ID=source.FolderID",
                WhenMatched = "UPDATE SET "
                                + " target.ParentID=source.ParentID, "
                                + " target.AreaID=source.AreaID"
                                
            };
            // Only rows with both an ID and a resolved parent are moved, so an existing folder
            // whose parent is still new keeps its old place until the loop's final update.
            Execute(updateFolderHierarchy);

            // Update folder names
            var updateFolderName = new BCMergeCommandBuilder(Dao, "Folder")
            {
                Source = @"SELECT "
                            + " FolderID AS FolderID, "
                            + " Name AS Name "
                            + " FROM " + TempTableName
                            + " WHERE FolderID IS NOT NULL",

                On = "target.ID=source.FolderID",
                WhenMatched = "UPDATE SET "
                                + " target.Name=source.Name"                               
            };
            // Renames every existing folder, the import source's root included, to its source
            // name.
            Execute(updateFolderName);

            // Folder creation can fail, or the loop can stop making progress. In either case
            // ReportDuplicates logs name clashes, and `throw;` then rethrows the original
            // exception with its stack trace.
            try
            {
                UpdateFolderHierarchy();
            }
            catch (Exception)
            {
                ReportDuplicates(sourceData);
                throw;
            }
        }

        /// <summary>
        /// Groups rows by display name plus parent external ID, ignoring case, and adds one message
        /// for each repeat. For example, rows named "Docs" and "docs" under parent P give one
        /// message, and a third "DOCS" gives a second. With no repeats nothing is logged. Returns
        /// without throwing; the caller rethrows.
        /// </summary>
        private static void ReportDuplicates(DTable sourceData)
        {
            List<string> msgs = new List<string>();

            // Case is ignored, so names that differ only in case count as duplicates.
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Indexes are looked up by the same source property names that CreateTempTable maps.
            int dispNameIndex = sourceData.GetSourcePropertyIndex("CommonPropertySet._DISPLAYNAME");
            int interNameIndex = sourceData.GetSourcePropertyIndex("CommonPropertySet._INTERNALNAME");
            int parentGidIndex = sourceData.GetSourcePropertyIndex("*XC4800880716f11d1b47b000000000000%");

            foreach (DRecord r in sourceData.DataRecords)
            {
                // The ";" separator keeps the name and parent ID apart in the key.
                string name = r.GetStringValue(dispNameIndex) + ";" + r.GetStringValue(parentGidIndex);
                if (!names.Add(name))
                {
                    msgs.Add("* Folder with id '" + r.GetStringValue(parentGidIndex) + "' has multiple sub folders named '" +
                        r.GetStringValue(dispNameIndex) + "' (Internal name '" + r.GetStringValue(interNameIndex) + "')");
                }
            }

            // An empty sourceData, or one without duplicates, ends here.
            if (msgs.Count == 0)
            {
                return;
            }

            LogFacade.WriteError(
                "Duplicate folders found in the source vault." + Environment.NewLine +
                "Please resynchronize after correcting the problem." + Environment.NewLine + Environment.NewLine +
                String.Join(Environment.NewLine, msgs.ToArray()), LogCategory.DataAccess);
        }

        /// <summary>
        /// Creates the folders still missing from Folder, one tree level per pass. Each pass
        /// creates the rows whose parent is known, records their IDs, and resolves the parents of
        /// the next level.
        /// </summary>
        private void UpdateFolderHierarchy()
        {
            // Counts rows that still have no folder; this count is the loop's measure of progress.
            Func<int> queryRowCount = delegate
            {
                var result = Dao.ExecuteScalar("SELECT COUNT(*) FROM " + this.TempTableName +
                            " WHERE FolderID IS NULL");
                return Convert.ToInt32(result);
            };



            // Populate hierarchy
            int rowCount = -1, newRowCount;

            // rowCount starts at -1, so the first pass can never trip the no-progress check. For
            // example, 5 unresolved rows in a tree two levels deep go 5 → 3 → 0 and the loop
            // exits. A count that stays at 3 for two passes throws.
            do
            {
                // Create folders that don't exist
                var createQuery = new BCMergeCommandBuilder(Dao, "Folder")
                {
                    Source = "SELECT  ParentID, Name, CreatedByUserID, CreationDate, AreaID, " + TempTableName + ".GlobalID, I.ID FROM " + TempTableName //
                    + " LEFT OUTER JOIN ImportFolder I ON " + TempTableName + ".GlobalID = I.GlobalID" //
                    + " WHERE ParentID IS NOT NULL AND FolderID IS NULL",

                    On = "target.ParentID=source.ParentID AND target.Name=source.Name AND target.ID=source.ID",
                    WhenMatched = "UPDATE SET "
                         + "   target.AreaId = source.AreaID",
                    WhenNotMatched = "INSERT (ParentID,Name,CreatedByUserID,CreationDate,AreaID) VALUES ( "
                        + " source.ParentID, "
                        + " source.GlobalID, "
                        + " source.CreatedByUserID, "
                        + " source.CreationDate, "
                        + " source.AreaID)"
                };
                // New folders are inserted with their GlobalID as a placeholder Name. The match
                // condition requires target.ID to equal an ImportFolder ID, so a row without an
                // ImportFolder entry always takes the insert branch.
                Execute(createQuery);

                // Populate FolderID on import table for newly-created folders
                var updateQuery = new BCMergeCommandBuilder(Dao, TempTableName)
                {
                    Source = "SELECT ID AS FolderID, ParentID, Name, AreaID "
                            + "FROM FOLDER WHERE ParentID IS NOT NULL",

                    On = "target.ParentID=source.ParentID AND target.GlobalID=source.Name",
                    WhenMatchedCondition = "target.FolderID IS NULL",
                    WhenMatched = "UPDATE SET "
                                + " target.FolderID=source.FolderID, "
                                + " target.AreaID=source.AreaID"
                };
                // Finds the inserted folders again by parent and placeholder name, and fills in
                // only FolderIDs that are still empty.
                Execute(updateQuery);

                // Save folderID and external id of the folders in the import folder table           
                var insertOrUpdateExtId = new BCMergeCommandBuilder(Dao, "ImportFolder")
                {
                    Source = "SELECT FolderID,GlobalID FROM " + TempTableName + " WHERE FolderID IS NOT NULL AND GlobalID IS NOT NULL",
                    On = "target.ID=source.FolderID",
                    WhenMatched = "UPDATE SET "
                                + " target.GlobalID=source.GlobalID",
                    WhenNotMatched = "INSERT (ID,GlobalID) VALUES (source.FolderID,source.GlobalID)"
                };
                // Records FolderID and GlobalID pairs in ImportFolder. Later passes, and the
                // matchImportFolders step of later imports, rely on this to recognise the folders.
                Execute(insertOrUpdateExtId);
                                             
                //Resolve parent id and areas for folders whose parents were just created.
                var updateParentFolderFromImportFolder = new BCMergeCommandBuilder(Dao, TempTableName)
                {
                    Source = "SELECT "
                               + " I.GlobalID as GlobalID, "
                               + " F.ID AS FolderID, "
                               + " F.AreaID AS AreaID "
                               + " FROM Folder F INNER JOIN ImportFolder I ON F.ID=I.ID WHERE GlobalID IS NOT NULL",

                    On = "target.ParentExternalID=source.GlobalID",

                    WhenMatchedCondition = "target.ParentID IS NULL",

                    WhenMatched = "UPDATE SET "
                                   + " target.ParentID=source.FolderID, "
                                   + " target.AreaID=source.AreaID"
                };
                // Children of folders created in this pass get their ParentID here, which lets the
                // next pass create them.
                Execute(updateParentFolderFromImportFolder);

                // Update changed info for existing folders
                var updateFolderName = new BCMergeCommandBuilder(Dao, "Folder")
                {
                    Source = "SELECT "
                                + " Name AS FolderName, "
                                + " FolderID AS FolderID, "
                                + " ParentID AS ParentID, "
                                + " AreaID AS AreaID "
                                + " FROM " + TempTableName
                                + " WHERE FolderID IS NOT NULL AND ParentID IS NOT NULL ",

                    On = "target.ID=source.FolderID",
                    WhenMatched = "UPDATE SET "
                                    + " target.Name=source.FolderName, "
                                    + " target.ParentID=source.ParentID, "
                                    + " target.AreaID=source.AreaID"

                };
                // Replaces the placeholder names with the real source names, and also writes the
                // current parent and area.
                Execute(updateFolderName);

                // The count is read after the pass's statements, so it shows what this pass
                // managed to resolve.
                newRowCount = queryRowCount();
                if (newRowCount == rowCount)
                {
                    // An unchanged count means the remaining rows have parents that can't be
                    // resolved. This also covers rows with no ParentID, which would otherwise loop
                    // forever.
                    throw new Exception(string.Format("No parent folder found for {0} folders.", newRowCount));
                }
                // Zero ends the loop; any other count starts another pass.
                rowCount = newRowCount;
            }
            while (rowCount > 0);
        }
    }
}
