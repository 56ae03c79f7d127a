/*
 * Imports the relations of one category, Document or ObjectTag, into a per-category temporary
 * table and reconciles the database with them. Import runs the whole sequence. External ids are
 * resolved to internal revision, item and reference-type ids. Stored references and
 * Document/ObjectTag relations that the import no longer contains are deleted, and new ones are
 * inserted. Links whose far end is still unknown are parked in a ReferenceExt table, and earlier
 * parked links are turned back into rows once their target revision is imported. Every step reads
 * and writes the same temp table, using the IsExisting and IsObsolete flags as scratch state that
 * each delete step resets and then clears. CreateTempTables must run before Import.
 */
using System;
using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Logging;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    /// <summary>
    /// Category is fixed at construction and is spliced into table names such as
    /// {Category}Reference, {Category}Revision and Import{Category}Revision. It is also compared as
    /// a quoted string with the SrcCategory and DstCategory values that SetInternalIds writes, so
    /// those comparisons match only when its string form is 'Document' or 'ObjectTag'. Subclasses
    /// supply UpdateNotIfExists.
    /// </summary>
    public abstract class RelationTable : TableBase
    {
        /// <summary>
        /// Column names of the temporary relations table built by CreateTempTables. Many SQL
        /// strings below spell these names literally instead of using the constants.
        /// </summary>
        public static class ColumnName
        {
            public const string SrcExternalId = "SrcExternalId";
            public const string SrcRevisionExternalId = "SrcRevisionExternalId";
            public const string SrcItemId = "SrcItemId";
            public const string SrcRevisionId = "SrcRevisionId";
            public const string DstExternalId = "DstExternalId";
            public const string DstRevisionExternalId = "DstRevisionExternalId";
            public const string DstItemId = "DstItemId";
            public const string DstRevisionId = "DstRevisionId";
            public const string ReferenceName = "ReferenceName";
            /// <summary>
            /// The constant names differ from their values; SQL in this class uses TypeName and
            /// TypeId directly, so the values must not change.
            /// </summary>
            public const string RefTypeName = "TypeName";
            public const string RefTypeId = "TypeId";
            public const string SrcCategory = "SrcCategory";
            public const string DstCategory = "DstCategory";
            public const string IsObsolete = "IsObsolete";
            public const string IsExisting = "IsExisting";
        }

        /// <summary>
        /// Columns of the {Category}Reference table, which holds reference rows with both ends in
        /// the same category.
        /// </summary>
        public static class ReferenceColumns
        {
            public const string SourceId = "SourceID";
            public const string TargetId = "TargetID";
            public const string ReferenceTypeId = "ReferenceTypeID";
            public const string Name = "Name";
        }

        /// <summary>
        /// Columns of the {Category}ReferenceExt table, where links with an unresolved far end are
        /// stored by that end's GlobalID.
        /// </summary>
        public static class ReferenceExtColumns
        {
            public const string GlobalId = "GlobalID";
            public const string RevisionId = "RevisionID";
            public const string ReferenceTypeId = "ReferenceTypeID";
            /// <summary>
            /// Holds the integer value of ReferenceDirection, both when it is written in
            /// MergeToReferenceExt and when it is filtered in
            /// ResolveReferencesFromImportRelationTable.
            /// </summary>
            public const string Direction = "Direction";
            public const string Name = "Name";
        }

        /// <summary>
        /// Columns of DocumentObjectTagRelation, which always stores a link as a document revision
        /// plus an object tag revision, with no orientation.
        /// </summary>
        public static class TagDocColumns
        {
            public const string DocumentRevisionId = "DocumentRevisionID";
            public const string ObjectTagRevisionId = "ObjectTagRevisionID";
        }

        /// <summary>
        /// Returns one command text built from an existence check and an update.
        /// DeletedOsoleteReferences and DeletedOsoleteRelations run that text once per buffered
        /// record with the same parameter objects, so the result has to keep the parameter names
        /// used inside both queries.
        /// </summary>
        protected abstract string UpdateNotIfExists(string existQuery, string updateQuery);

        protected RelationTable(IRepositoryDao dao, BusinessObjectCategory category) : base(dao)
        {
            Category = category;
        }

        /// <summary>
        /// Selects the per-category tables and the category literal used in every query of this
        /// class.
        /// </summary>
        public BusinessObjectCategory Category { get; }

        private string TempTableName
        {
            get { return TempTable.TableName; }
        }

        /// <summary>
        /// Stays null until CreateTempTables runs. TempTableName reads through it, so every other
        /// method depends on that call having happened first.
        /// </summary>
        private TemporaryTable TempTable { get; set; }

        public void CreateTempTables()
        {
            // The six mapped columns are filled from the uploaded source table. The nullable id,
            // category and flag columns start empty and are set by the merges in SetInternalIds
            // and by the later steps.
            TempTable = CreateTemporaryTable(
                $"{Category}Relations",
                new MappedDColumn(ColumnName.SrcExternalId, DataType.VarChar, "SourceID"), 
                new MappedDColumn(ColumnName.DstExternalId, DataType.VarChar, "DestinationID"),
                new MappedDColumn(ColumnName.SrcRevisionExternalId, DataType.VarChar, "SourceVersionID"), 
                new MappedDColumn(ColumnName.DstRevisionExternalId, DataType.VarChar, "DestinationVersionID"),              
                new MappedDColumn(ColumnName.ReferenceName, DataType.VarChar, "DocRefName"), 
                new MappedDColumn(ColumnName.RefTypeName, DataType.VarChar, "DocRefTypeName"),
                new NullDColumn(ColumnName.SrcItemId, DataType.Integer), 
                new NullDColumn(ColumnName.DstItemId, DataType.Integer),
                new NullDColumn(ColumnName.SrcRevisionId, DataType.Integer), 
                new NullDColumn(ColumnName.DstRevisionId, DataType.Integer), 
                new NullDColumn(ColumnName.RefTypeId, DataType.Integer),
                new NullDColumn(ColumnName.SrcCategory, DataType.VarChar), 
                new NullDColumn(ColumnName.DstCategory, DataType.VarChar), 
                new NullDColumn(ColumnName.IsObsolete, DataType.Bit),
                new NullDColumn(ColumnName.IsExisting, DataType.Bit));
        }

        /// <summary>
        /// The order of these steps matters. Ids must be resolved before stored links can be
        /// compared with imported ones. Obsolete links are removed before new ones are inserted.
        /// Unresolved links are saved after creation, and counts are computed last from the final
        /// reference and relation rows.
        /// </summary>
        public void Import(DTable sourceTable, RevisionTable revisionsTable)
        {
            UploadDataToTempTable(TempTable, sourceTable);
            // Fills the internal revision and item ids, their categories, and TypeId. Rows whose
            // external ids match nothing keep NULL ids here.
            SetInternalIds();

            // Adds rows for links parked in ReferenceExt whose missing end is now among the
            // revisions being imported, so those links are also created below.
            ResolveReferencesAndRelationsFromImportRelationTable(revisionsTable);

            // Each delete step adds stored rows to the temp table only temporarily. Afterwards the
            // temp table again holds only imported and resolved rows.
            DeletedOsoleteReferences(revisionsTable);
            DeletedOsoleteRelations(revisionsTable);            

            // References are created before relations, and both are created before unresolved
            // links are parked, because SafeUnresolvedRelations changes NULL TypeId values to -1.
            CreateReferences();
            CreateRelations(revisionsTable);

            // Records links whose far end has no internal revision id, so a later import of that
            // revision can resolve them through
            // ResolveReferencesAndRelationsFromImportRelationTable.
            SafeUnresolvedRelations(revisionsTable, ReferenceDirection.Outgoing);
            SafeUnresolvedRelations(revisionsTable, ReferenceDirection.Incoming);
            // Recomputes the reference and related-item counts for every revision of the category,
            // not only for the imported ones.
            UpdateReferenceCount();
        }

        /// <summary>
        /// Each merge resolves one external id column against one import table and writes the
        /// matched internal id together with the category of the table it came from. Later merges
        /// overwrite earlier ones, so an id found in both the Document and the ObjectTag tables
        /// ends up as ObjectTag. An item match also overwrites the category that a revision match
        /// set. Rows with no match keep NULL ids and categories.
        /// </summary>
        protected void SetInternalIds()
        {
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, "ImportDocumentRevision")
            {
                On = "target.SrcRevisionExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET SrcRevisionId=source.ID,SrcCategory='Document'"
            });
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, "ImportObjectTagRevision")
            {
                On = "target.SrcRevisionExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET SrcRevisionId=source.ID,SrcCategory='ObjectTag'"
            });
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, "ImportDocumentRevision")
            {
                On = "target.DstRevisionExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET DstRevisionId=source.ID,DstCategory='Document'"
            });
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, "ImportObjectTagRevision")
            {
                On = "target.DstRevisionExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET DstRevisionId=source.ID,DstCategory='ObjectTag'"
            });
            
            // Item ids are resolved from the item-level GlobalIDs in SrcExternalId and
            // DstExternalId. The existence check in the delete steps compares against these ids.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, "ImportDocument")
            {
                On = "target.SrcExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET SrcItemId=source.ID,SrcCategory='Document'"
            });
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, "ImportObjectTag")
            {
                On = "target.SrcExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET SrcItemId=source.ID,SrcCategory='ObjectTag'"
            });
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, "ImportDocument")
            {
                On = "target.DstExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET DstItemId=source.ID,DstCategory='Document'"
            });
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, "ImportObjectTag")
            {
                On = "target.DstExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET DstItemId=source.ID,DstCategory='ObjectTag'"
            });
            // Maps the reference type name to its id for this category. An unknown name leaves
            // TypeId NULL, which excludes the row from CreateReferences and later becomes -1.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, $"{Category}ReferenceType")
            {
                On = "target.TypeName = source.Name",
                WhenMatched = "UPDATE SET TypeId = source.ID"
            });
        }

        /// <summary>
        /// Finds stored references that touch the imported revisions but are no longer supported by
        /// the import, deletes them from {Category}Reference, and then removes every temporary row
        /// this method added.
        /// </summary>
        protected void DeletedOsoleteReferences(RevisionTable revisionsTable)
        {
            // Uploaded and resolved rows arrive with NULL flags, and NULL <> 1 is not true in SQL.
            // Without this reset, the IsExisting <> 1 test in existQuery would never see the
            // imported rows.
            Execute($"UPDATE {TempTableName} SET IsExisting=0,IsObsolete=0");

            // Copies the stored references in which one end is an imported revision into the temp
            // table, marked IsExisting=1. The other end's item id comes through a LEFT JOIN and is
            // NULL when that revision row is missing.
            Action<ReferenceDirection> buildTempTable = direction =>
            {
                string itemColumnName = "SrcItemID";
                string revisionColumnName = ReferenceColumns.SourceId;
                string otherItemColumnName = "TargetItemID";
                string otherRevisionColumnName = ReferenceColumns.TargetId;

                // With Outgoing, the join uses the reference's TargetID, so the imported
                // revision's item fills TargetItemID. Otherwise it uses SourceID and fills
                // SrcItemID.
                if (direction == ReferenceDirection.Outgoing)
                {
                    itemColumnName = "TargetItemID";
                    revisionColumnName = ReferenceColumns.TargetId;
                    otherItemColumnName = "SrcItemID";
                    otherRevisionColumnName = ReferenceColumns.SourceId;
                }

                // The On clause matches any row that is already present, whether imported or added
                // by the first call. A stored reference that exactly equals an imported one is
                // therefore not added, and the second direction does not duplicate references
                // whose two ends were both imported.
                Execute(new BCMergeCommandBuilder(Dao, TempTableName)
                {
                    Source =
                    "SELECT " +
                    $" T.ItemID AS {itemColumnName}," +
                    $" O.{Category}ID AS {otherItemColumnName}," +
                    " R.SourceID SrcRevID, R.TargetID DstRevID, R.ReferenceTypeID AS ReferenceTypeId, R.Name AS Name" +
                    $" FROM {Category}Reference R " +
                    $" INNER JOIN {revisionsTable.TempTableName} T ON T.RevisionID=R." + revisionColumnName +
                    $" LEFT OUTER JOIN {Category}Revision O ON O.ID=R.{otherRevisionColumnName}",

                    On =
                    " target.SrcRevisionId=source.SrcRevID " +
                    " AND target.DstRevisionId=source.DstRevID " +
                    $" AND '{Category}' = target.{ColumnName.SrcCategory} " +
                    $" AND '{Category}' = target.{ColumnName.DstCategory} " +
                    " AND target.TypeId=source.ReferenceTypeId " +
                    " AND target.ReferenceName=source.Name ",

                    WhenNotMatched =
                    "INSERT ( SrcItemId,DstItemId, SrcRevisionId,DstRevisionId, SrcCategory,DstCategory, TypeId,ReferenceName, IsExisting,IsObsolete) VALUES ( source.SrcItemID,source.TargetItemID, source.SrcRevID,source.DstRevID," +
                    $" '{Category}','{Category}'," +
                    " source.ReferenceTypeId,source.Name,1,0)"
                });
            };
            // Both calls are needed so that references pointing into and out of the imported
            // revisions are both considered.
            buildTempTable(ReferenceDirection.Outgoing);
            buildTempTable(ReferenceDirection.Incoming);

            // The rows are buffered into a list, and the per-row update commands run only after
            // the reader has gone through all of them.
            var records = new List<object[]>();
            ExecuteReader($"SELECT  SrcItemId, SrcRevisionId, DstItemId, DstRevisionId, TypeId, ReferenceName FROM {TempTableName}  WHERE IsExisting = 1", read =>
            {
                var values = new object[6];
                read.GetValues(values);

                // A row that lacks an item id, a revision id or a type id cannot be checked. It is
                // skipped with a warning and is therefore never marked obsolete, so the stored
                // reference survives. A NULL ReferenceName is allowed.
                if (values[0] == null || values[0] == DBNull.Value ||
                    values[1] == null || values[1] == DBNull.Value ||
                    values[2] == null || values[2] == DBNull.Value ||
                    values[3] == null || values[3] == DBNull.Value ||
                    values[4] == null || values[4] == DBNull.Value )
                {
                    LogFacade.WriteWarning("NULL value found for reference record");
                    return;
                }

                records.Add(values);
            });

            try
            {
                // A single command is built once and reused for every record, with only the
                // parameter values changing. The -1 and empty-string values are placeholders that
                // are replaced before each execution.
                using (var cmd = Dao.CreateCommand(""))
                {
                    var prmSrcItemId = Dao.AddParameter(cmd, "prmSrcItemId", -1);
                    var prmSrcRevisionId = Dao.AddParameter(cmd, "prmSrcRevisionId", -1);
                    var prmDstItemId = Dao.AddParameter(cmd, "prmDstItemId", -1);
                    var prmDstRevisionId = Dao.AddParameter(cmd, "prmDstRevisionId", -1);
                    var prmRefTypeId = Dao.AddParameter(cmd, "prmRefTypeId", -1);
                    var prmReferenceName = Dao.AddParameter(cmd, "prmReferenceName", "");

                    // A stored reference is kept if an imported row has the same type and name,
                    // and either starts at the same source revision and points at any revision of
                    // the same target item, or points at the same target revision from any
                    // revision of the same source item. For example, stored 10→21 and imported
                    // 10→22 are both kept when revisions 21 and 22 belong to item 7.
                    string existQuery =
                        $"SELECT 1 FROM {TempTableName} WHERE " +
                        " IsExisting <> 1 " +
                        $" AND {ColumnName.SrcCategory} = '{Category}'" +
                        $" AND {ColumnName.DstCategory} = '{Category}'" +
                        $" AND TypeId = {prmRefTypeId.ParameterName} " +
                        $" AND (ReferenceName = {prmReferenceName.ParameterName} OR (ReferenceName IS NULL AND {prmReferenceName.ParameterName} IS NULL)) " +
                        $" AND ( (SrcRevisionId={prmSrcRevisionId.ParameterName} AND DstItemId={prmDstItemId.ParameterName})" +
                        $" OR (DstRevisionId={prmDstRevisionId.ParameterName} AND SrcItemId={prmSrcItemId.ParameterName}))";

                    // When no imported row supports the stored reference, every stored copy with
                    // the same revisions, type and name is flagged IsObsolete=1. NULL names count
                    // as equal here.
                    string updateQuery =
                        $" UPDATE {TempTableName} SET IsObsolete=1 WHERE IsExisting=1" +
                        $" AND " +
                        $" SrcRevisionId={prmSrcRevisionId.ParameterName} AND" +
                        $"   DstRevisionId={prmDstRevisionId.ParameterName} AND" +
                        $" " +
                        $"  {ColumnName.SrcCategory}='{Category}' AND " +
                        $"  {ColumnName.DstCategory}='{Category}' AND " +
                        $" " +
                        $"  TypeId={prmRefTypeId.ParameterName} AND" +
                        $"   (ReferenceName={prmReferenceName.ParameterName} OR (ReferenceName IS NULL AND {prmReferenceName.ParameterName} IS NULL)) ";

                    // This command text runs once per record. Each run decides and applies the
                    // obsolete flag for that one stored reference.
                    cmd.CommandText = UpdateNotIfExists(existQuery, updateQuery);

                    records.ForEach(values =>
                    {
                        prmSrcItemId.Value = Convert.ToInt32(values[0]);
                        prmSrcRevisionId.Value = Convert.ToInt32(values[1]);
                        prmDstItemId.Value = Convert.ToInt32(values[2]);
                        prmDstRevisionId.Value = Convert.ToInt32(values[3]);
                        prmRefTypeId.Value = Convert.ToInt32(values[4]);
                        // DBNull is passed on unchanged so that the IS NULL branches in both
                        // queries handle references without a name.
                        prmReferenceName.Value = values[5] == DBNull.Value ? (object)DBNull.Value : values[5]?.ToString();

                        try
                        {
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            LogFacade.WriteError(ex.Message);
                            throw;
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex.Message);
                throw;
            }

            // Deletes every {Category}Reference row that matches a temp row flagged obsolete on
            // revisions, type and name, with NULL names treated as equal. DeleteTableAlias names
            // the row being deleted.
            var builder = new BCDeleteWhereExistsCommandBuilder(Dao, $"{Category}Reference");
            builder.WhereExistsQuery =
                $"SELECT * FROM {TempTableName} T WHERE " +
                $" T.IsObsolete=1 " +
                $" AND T.SrcRevisionId={builder.DeleteTableAlias}.{ReferenceColumns.SourceId} " +
                $" AND T.DstRevisionId={builder.DeleteTableAlias}.{ReferenceColumns.TargetId} " +
                $" AND '{Category}' = T.{ColumnName.SrcCategory} " +
                $" AND '{Category}' = T.{ColumnName.DstCategory} " +
                $" AND T.TypeId={builder.DeleteTableAlias}.{ReferenceColumns.ReferenceTypeId} " +
                $" AND (T.ReferenceName={builder.DeleteTableAlias}.{ReferenceColumns.Name} OR (T.ReferenceName IS NULL AND {builder.DeleteTableAlias}.{ReferenceColumns.Name} IS NULL)) ";
            Execute(builder);
            // Removes the stored copies, both obsolete and kept, so that CreateReferences and the
            // steps after it see only imported and resolved rows.
            Execute($"DELETE FROM {TempTableName} WHERE IsObsolete=1 OR IsExisting=1");
        }

        /// <summary>
        /// Applies the same keep-or-delete reconciliation as DeletedOsoleteReferences to
        /// DocumentObjectTagRelation, for relations that have one end among the imported revisions
        /// of this category.
        /// </summary>
        protected void DeletedOsoleteRelations(RevisionTable revisionsTable)
        {
            Execute($"UPDATE {TempTableName} SET IsExisting=0,IsObsolete=0");


            // The relation table has one column per category. These choices pick the column that
            // joins to the imported revisions and the column on the opposite side, and they alias
            // the item ids as document or tag.
            var otherCategory = Category == BusinessObjectCategory.Document
                ? BusinessObjectCategory.ObjectTag
                : BusinessObjectCategory.Document;

            string revisionColumnName = Category == BusinessObjectCategory.Document
                ? TagDocColumns.DocumentRevisionId
                : TagDocColumns.ObjectTagRevisionId;

            string otherRevisionColumnName = Category == BusinessObjectCategory.Document
                ? TagDocColumns.ObjectTagRevisionId
                : TagDocColumns.DocumentRevisionId;

            string itemColumnName = Category == BusinessObjectCategory.Document
                ? "DocItemID"
                : "TagItemID";

            string otherItemColumnName = Category == BusinessObjectCategory.Document
                ? "TagItemID"
                : "DocItemID";

            // The source always returns DocRevID and TagRevID, and the insert always stores the
            // row as Document→ObjectTag. The On clause accepts an imported row in either
            // orientation as already present.
            var mergeStoredRelations = new BCMergeCommandBuilder(Dao, TempTableName)
            {
                Source =
                    "SELECT " +
                    $" T.ItemID AS {itemColumnName}," +
                    $" O.{otherCategory}ID AS {otherItemColumnName}," +
                    " DocumentRevisionID AS DocRevID, ObjectTagRevisionID AS TagRevID" +
                    $" FROM DocumentObjectTagRelation R " +
                    $"  INNER JOIN {revisionsTable.TempTableName} T ON T.RevisionID=R.{revisionColumnName}" +
                    $" LEFT OUTER JOIN {otherCategory}Revision O ON O.ID=R.{otherRevisionColumnName}",

                On =
                    "(" +
                    "  target.SrcRevisionId=source.DocRevID AND target.SrcCategory='Document' " +
                    " AND target.DstRevisionId=source.TagRevID AND target.DstCategory='ObjectTag'" +
                    ") OR" +
                    "(" +
                    "  target.SrcRevisionId=source.TagRevID AND target.SrcCategory='ObjectTag' " +
                    " AND target.DstRevisionId=source.DocRevID AND target.DstCategory='Document'" +
                    ")",

                WhenNotMatched =
                    "INSERT (" +
                    " SrcItemId,DstItemId, SrcRevisionId,DstRevisionId, SrcCategory,DstCategory, IsExisting,IsObsolete" +
                    ") VALUES (" +
                    " source.DocItemID,source.TagItemID, source.DocRevID,source.TagRevID," +
                    " 'Document','ObjectTag', 1,0" +
                    ")"
            };

            Execute(mergeStoredRelations);


            var records = new List<object[]>();
            ExecuteReader($"SELECT  SrcItemId, SrcRevisionId, DstItemId, DstRevisionId FROM {TempTableName}  WHERE IsExisting = 1", read =>
            {
                var values = new object[4]; read.GetValues(values);

                if (values[0] == null || values[0] == DBNull.Value ||
                    values[1] == null || values[1] == DBNull.Value ||
                    values[2] == null || values[2] == DBNull.Value ||
                    values[3] == null || values[3] == DBNull.Value)
                {
                    LogFacade.WriteWarning("NULL value found for relation record");
                    return;
                }

                records.Add(values);
            });

            // Same per-record pattern as for references. One command is reused, and values[0..3]
            // are the document item, document revision, tag item and tag revision, because every
            // stored row was inserted as Document→ObjectTag.
            using (var cmd = Dao.CreateCommand(""))
            {
                var prmDocItemId = Dao.AddParameter(cmd, "prmDocItemId", -1);
                var prmDocRevisionId = Dao.AddParameter(cmd, "prmDocRevisionId", -1);
                var prmTagItemId = Dao.AddParameter(cmd, "prmTagItemId", -1);
                var prmTagRevisionId = Dao.AddParameter(cmd, "prmTagRevisionId", -1);

                // A stored relation is kept if an imported row, in either orientation, links the
                // same document revision to any revision of the same tag item, or the same tag
                // revision to any revision of the same document item.
                string existQuery = $"SELECT 1 FROM {TempTableName} " +
                    $"WHERE  " +
                    $" IsExisting <> 1" +
                    $" AND ( " +
                    $" ( SrcCategory = 'Document' AND DstCategory = 'ObjectTag' AND (" +
                    $"  (SrcRevisionId={prmDocRevisionId.ParameterName} AND DstItemId={prmTagItemId.ParameterName}) " +
                    $"  OR " +
                    $"  (DstRevisionId={prmTagRevisionId.ParameterName} AND SrcItemId={prmDocItemId.ParameterName})" +
                    $" )) OR (" +
                    $" ( SrcCategory = 'ObjectTag' AND DstCategory = 'Document' AND (" +
                    $"  (SrcRevisionId={prmTagRevisionId.ParameterName} AND DstItemId={prmDocItemId.ParameterName}) " +
                    $"  OR " +
                    $"  (DstRevisionId={prmDocRevisionId.ParameterName} AND SrcItemId={prmTagItemId.ParameterName})" +
                    $" ))))";

                // The merge in mergeStoredRelations always inserts database relations as Document to
                // ObjectTag, so this update matches only that orientation.
                string updateQuery = $" UPDATE {TempTableName} SET IsObsolete=1 WHERE IsExisting=1" +
                    $" AND " +
                    $"SrcRevisionId={prmDocRevisionId.ParameterName} AND" +
                    $"   DstRevisionId={prmTagRevisionId.ParameterName} AND" +
                    $" " +
                    $"  SrcCategory='Document' AND " +
                    $"  DstCategory='ObjectTag' ";

                cmd.CommandText = UpdateNotIfExists(existQuery, updateQuery);

                records.ForEach(values =>
                {
                    prmDocItemId.Value = Convert.ToInt32(values[0]);
                    prmDocRevisionId.Value = Convert.ToInt32(values[1]);
                    prmTagItemId.Value = Convert.ToInt32(values[2]);
                    prmTagRevisionId.Value = Convert.ToInt32(values[3]);

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        LogFacade.WriteError(ex.Message);
                        throw;
                    }
                });
            }

            // Deletes the DocumentObjectTagRelation rows whose revision pair is flagged obsolete.
            // The temp rows are then cleared, just as for references.
            var builder = new BCDeleteWhereExistsCommandBuilder(Dao, "DocumentObjectTagRelation");
            builder.WhereExistsQuery =
                $"SELECT * FROM {TempTableName} T WHERE " +
                $" T.IsObsolete=1 " +
                $" AND T.SrcRevisionId={builder.DeleteTableAlias}.{TagDocColumns.DocumentRevisionId} " +
                $" AND T.DstRevisionId={builder.DeleteTableAlias}.{TagDocColumns.ObjectTagRevisionId} " +
                $" AND 'Document' = T.SrcCategory " +
                $" AND 'ObjectTag' = T.DstCategory ";

            Execute(builder);
            Execute($"DELETE FROM {TempTableName} WHERE IsObsolete=1 OR IsExisting=1");
        }

        /// <summary>
        /// Inserts into {Category}Reference each imported row whose ends are both of this category
        /// and whose revisions and type are resolved. Rows that match an existing reference on
        /// revisions, type and name are left untouched, since there is no WhenMatched clause.
        /// </summary>
        protected void CreateReferences()
        {
            Execute(new BCMergeCommandBuilder(Dao, $"{Category}Reference", TempTableName)
            {
                On =
                $" target.SourceID = source.SrcRevisionId" +
                " AND target.TargetID = source.DstRevisionId" +
                " AND target.ReferenceTypeID = source.TypeId" +
                " AND target.Name = source.ReferenceName ",

                WhenNotMatchedCondition =
                $" source.{ColumnName.SrcCategory} = '{Category}' AND" +
                $" source.{ColumnName.DstCategory} = '{Category}' AND" +
                $" source.SrcRevisionId IS NOT NULL AND" +
                $" source.DstRevisionId IS NOT NULL AND" +
                $" source.TypeId IS NOT NULL",

                WhenNotMatched =
                $"INSERT ( "+ 
                $" {ReferenceColumns.SourceId} ,"+
                $" {ReferenceColumns.TargetId} ,"+
                $" {ReferenceColumns.ReferenceTypeId} ,"+
                $" {ReferenceColumns.Name}"+
                ") VALUES ( " +
                " source.SrcRevisionId, source.DstRevisionId, source.TypeId, source.ReferenceName)"
            });
        }

        /// <summary>
        /// Two merges cover the two orientations of a cross-category row. The GROUP BY collapses
        /// rows that differ only in type or name, so a single revision pair yields one source row
        /// and one relation.
        /// </summary>
        protected void CreateRelations(RevisionTable revisionsTable)
        {
            // Document→ObjectTag rows map directly. Source revision 9 and destination revision 5
            // give DocumentRevisionID=9 and ObjectTagRevisionID=5.
            Execute(new BCMergeCommandBuilder(Dao, "DocumentObjectTagRelation", null)
            {
                Source =
                "SELECT SrcRevisionId,DstRevisionId,SrcCategory,DstCategory " +
                $" FROM {TempTableName} " +
                " GROUP BY SrcRevisionId,DstRevisionId,SrcCategory,DstCategory ",

                On =
                  $" target.{TagDocColumns.DocumentRevisionId} = source.SrcRevisionId " +
                  $" AND target.{TagDocColumns.ObjectTagRevisionId} = source.DstRevisionId ",

                WhenNotMatchedCondition =
                $" source.SrcCategory = 'Document' AND" +
                $" source.DstCategory = 'ObjectTag' AND" +
                $" source.SrcRevisionId IS NOT NULL AND" +
                $" source.DstRevisionId IS NOT NULL",

                WhenNotMatched =
                  "INSERT ( " +
                  $" {TagDocColumns.DocumentRevisionId}, "+
                  $" {TagDocColumns.ObjectTagRevisionId}" +
                  ") VALUES ( " +
                  "source.SrcRevisionId, source.DstRevisionId)"
            });

            // ObjectTag→Document rows are swapped. Source revision 5 and destination revision 9
            // also give DocumentRevisionID=9 and ObjectTagRevisionID=5, and the On clause checks
            // the same swapped pair.
            Execute(new BCMergeCommandBuilder(Dao, "DocumentObjectTagRelation", null)
            {
                Source =
                "SELECT SrcRevisionId,DstRevisionId,SrcCategory,DstCategory " +
                $" FROM {TempTableName} " +
                " GROUP BY SrcRevisionId,DstRevisionId,SrcCategory,DstCategory ",

                On =
                  $" target.{TagDocColumns.DocumentRevisionId} = source.DstRevisionId " +
                  $" AND target.{TagDocColumns.ObjectTagRevisionId} = source.SrcRevisionId ",

                WhenNotMatchedCondition =
                $" source.SrcCategory = 'ObjectTag' AND" +
                $" source.DstCategory = 'Document' AND" +
                $" source.DstRevisionId IS NOT NULL AND" +
                $" source.SrcRevisionId IS NOT NULL",

                WhenNotMatched =
                  "INSERT ( " +
                  $" {TagDocColumns.DocumentRevisionId}, " +
                  $" {TagDocColumns.ObjectTagRevisionId}" +
                  ") VALUES ( " +
                  "source.DstRevisionId, source.SrcRevisionId)"
            });
        }
        
        /// <summary>
        /// Counts distinct items, not revisions. If revision 10 references revisions 21 and 22 of
        /// item 7 and revision 30 of item 8, its outgoing count is 2. The LEFT JOINs give 0 to
        /// revisions that have no links.
        /// </summary>
        protected void UpdateReferenceCount()
        {
            var otherCategory = Category == BusinessObjectCategory.Document
                ? BusinessObjectCategory.ObjectTag
                : BusinessObjectCategory.Document;

            // <SOURCE> and <TARGET> are filled in below, so one template serves both the outgoing
            // and the incoming count.
            var countQuery =
                $"SELECT SR.ID AS RevisionID, COUNT(DISTINCT(TR.{Category}ID)) AS ReferenceCount "+
                $" FROM {Category}Revision SR"+
                $" LEFT OUTER JOIN {Category}Reference REF ON REF.<SOURCE>ID = SR.ID"+
                $" LEFT OUTER JOIN {Category}Revision TR ON TR.ID = REF.<TARGET>ID"+
                " GROUP BY SR.ID";

            // Outgoing: groups by the reference's SourceID and counts the items behind TargetID.
            Execute(new BCMergeCommandBuilder(Dao, $"{Category}Revision", null)
            {
                Source = countQuery.Replace("<SOURCE>", "Source").Replace("<TARGET>", "Target"),
                On = "source.RevisionID = target.ID",
                WhenMatched = "UPDATE SET OutgoingReferenceCount=source.ReferenceCount",
            });

            // Incoming: the same count with the roles swapped, grouping by TargetID.
            Execute(new BCMergeCommandBuilder(Dao, $"{Category}Revision", null)
            {
                Source = countQuery.Replace("<SOURCE>", "Target").Replace("<TARGET>", "Source"),
                On = "source.RevisionID = target.ID",
                WhenMatched = "UPDATE SET IncomingReferenceCount=source.ReferenceCount",
            });

            // Counts the distinct items of the other category that are linked to each revision
            // through DocumentObjectTagRelation.
            Execute(new BCMergeCommandBuilder(Dao, $"{Category}Revision", null)
            {
                Source = 
                    $"SELECT SR.ID AS RevisionID, COUNT(DISTINCT(TR.{otherCategory}ID)) AS ReferenceCount "+
                    $" FROM {Category}Revision SR"+
                    $" LEFT OUTER JOIN DocumentObjectTagRelation REF ON REF.{Category}RevisionID = SR.ID"+
                    $" LEFT OUTER JOIN {otherCategory}Revision TR ON TR.ID = REF.{otherCategory}RevisionID"+
                    " GROUP BY SR.ID",

                On = "source.RevisionID = target.ID",
                WhenMatched = "UPDATE SET RelatedItemCount=source.ReferenceCount",
            });
        }

        /// <summary>
        /// Parks in ReferenceExt every link whose far end is still unresolved, after first clearing
        /// the pending entries that the current import has now satisfied.
        /// </summary>
        private void SafeUnresolvedRelations(RevisionTable revisionTable, ReferenceDirection direction)
        {
            // Deletes the entries in both categories' ReferenceExt tables whose GlobalID names a
            // revision in Import{Category}Revision. Those entries were already turned into temp
            // rows by ResolveReferencesFromImportRelationTable.
            var builder = new BCDeleteWhereExistsCommandBuilder(Dao, $"{Category}ReferenceExt");
            builder.WhereExistsQuery =
                $"SELECT * FROM Import{Category}Revision IMP WHERE " +
                " IMP." + ReferenceExtColumns.GlobalId + "=" + builder.DeleteTableAlias + "." + ReferenceExtColumns.GlobalId + " ";

            Execute(builder);

            var otherCategory = Category == BusinessObjectCategory.Document
                ? BusinessObjectCategory.ObjectTag
                : BusinessObjectCategory.Document;

            var otherBuilder = new BCDeleteWhereExistsCommandBuilder(Dao, $"{otherCategory}ReferenceExt");
            otherBuilder.WhereExistsQuery =
                $"SELECT * FROM Import{Category}Revision IMP WHERE " +
                " IMP." + ReferenceExtColumns.GlobalId + "=" + otherBuilder.DeleteTableAlias + "." + ReferenceExtColumns.GlobalId + " ";

            Execute(otherBuilder);

            // NULL never equals NULL in the merge On clause below, so unknown types are stored as
            // -1. This keeps a repeated import from inserting the same pending entry again.
            // CreateReferences has already run, so -1 never reaches {Category}Reference.
            Execute($"UPDATE {TempTableName} SET {ColumnName.RefTypeId}=-1 WHERE " +
                    $" {ColumnName.RefTypeId} IS NULL");

            // Both directions are written, one for rows missing their source revision and one for
            // rows missing their destination revision.
            MergeToReferenceExt(ReferenceDirection.Outgoing);
            MergeToReferenceExt(ReferenceDirection.Incoming);
        }

        /// <summary>
        /// Picks temp rows where one revision id is resolved, the other end's revision id is NULL,
        /// and its external revision id is known. Each such row becomes a ReferenceExt entry keyed
        /// by the resolved revision, the unresolved GlobalID, the direction, the type and the name.
        /// </summary>
        private void MergeToReferenceExt(ReferenceDirection direction)
        {
            // Incoming keeps the resolved source revision and parks the destination's external id.
            // Outgoing keeps the resolved destination and parks the source's external id.
            string revisionIdColumn = direction == ReferenceDirection.Incoming ? ColumnName.SrcRevisionId : ColumnName.DstRevisionId;
            string relatedRevisionIdColumn = direction == ReferenceDirection.Incoming ? ColumnName.DstRevisionId : ColumnName.SrcRevisionId;
            string relatedExternalIdColumn = direction == ReferenceDirection.Incoming ? ColumnName.DstRevisionExternalId : ColumnName.SrcRevisionExternalId;

            // The third argument is null because Source supplies a query instead of a table.
            // Matching entries are left as they are, so existing pending entries are not
            // duplicated.
            var builder = new BCMergeCommandBuilder(Dao, $"{Category}ReferenceExt", null)
            {
                Source =
                $"SELECT " +
                $"  {revisionIdColumn} AS RevisionId, " +
                $"  {relatedExternalIdColumn} AS RelatedExternalId, " +
                $"  TypeId AS RefTypeId, " +
                $"  ReferenceName AS ReferenceName" +
                $" FROM {TempTableName} "+
                $" WHERE " +
                $"  {revisionIdColumn} IS NOT NULL " +
                $" AND  {relatedExternalIdColumn} IS NOT NULL " +
                $" AND  {relatedRevisionIdColumn} IS NULL",

                On =
                " target.RevisionID = source.RevisionId " +
                " AND " +
                "  target.GlobalID = source.RelatedExternalId " +
                " AND " +
                $" target.{ReferenceExtColumns.Direction} = {(int) direction} AND" +
                " target.ReferenceTypeID = source.RefTypeId " +
                " AND " +
                "  target.Name = source.ReferenceName " +
                "",

                WhenNotMatched =
                "INSERT (" +
                $" {ReferenceExtColumns.RevisionId}," +
                $" {ReferenceExtColumns.GlobalId}," +
                $" {ReferenceExtColumns.Direction}," +
                $" {ReferenceExtColumns.ReferenceTypeId}," +
                $" {ReferenceExtColumns.Name}" +
                ") VALUES (" +
                $" source.RevisionId, source.RelatedExternalId," +
                $" {(int) direction}," +
                $" source.RefTypeId, source.ReferenceName)"
            };

            Execute(builder);
        }

        /// <summary>
        /// Turns pending ReferenceExt entries into temp rows, then copies revision ids from
        /// Import{Category}Revision onto rows that carry external ids. These last merges do not
        /// change SrcCategory or DstCategory.
        /// </summary>
        private void ResolveReferencesAndRelationsFromImportRelationTable(RevisionTable revisionsTable)
        {
            // Entries with both direction values are read, matching the two directions in which
            // MergeToReferenceExt writes them.
            ResolveReferencesFromImportRelationTable(revisionsTable, ReferenceDirection.Outgoing);
            ResolveReferencesFromImportRelationTable(revisionsTable, ReferenceDirection.Incoming);

            // Rows added from ReferenceExt have no external ids, so these merges update only the
            // uploaded rows.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, $"Import{Category}Revision")
            {
                On =
                "target.SrcRevisionExternalId = source.GlobalID",
                WhenMatched =
                "UPDATE SET " +
                " SrcRevisionId=source.ID"
            });

            Execute(new BCMergeCommandBuilder(Dao, TempTableName,  $"Import{Category}Revision")
            {
                On =
                "target.DstRevisionExternalId = source.GlobalID",
                WhenMatched =
                "UPDATE SET " +
                " DstRevisionId=source.ID"
            });
        }

        /// <summary>
        /// An entry is resolved when its GlobalID matches an ExternalRevisionID in the revisions
        /// temp table. The filter on ExternalRevisionID makes the LEFT JOIN act as an inner join.
        /// The columns are chosen so each end returns to the side it had when MergeToReferenceExt
        /// wrote it: for Outgoing the newly imported revision becomes the source and the stored
        /// revision the destination.
        /// </summary>
        private void ResolveReferencesFromImportRelationTable(RevisionTable revisionsTable, ReferenceDirection direction)
        {
            string srcRevisionColumn1 = direction == ReferenceDirection.Outgoing ? ColumnName.SrcRevisionId : ColumnName.DstRevisionId;
            string dstRevisionColumn1 = direction == ReferenceDirection.Outgoing ? ColumnName.DstRevisionId : ColumnName.SrcRevisionId;

            // Same-category entries keep their type and name. They have no item ids, no external
            // ids and NULL flags, which the reset in the delete steps accounts for.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName)
            {
                Source =
                "SELECT " +
                "  IR.RevisionID AS RelatedRevisionID, " +
                "  REV.RevisionID AS RevisionID, " +
                "  IR.ReferenceTypeID AS RefTypeID, " +
                "  IR.Name AS ReferenceName" +
                $" FROM {Category}ReferenceExt IR " +
                "  LEFT OUTER JOIN " + revisionsTable.TempTableName + 
                " REV ON " +
                "   REV.ExternalRevisionID = IR.GlobalID" +
                 $" WHERE IR.{ReferenceExtColumns.Direction}={(int)direction} " +
                "  AND REV.ExternalRevisionID IS NOT NULL",

                On =
                " target." + srcRevisionColumn1 + " = source.RevisionID" +
                " AND target." + dstRevisionColumn1 + " = source.RelatedRevisionID" +
                " AND target.TypeId = source.RefTypeID" +
                " AND target.ReferenceName = source.ReferenceName ",

                WhenNotMatchedCondition =
                " source.RevisionID IS NOT NULL",

                WhenNotMatched =
                "INSERT ( " + srcRevisionColumn1 + ", " + dstRevisionColumn1 + ", SrcCategory,DstCategory, TypeId, ReferenceName) VALUES ( source.RevisionID, source.RelatedRevisionID," +
                $" '{Category}','{Category}'," +
                $" source.RefTypeID, source.ReferenceName)"
            });

            // Entries from the other category's ReferenceExt become cross-category rows. This
            // category goes on the newly imported side and the other category on the stored side,
            // and these rows are later used only by CreateRelations.
            var otherCategory = Category == BusinessObjectCategory.Document
                ? BusinessObjectCategory.ObjectTag
                : BusinessObjectCategory.Document;

            string srcRevisionColumn = direction == ReferenceDirection.Outgoing ? ColumnName.SrcRevisionId : ColumnName.DstRevisionId;
            string dstRevisionColumn = direction == ReferenceDirection.Outgoing ? ColumnName.DstRevisionId : ColumnName.SrcRevisionId;

            string srcCategoryColumn = direction == ReferenceDirection.Outgoing ? ColumnName.SrcCategory : ColumnName.DstCategory;
            string dstCategoryColumn = direction == ReferenceDirection.Outgoing ? ColumnName.DstCategory : ColumnName.SrcCategory;

            // Matches on the revision pair alone and inserts no type or name. An existing temp row
            // for the same pair therefore blocks the insert regardless of its type.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName)
            {
                Source =
                "SELECT " +
                "  IR.RevisionID AS RelatedRevisionID, " +
                "  REV.RevisionID AS RevisionID" +
                $" FROM {otherCategory}ReferenceExt IR " +
                "  LEFT OUTER JOIN " + revisionsTable.TempTableName + " REV ON " +
                "   REV.ExternalRevisionID = IR.GlobalID" +
                $" WHERE IR.{ReferenceExtColumns.Direction}={(int)direction} " +
                "  AND REV.ExternalRevisionID IS NOT NULL",

                On =
                " target." + srcRevisionColumn + " = source.RevisionID" +
                " AND target." + dstRevisionColumn + " = source.RelatedRevisionID",

                WhenNotMatchedCondition =
                " source.RevisionID IS NOT NULL",

                WhenNotMatched =
                "INSERT ( " + srcRevisionColumn + "," + srcCategoryColumn + ", " + dstRevisionColumn + "," + dstCategoryColumn + ") VALUES (" +
                $" source.RevisionID,'{Category}'," +
                $" source.RelatedRevisionID,'{otherCategory}'" +
                $")"
            });
        }
    }
}
