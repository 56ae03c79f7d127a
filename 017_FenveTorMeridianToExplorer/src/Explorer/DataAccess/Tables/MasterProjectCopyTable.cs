/*
 * Imports master and project-copy relations for the category, identified by external IDs, into
 * AreaDocumentRelation or AreaObjectTagRelation, and keeps counters and states on the category's
 * object table in step. CreateTempTables must run first to create the relation temp table that
 * every later step reads and writes. Import uploads the relation rows, resolves internal item and
 * revision IDs through the Import{Category} mapping tables and creates records for project copies
 * or masters still unknown. It then removes stored relations no longer present for changed items
 * and merges in new relations and release states. Finally it recomputes ProjectCopyCount and
 * ProjectCopyState for the affected items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Common;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    public abstract class MasterProjectCopyTable : TableBase
    {
        protected MasterProjectCopyTable(IRepositoryDao dao, BusinessObjectCategory category)
            : base(dao)
        {
            Category = category;
        }

        protected BusinessObjectCategory Category { get; }

        TemporaryTable MainTempTable { get; set; }

        string TempTableName
        {
            get
            {
                return MainTempTable.TableName;
            }
        }

        public void CreateTempTables()
        {
                // The mapped columns hold the external IDs and release flag of the uploaded
                // relation rows, paired with the uploaded table's column names. The internal-ID
                // columns are left for SetIds and EnsureTheProjectCopyAndMasterExist to fill, and
                // the latter acts on rows whose IDs are still NULL.
                MainTempTable = CreateTemporaryTable(String.Format("{0}PcRelations", Category), new[]
                {
                //use external IDs to copy data to temp table
                new MappedDColumn(ColumnName.ProjectCopyExternalId,DataType.STRING,"ProjectCopyID"),
                new MappedDColumn(ColumnName.MasterExternalId,DataType.STRING,"MasterID"),
                new MappedDColumn(ColumnName.MasterOrgRevExternalId,DataType.STRING,"MasterOriginalRevisionID"),
                new MappedDColumn(ColumnName.MasterRelRevExternalId,DataType.STRING,"MasterReleaseRevisionID"),
                new MappedDColumn(ColumnName.IsReleased,DataType.BOOLEAN,"IsPcReleased"),
                new NullDColumn(ColumnName.ProjectCopyId,DataType.INTEGER),
                new NullDColumn(ColumnName.MasterId,DataType.INTEGER),
                new NullDColumn(ColumnName.MasterOrgRevId,DataType.INTEGER),
                new NullDColumn(ColumnName.MasterRelRevId,DataType.INTEGER),
                new NullDColumn(ColumnName.IsDeleted,DataType.BOOLEAN)
            });
        }

        public void Import(DTable projectCopyRelationsPerRevision, RevisionTable revisionTable,ItemTable itemTable)
        {
            UploadDataToTempTable(MainTempTable, projectCopyRelationsPerRevision);
            // Order matters: SetIds resolves IDs already known, EnsureTheProjectCopyAndMasterExist
            // then creates records only for rows still NULL, and the delete and create steps
            // compare and insert by the completed internal IDs.
            SetIds();

            EnsureTheProjectCopyAndMasterExist(); 

            //delete any wrong links
            FindDeletedMasterReferences(revisionTable);

            //create any non-existing links
            CreateMasterReferences(itemTable);
        }

        public void PrepareMasterProjectCopyImport(RevisionTable revisionsTable)
        {
        }

        /// <summary>
        /// Creates one new object record for the category and returns its internal ID; the
        /// parameter holds the ID of an existing {Category}Root row.
        /// </summary>
        protected abstract int CreateNewRecord(BCParameter prmAnyRootId);

        //make sure the project copy and its master exist
        void EnsureTheProjectCopyAndMasterExist()
        {
            //there is some master root id, use it
            string targetTable = TargetTableName(Category);

            // Any existing root row will do. If the root table is empty, a root with an empty
            // number is inserted and read back, so CreateNewRecord receives a root ID.
            object anyMasterRootId = ExecuteScalar(String.Format("SELECT Min(ID) FROM {0}Root",Category));
            if (anyMasterRootId == null || anyMasterRootId == DBNull.Value)
            {
                Execute(String.Format("INSERT INTO {0}Root ({0}Number) VALUES ('')", Category, Category));
                anyMasterRootId = ExecuteScalar(String.Format("SELECT Min(ID) FROM {0}Root", Category));
            }

            BCParameter prmAnyMasterId = BCParameter.Create(Dao, "extId",Convert.ToInt32(anyMasterRootId));

            // The case-insensitive set means an external ID occurring in several rows, or as both
            // project copy and master, produces one record. For example, unresolved rows (PC a,
            // master M1) and (PC A, master a) give two records, for a and M1.
            HashSet<String> externalIdsOfProjectCopiesAndMasters = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            
            Dao.ExecuteReader("SELECT ProjectCopyExternalId FROM " + TempTableName + " WHERE ProjectCopyId IS NULL", (read) =>
              {
                  externalIdsOfProjectCopiesAndMasters.Add(read.GetString(0));
              });

            Dao.ExecuteReader("SELECT MasterExternalId FROM " + TempTableName + " WHERE MasterId IS NULL", (read) =>
            {
                externalIdsOfProjectCopiesAndMasters.Add(read.GetString(0));
            });

            foreach(string extId in externalIdsOfProjectCopiesAndMasters)
            {
                BCParameter prmExternalId = BCParameter.Create(Dao, "extId",extId);
                int newId = CreateNewRecord(prmAnyMasterId);

                // In one batch, records the new ID against the external ID in Import{Category}, so
                // later imports resolve it through SetIds. It also writes the ID into the
                // ProjectCopyId and MasterId columns of temp rows carrying that external ID.
                Execute("BEGIN " +
                    String.Format(" INSERT INTO Import{0} ", Category) +
                    "  (Id, GlobalId, Flag1, Flag2)" + String.Format("  VALUES({0},{1}, 0, 0);", newId, prmExternalId) +
                    "  " +
                    String.Format(" UPDATE {0} SET {1}={2}", TempTableName, ColumnName.ProjectCopyId, newId) +
                    String.Format("  WHERE {0}={1}; ", ColumnName.ProjectCopyExternalId, prmExternalId) +
                    String.Format(" UPDATE {0} SET {1}={2}", TempTableName, ColumnName.MasterId, newId) +
                    String.Format("  WHERE {0}={1}; ", ColumnName.MasterExternalId, prmExternalId) +
                    "END;", prmExternalId
                    ); 
            }

        }

        /// <summary>
        /// Four merges fill the internal-ID columns by matching external IDs against GlobalID.
        /// Project copy and master IDs come from Import{Category}, and original and released master
        /// revision IDs from Import{Category}Revision. Unmatched columns stay NULL.
        /// </summary>
        void SetIds()
        {
            //project copy ids
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = String.Format("Import{0}", Category),
                On = "target.ProjectCopyExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET ProjectCopyId = source.ID",
            });

            //master ids
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = String.Format("Import{0}", Category),
                On = "target.MasterExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET MasterId = source.ID",
            });

            //master original revision ids
            Execute(new BCMergeCommandBuilder(Dao,TempTableName,null)
            {
                Source = String.Format("Import{0}Revision",Category),
                On = "target.MasterOrgRevExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET MasterOrgRevId = source.ID",
            });

            //master released revision ids
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = String.Format("Import{0}Revision", Category),
                On = "target.MasterRelRevExternalId = source.GlobalID",
                WhenMatched = "UPDATE SET MasterRelRevId = source.ID",
            });
        }

        void FindDeletedMasterReferences(RevisionTable revisionsTable)
        {
            string targetTable = TargetTableName(Category);
            //find master -> pc references
            Dictionary<Int32, Int32> existingRelsByPcId = new Dictionary<int, int>();
            // Reads stored relations where either side is an item of the revision temp table with
            // IsLastestRevision=1, so only objects touched by this import are checked. For a
            // project copy with several stored masters, only the first row read is kept.
            Dao.ExecuteReader("SELECT " +
                "  R.MasterID AS MasterID, " +
                "  R.ProjectCopyID AS ProjectCopyID " +
                " FROM " + targetTable + " R" +
               //only for changes
                " INNER JOIN " + revisionsTable.TempTableName + " T " +
                "  ON (T.ItemID=R.MasterID OR T.ItemID=R.ProjectCopyID)"+
                " WHERE T.IsLastestRevision=1 ",
                (readDest) =>
                {

                    Int32 masterId = readDest.GetInt32(0);
                    Int32 projectCopyId = readDest.GetInt32(1);

                    if (!existingRelsByPcId.ContainsKey(projectCopyId))
                    {
                        existingRelsByPcId.Add(projectCopyId, masterId);
                    }
                });

            //compare references with the ones found at root
            foreach (Int32 pcId in existingRelsByPcId.Keys)
            {
                Int32 masterId = existingRelsByPcId[pcId];

                // Example: stored (master 5, copy 9) while the temp table holds only (5, 12) gives
                // a count of 0. Relation (5, 9) is deleted, and master 5's ProjectCopyCount is
                // recounted from its remaining relations without a release revision.
                Int32 found = Convert.ToInt32(Dao.ExecuteScalar("SELECT COUNT(*) FROM " + TempTableName +
                    " WHERE " + String.Format(" {0} = {1}", ColumnName.MasterId, masterId) +
                    String.Format(" AND {0} = {1}", ColumnName.ProjectCopyId, pcId)));
                if (found == 0)
                {
                    //master reference (relation) is missing, we have to delete it from the database

                    //1. Delete relation record
                    Execute("DELETE FROM " + targetTable + " "+
                        String.Format(" WHERE MasterID={0} AND ProjectCopyID={1}", masterId, pcId));

                    //2. Update master reference count on both the project reference (master) and original document
                    Execute(String.Format("UPDATE {0} SET ProjectCopyCount=(", Category) +
                        "SELECT COUNT(*) FROM " + targetTable +
                        " WHERE "+String.Format(" MasterID={0} AND MasterReleaseRevisionID IS NULL", masterId)+
                        String.Format(") WHERE ID={0}", masterId));
                }
            }
        }

        void CreateMasterReferences(ItemTable itemTable)
        {
            // The first merge fills an existing master/copy pair's original revision only while it
            // is still NULL. It inserts a new pair with the original and release revision IDs as
            // resolved in the temp row.
            string targetTable = TargetTableName(Category);
            //update the references in the master original table
            Execute(new BCMergeCommandBuilder(Dao,targetTable,null)
            {
                Source = TempTableName,
                On = "target.MasterID=source.MasterID " + 
                " AND target.ProjectCopyID=source.ProjectCopyID",
                WhenMatchedCondition= "target.MasterOriginalRevisionID IS NULL ",
                WhenMatched = "UPDATE SET MasterOriginalRevisionID = source.MasterOrgRevId",
                WhenNotMatched = "INSERT (MasterID,MasterOriginalRevisionID,MasterReleaseRevisionID,ProjectCopyID) VALUES ( source.MasterId, source.MasterOrgRevId, source.MasterRelRevId, source.ProjectCopyId)",
            });

            //update references released revisions
            Execute(new BCMergeCommandBuilder(Dao, targetTable, null)
            {
                Source = TempTableName,
                On = "target.MasterID=source.MasterID " +
                " AND target.ProjectCopyID=source.ProjectCopyID",
                WhenMatchedCondition = "target.MasterReleaseRevisionID IS NULL "+
                "AND source.IsReleased=1",
                WhenMatched = "UPDATE SET MasterReleaseRevisionID = source.MasterRelRevId",
            });
            // The merge above sets the release revision of a stored pair when it was NULL and the
            // copy is now released. This one clears it when the copy is no longer released, so
            // MasterReleaseRevisionID follows IsReleased.
            Execute(new BCMergeCommandBuilder(Dao, targetTable, null)
            {
                Source = TempTableName,
                On = "target.MasterID=source.MasterID " +
                " AND target.ProjectCopyID=source.ProjectCopyID",
                WhenMatchedCondition = "target.MasterReleaseRevisionID IS NOT NULL "+
                "AND source.IsReleased=0",
                WhenMatched = "UPDATE SET MasterReleaseRevisionID = NULL",
            });

            // IDs to recount are every imported item plus every master in the temp table, so
            // masters outside the item table are counted too.
            string allIds = "(SELECT InternalID AS ID FROM " + itemTable.TempTableName +
                 " UNION SELECT MasterId AS ID FROM " + this.TempTableName + ")";

            // Only relations without a release revision count, and through the LEFT JOIN an ID
            // with none gets 0. For example, master 5 linked to unreleased copy 9 and released
            // copy 12 gets ProjectCopyCount 1.
            string allMasterTableReferences = "(SELECT MasterID, ProjectCopyID FROM " + targetTable
                + " T WHERE T.MasterReleaseRevisionID IS NULL)";

            //update object count
            Execute(new BCMergeCommandBuilder(Dao, String.Format("{0}",Category), null)
            {
                Source = "SELECT I.ID as MasterID, COUNT(DISTINCT(R.ProjectCopyID)) as ProjectCopyCount " +
                    " FROM " + allIds + " I " +
                    " LEFT OUTER JOIN " + allMasterTableReferences + " R ON I.ID = R.MasterID " +
                    " WHERE I.ID IS NOT NULL GROUP BY I.ID",
                WhenMatched = "UPDATE SET ProjectCopyCount = COALESCE(source.ProjectCopyCount, 0)",
                On = "target.ID = source.MasterID"
            });

            // Each imported item that is a project copy in the relation table gets
            // ProjectCopyState ProjectCopy while its relation has no release revision, and Master
            // once it has one.
            int Master = (int)RevisionState.Master;
            int ProjectCopy = (int)RevisionState.ProjectCopy;

            //update object project copy state
            Execute(new BCMergeCommandBuilder(Dao, String.Format("{0}", Category), null)
            {
                Source = "SELECT " +
                    "   I.InternalID AS ID, " +
                    String.Format("  CASE WHEN T.MasterReleaseRevisionID IS NULL THEN {0} ELSE {1} END AS ProjectCopyState", ProjectCopy, Master) +
                    " FROM " + itemTable.TempTableName + " I " +
                    " INNER JOIN " + TargetTableName(Category) + " T " +
                    " ON T.ProjectCopyID = I.InternalID "
                ,
                On = "target.ID = source.ID",
                WhenMatched = "UPDATE SET ProjectCopyState = source.ProjectCopyState"
            });
        }
       

        /// <summary>
        /// Document relations go to AreaDocumentRelation; every other category uses
        /// AreaObjectTagRelation.
        /// </summary>
        static string TargetTableName(BusinessObjectCategory category)
        {
            return (category == BusinessObjectCategory.Document) ? "AreaDocumentRelation" : "AreaObjectTagRelation";
        }

        /// <summary>
        /// Column names of the relation temp table, used both in its definition and in the SQL
        /// text.
        /// </summary>
        public static class ColumnName
        {
            public const string ProjectCopyExternalId = "ProjectCopyExternalId";
            public const string MasterExternalId = "MasterExternalId";
            public const string MasterOrgRevExternalId = "MasterOrgRevExternalId";
            public const string MasterRelRevExternalId = "MasterRelRevExternalId";
            public const string ProjectCopyId = "ProjectCopyId";
            public const string MasterId = "MasterId";
            public const string MasterOrgRevId = "MasterOrgRevId";
            public const string MasterRelRevId = "MasterRelRevId";
            public const string IsReleased = "IsReleased";
            public const string IsDeleted = "IsDeleted";
        }
    }
}
