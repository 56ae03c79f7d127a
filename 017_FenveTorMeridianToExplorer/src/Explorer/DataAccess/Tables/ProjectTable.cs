/*
 * Imports project records from a source data table into the Area table and its related tables,
 * staging the data in temporary tables. CreateTempTables must run first, because every other step
 * reads the temp table properties it sets. ImportProjects uploads the source rows and resolves the
 * IDs it already knows. It then updates existing Area rows and lets the subclass insert new ones.
 * After that it writes mapping, index and custom-table rows and links each new project to a root
 * folder. UpdateProjectHierarchy runs after an import: it resolves parents, recomputes area paths
 * and copies security profiles down the tree level by level.
 */
#pragma warning disable S101
#pragma warning disable SA1600
#pragma warning disable S112
#pragma warning disable 618
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;
using FenveTor.MeridianToExplorer.Common.DataObjects;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Common.DataSource;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Explorer.ErrorReporting;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.EnterpriseService.Contracts.DataContracts.Events;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;


namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    /// <summary>
    /// Database helper class used to import Projects.
    /// </summary>
    public abstract class ProjectTable : TableBase
    {
        #region Tables and Columns
        /// <summary>
        /// Column names of the main temp table; UpdateKnowIdsInTempTable and UpdateProjectHierarchy
        /// build their SQL from these values, so changing one changes those statements.
        /// </summary>
        public static class ColumnName
        {
            public const string ProjectId = "ID";
            public const string ParentAreaId = "ParentAreaID";
            public const string ParentExternalId = "ParentExternalId";
            public const string ProjectNumber = "ProjectNumber";
            public const string ExternalId = "ExternalID";
            public const string Name = "Name";
            public const string AreaTypeId = "AreaTypeID";
            public const string AreaTypeName = "AreaTypeName";
            public const string CreationDate = "CreationDate";
            public const string CreatedByUserId = "CreatedByUserID";
            public const string StateText = "StateText";
            public const string Manager = "Manager";
            public const string ToDoAction = "ToDoAction";
            public const string FtUpdatedTicks = "FtUpdatedTicks";
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The dao passed here is the Dao that every merge builder, parameter and database function
        /// name in this class uses.
        /// </summary>
        protected ProjectTable(IRepositoryDao dao) : base(dao) { }
        #endregion

        #region Properties
        /// <summary>
        /// These temp tables stay null until CreateTempTables runs.
        /// </summary>
        private TemporaryTable NewProjectsTable { get; set; }
        private TemporaryTable NewRootFoldersTable { get; set; }
        private TemporaryTable ProjectHierarchyTable { get; set; }
        protected TemporaryTable MainTempTable { get; set; }
        /// <summary>
        /// MainTempTable is null before CreateTempTables, so reading this property earlier throws a
        /// NullReferenceException.
        /// </summary>
        public string TempTableName => MainTempTable.TableName;
        #endregion

        #region Methods
        public void CreateTempTables()
        {
            // ID, ParentAreaID and AreaTypeID carry no source mapping; the merges in
            // UpdateKnowIdsInTempTable fill them, and their conditions test for NULL. Each mapped
            // column takes its value from the source property named as its third argument.
            MainTempTable = CreateTemporaryTable("ProjectMain",
                new NullDColumn(ColumnName.ProjectId, DataType.Integer),
                new NullDColumn(ColumnName.ParentAreaId, DataType.Integer),
                new NullDColumn(ColumnName.AreaTypeId, DataType.Integer),

                new MappedDColumn(ColumnName.ProjectNumber, DataType.String, "ProjectNumber"),
                new MappedDColumn(ColumnName.ParentExternalId, DataType.String, "*XC4800880716f11d1b47b000000000000%"),
                new MappedDColumn(ColumnName.ExternalId, DataType.String, "AMID"),
                new MappedDColumn(ColumnName.Name, DataType.String, "CommonPropertySet._DISPLAYNAME"), //Display Name
                new MappedDColumn(ColumnName.AreaTypeName, DataType.String, "__WORKFLOW_PROJECT"),
                new MappedDColumn(ColumnName.CreationDate, DataType.DateTime, "AMFSObjectPropertySet._CREATED"), //Created Date
                new MappedDColumn(ColumnName.StateText, DataType.String, "AMProjectWorkFlowPropertySet._STATUSTEXT"),
                new MappedDColumn(ColumnName.Manager, DataType.String, "AMProjectWorkFlowPropertySet._MANAGER"), //Manager
                new MappedDColumn(ColumnName.ToDoAction, DataType.String, "AMProjectWorkFlowPropertySet._TODOACTION"),

                new MappedDColumn(ColumnName.FtUpdatedTicks, DataType.BigInteger, "_FTUPDATED"),

                new DColumn(ColumnName.CreatedByUserId, DataType.Integer)
                );
            // Holds the projects that InsertProjectRecords adds; its ID and ExternalId columns
            // later copy the new IDs back into the main temp table and into ImportArea.
            NewProjectsTable = CreateTemporaryTable("NewProjects",
                new DColumn("ID", DataType.Integer),
                new DColumn("ExternalId", DataType.String),
                new DColumn("Name", DataType.String),
                new DColumn("AreaTypeId", DataType.Integer),
                new DColumn("ParentAreaId", DataType.Integer),
                new DColumn("CreationDate", DataType.DateTime),
                new DColumn("CreatedByUserId", DataType.Integer),
                new DColumn("ProjectNumber", DataType.String),
                new DColumn("StateText", DataType.String),
                new DColumn("Manager", DataType.String),
                new DColumn("ToDoAction", DataType.String)
                );
            // Pairs each new project (AreaId) with its root folder; the last merge in
            // ImportProjectsCore copies FolderId into Area.RootFolderId.
            NewRootFoldersTable = CreateTemporaryTable("NewRootFolders",
                new DColumn("AreaId", DataType.Integer),
                new DColumn("FolderId", DataType.Integer),
                new DColumn("Name", DataType.String),
                new DColumn("CreationDate", DataType.DateTime),
                new DColumn("CreatedByUserId", DataType.Integer));
            // Receives one computed AreaPath per project in UpdateProjectHierarchy before the
            // paths are merged into Area.
            ProjectHierarchyTable = CreateTemporaryTable("ProjectHierarchy",
                new DColumn("ID", DataType.Integer),
                new DColumn("AreaPath", DataType.String));
        }

        /// <summary>
        /// The order matters: the ID lookup must follow the upload, and ImportProjectsCore matches
        /// existing Area rows on ID, so a project whose ID was not resolved is not updated as an
        /// existing row.
        /// </summary>
        public void ImportProjects(DTable sourceData, int importSourceId, List<string> customTableNames, bool autoDelete)
        {
            UploadDataToTempTable(MainTempTable, sourceData);
            UpdateKnowIdsInTempTable();
            ImportProjectsCore(importSourceId, customTableNames, autoDelete);
        }

        /// <summary>
        /// Runs three merges into the main temp table, each matching on one column and filling one
        /// ID column.
        /// </summary>
        public void UpdateKnowIdsInTempTable()
        {
            //Update AreaTypeID from the area type names
            BCMergeCommandBuilder cmd = new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = "SELECT ID AS AreaTypeID, Name AS AreaTypeName FROM AreaType",
                OnColumns = new string[] { ColumnName.AreaTypeName },
                WhenMatchedUpdateColumns = new string[] { ColumnName.AreaTypeId }
            };
            // A row whose AreaTypeName equals an AreaType.Name gets that ID; a row with no
            // matching name keeps its AreaTypeID.
            Execute(cmd);

            // Fills ID from ImportArea where ExternalID equals its GlobalID, but only where ID is
            // still NULL, so an ID already present is not overwritten.
            cmd = new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = "SELECT  ID AS ID,  GlobalID AS ExternalID  FROM ImportArea WHERE GlobalID IS NOT NULL",
                OnColumns = new string[] { ColumnName.ExternalId },
                WhenMatchedCondition = "target.ID IS NULL",
                WhenMatchedUpdateColumns = new string[] { ColumnName.ProjectId }
            };
            Execute(cmd);

            // A ParentExternalId that equals an ImportFolder GlobalID gets the AreaID of the
            // matching Folder, again only where ParentAreaID is still NULL.
            cmd = new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = "SELECT  I.GlobalID AS ParentExternalId,  F.AreaID AS ParentAreaID "
                       + "FROM Folder F JOIN ImportFolder I ON F.ID=I.ID  WHERE I.GlobalID IS NOT NULL",
                OnColumns = new string[] { ColumnName.ParentExternalId },
                WhenMatchedCondition = "target.ParentAreaID IS NULL",
                WhenMatchedUpdateColumns = new string[] { ColumnName.ParentAreaId }
            };
            Execute(cmd);
        }

        /// <summary>
        /// Imports project data from the temp table into the Area table.
        /// </summary>
        /// <param name="importSourceId">ID of the publication presets.</param>
        /// <param name="customTableNames">List of custom tables to populate for the Project</param>
        /// <param name="autoDelete">Whether to automatically delete missing projects.</param>
        void ImportProjectsCore(int importSourceId, List<string> customTableNames, bool autoDelete)
        {
            // Update the existing records
            Execute(new BCMergeCommandBuilder(Dao, "Area", TempTableName)
            {
                On = "target.ID=source.ID",
                WhenMatched = "UPDATE SET  Name=source.Name "
                              + ",AreaTypeID=source.AreaTypeID "
                              + ",ParentAreaID=source.ParentAreaID "
                              + ",ProjectNumber=source.ProjectNumber "
                              + ",StateText=source.StateText "
                              + ",Manager=source.Manager "
                              + ",ToDoAction=source.ToDoAction"
            });

            // Called after existing projects have been updated; the merge that follows reads ID
            // and ExternalId from the table named here.
            InsertProjectRecords(importSourceId, NewProjectsTable.TableName);

            // Update the ID in the temp table with the IDs of the newly inserted records
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, NewProjectsTable.TableName)
            {
                On = @"target.ExternalID = source.ExternalId",
                WhenMatched = "UPDATE SET ID = source.ID"
            });

            // Insert the ID mappings
            Execute(new BCMergeCommandBuilder(Dao, "ImportArea", NewProjectsTable.TableName)
            {
                On = "target.ID=source.ID",
                WhenNotMatched = "INSERT (Id, GlobalId, ExternalId, Flag1, Flag2) "
                           + $" VALUES (source.Id, source.ExternalId, source.ExternalId, {(autoDelete ? 1 : 0)}, 0)"
            });

            // Update the ID mappings
            Execute(new BCMergeCommandBuilder(Dao, "ImportArea", TempTableName)
            {
                On = "target.ID=source.ID",
                WhenMatched = "UPDATE SET GlobalId=source.ExternalID,"
                              + $"Flag1={(autoDelete ? 1 : 0)},Flag2=0,"
                              + @"Imported=source.FtUpdatedTicks"
            });

            // Insert empty index
            Execute(new BCMergeCommandBuilder(Dao, "AreaIndex", NewProjectsTable.TableName)
            {
                On = "target.AreaId = source.Id",
                WhenNotMatched = "INSERT (AreaID, " + Dao.FtiDataColumnName + ") "
                               + "VALUES (source.Id, N'')"
            });

            // Each custom table gets one row keyed by AreaId per new project; an empty list adds
            // nothing.
            foreach (var tableName in customTableNames)
            {
                // WhenNotMatched only, so a project that already has a row in the table gets no
                // second one.
                Execute(new BCMergeCommandBuilder(Dao, tableName, NewProjectsTable.TableName)
                {
                    On = "target.AreaId = source.Id",
                    WhenNotMatched = "INSERT (AreaID) VALUES (source.Id)"
                });
            }

            // Runs first, so folders already imported under a project's external ID are paired
            // with it before CreateProjectRootFolders gets the same two tables.
            ReuseExistingFolders(NewProjectsTable.TableName, NewRootFoldersTable.TableName);
            CreateProjectRootFolders(NewProjectsTable.TableName, NewRootFoldersTable.TableName);

            // Projects without a row in the root-folders table keep their RootFolderId.
            Execute(new BCMergeCommandBuilder(Dao, "Area", NewRootFoldersTable.TableName)
            {
                On = "target.Id = source.AreaId",
                WhenMatched = "UPDATE SET RootFolderId = source.FolderId"
            });
        }

        /// <summary>
        /// Implemented by subclasses; called after ReuseExistingFolders with the same two table
        /// names and before RootFolderId is copied from newRootFoldersTableName into Area.
        /// </summary>
        protected abstract void CreateProjectRootFolders(string newProjectsTableName, string newRootFoldersTableName);

        public void UpdateProjectHierarchy(int rootAreaId)
        {
            // rootAreaId becomes the parent of every project whose parent could not be resolved,
            // so zero and negative values are rejected.
            if (rootAreaId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(rootAreaId));
            }

            // Unconditional update: a ParentExternalId matching an ImportArea GlobalID overwrites
            // any ParentAreaID already set.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = "SELECT ID, GlobalID FROM ImportArea",
                On = "target.ParentExternalId=source.GlobalID",
                WhenMatched = "UPDATE SET ParentAreaID=source.ID"
            });

            // Runs second, so if a parent external ID matches both an imported area and an
            // imported folder, the folder's AreaID wins.
            Execute(new BCMergeCommandBuilder(Dao, TempTableName, null)
            {
                Source = "SELECT F.AreaID AS AreaID, I.GlobalID AS GlobalID "
                       + " FROM ImportFolder I JOIN Folder F on F.ID=I.ID",
                On = "target.ParentExternalId=source.GlobalID",
                WhenMatched = "UPDATE SET ParentAreaID=source.AreaID"
            });

            // Every project still without a parent hangs under the root; with rootAreaId 1, every
            // NULL ParentAreaID becomes 1.
            Execute($"UPDATE {TempTableName} SET {ColumnName.ParentAreaId}={rootAreaId} WHERE {ColumnName.ParentAreaId} IS NULL");

            // Saves the resolved parents to Area, ahead of the path computation below.
            Execute(new BCMergeCommandBuilder(Dao, "Area", TempTableName)
            {
                On = $"target.{ColumnName.ProjectId}=source.{ColumnName.ProjectId}",
                WhenMatched = "UPDATE SET " +
                              $" {ColumnName.ParentAreaId} = source.{ColumnName.ParentAreaId}"
            });

            // Calls the database function named by Dao.AreaPathFunctionName with each project ID
            // in the temp table and stores the result as that project's AreaPath.
            Execute(@"INSERT INTO " + ProjectHierarchyTable.TableName
                    + " (ID,AreaPath)  SELECT "
                    + $"{ColumnName.ProjectId},{Dao.AreaPathFunctionName}({ColumnName.ProjectId}) FROM " + TempTableName);

            Execute(new BCMergeCommandBuilder(Dao, "Area", ProjectHierarchyTable.TableName)
            {
                On = "target.ID=source.ID",
                WhenMatched = $"UPDATE SET AreaPath = source.AreaPath"
            });

            // Counts every Area row without a security profile, not only the rows of this import;
            // the loop below uses the count to measure progress.
            var originalMissingProjectSecProfilesCount =
                Convert.ToInt32(ExecuteScalar($@"SELECT COUNT({ColumnName.ProjectId}) FROM Area WHERE SecProfileID IS NULL"));

            // Any non-root area without a parent stops the whole step before any profile is
            // assigned.
            var projectsMissingParents =
                Convert.ToInt32(ExecuteScalar(@"SELECT COUNT(*) FROM Area "
                                              + "WHERE ParentAreaID IS NULL AND IsRoot <> 1"));

            if (projectsMissingParents > 0)
                throw new PublishingException("Projects require a parent area.");

            // Each pass gives a profile to the areas whose parent already has one, so profiles
            // move down one level per pass. With root, A and B in a chain and A and B missing: the
            // first pass sets A (count 2 to 1), the second sets B (1 to 0).
            while (originalMissingProjectSecProfilesCount > 0)
            {
                List<int> projectIds = new List<int>();

                // IDs are gathered first and updated afterwards, so the query reflects only what
                // the previous pass assigned.
                ExecuteReader(@"SELECT A.ID AreaID FROM Area A " +
                              "  LEFT OUTER JOIN Area P ON P.ID=A.ParentAreaID " +
                              " WHERE " +
                              "   A.SecProfileID IS NULL AND P.SecProfileID IS NOT NULL",
                    read => { projectIds.Add(read.GetInt32(0)); });

                projectIds.ForEach(projectId =>
                {
                    // The -1 values remain if the reader returns no row.
                    int parentAreaId = -1, parentProfileId = -1;
                    ExecuteReader(@"SELECT   A.ParentAreaID,  P.SecProfileID FROM Area A " +
                                  "  LEFT OUTER JOIN Area P ON P.ID=A.ParentAreaID " +
                                  " WHERE " +
                                  $"  A.ID = {projectId}",
                        read =>
                        {
                            parentAreaId = read.GetInt32(0);
                            parentProfileId = read.GetInt32(1);
                        });

                    // Both statements run as one block: the child takes the parent's profile ID
                    // and a copy of every SecUserAssignment row of the parent area.
                    var str = new StringBuilder();
                    str.AppendLine("BEGIN ");
                    str.AppendLine(
                        $@" UPDATE Area SET SecProfileID = {parentProfileId} WHERE ID = {projectId}; ");
                    str.AppendLine("INSERT INTO SecUserAssignment  (AreaID, SecCategoryID, GroupID, UserID, Everyone) "
                                   + $" SELECT {projectId}, SecCategoryID, GroupID, UserID, Everyone FROM SecUserAssignment "
                                   + $" WHERE AreaID = {parentAreaId}; ");
                    str.AppendLine("END;");
                    Execute(str.ToString());
                });

                var newSecMissingProfilesCount =
                    Convert.ToInt32(ExecuteScalar($@"SELECT COUNT({ColumnName.ProjectId}) FROM Area WHERE SecProfileID IS NULL"));
                // If a pass assigns nothing, the remaining areas have no ancestor with a profile,
                // and the loop would never end, so the method throws.
                if (newSecMissingProfilesCount == originalMissingProjectSecProfilesCount)
                {
                    throw new PublishingException("Failed to set security profiles for Projects.");
                }

                originalMissingProjectSecProfilesCount = newSecMissingProfilesCount;
            }
        }

        /// <summary>
        /// Implemented by subclasses; called after existing Area rows are updated, and the table it
        /// receives is read by the following merges for ID and ExternalId.
        /// </summary>
        protected abstract void InsertProjectRecords(int importSourceId, string newProjectsTableName);

        void ReuseExistingFolders(string newProjectsTableName, string newRootFoldersTableName)
        {
            // A new project whose ExternalId matches an ImportFolder GlobalID reuses that folder
            // as its root folder. A row already present for the same AreaId is left as it is, and
            // CreationDate and CreatedByUserId stay NULL.
            Execute(new BCMergeCommandBuilder(Dao, newRootFoldersTableName, null)
            {
                Source = "SELECT F.ID AS FolderID, F.Name AS FolderName, N.ID AS AreaID, I.GlobalID AS GlobalID "
                         + $"FROM {newProjectsTableName} N "
                         + " INNER JOIN ImportFolder I ON I.GlobalID=N.ExternalId "
                         + "INNER JOIN Folder F ON F.ID=I.ID",
                On = "target.AreaId = source.AreaID",
                WhenNotMatched = " INSERT (AreaId,FolderId,Name,CreationDate,CreatedByUserId) " +
                                 " VALUES (source.AreaID,source.FolderID,source.FolderName,NULL,NULL)"
            });
            // Moves each reused folder into its project and makes it top-level by clearing
            // ParentID.
            Execute(new BCMergeCommandBuilder(Dao, "Folder", null)
            {
                Source = $"SELECT FolderID,AreaID FROM {newRootFoldersTableName}",
                On = "target.ID = source.FolderID",
                WhenMatched = "UPDATE SET " + " target.AreaID=source.AreaID, target.ParentID=NULL"
            });

            // The reused folders lose their ImportFolder mapping.
            Execute($"DELETE FROM ImportFolder WHERE ID in (SELECT FolderId AS ID FROM {newRootFoldersTableName})");

            // The pairs are read into a list first and processed only after the reader has
            // finished, since UpdateFolderBranch issues commands of its own.
            List<Tuple<int, int>> rootFolders = new List<Tuple<int, int>>();
            ExecuteReader($"SELECT AreaID,FolderId FROM {newRootFoldersTableName}",
                rd =>
                {
                    rootFolders.Add(new Tuple<int, int>(rd.GetInt32(0), rd.GetInt32(1)));
                });
            foreach (var folder in rootFolders)
            {
                var projectId = folder.Item1;
                var rootFolderId = folder.Item2;
                UpdateFolderBranch(projectId, rootFolderId);
            }
        }

        /// <summary>
        /// Assigns areaId to every descendant folder of rootFolderId and to the documents in the
        /// root folder and in those descendants.
        /// </summary>
        private void UpdateFolderBranch(int areaId, int rootFolderId)
        {
            // visitedFolders collects every descendant but not the root itself, whose AreaID was
            // already set by the Folder merge in ReuseExistingFolders.
            List<int> visitedFolders = new List<int>();
            List<int> newFolders = new List<int>();
            newFolders.Add(rootFolderId);
            // A breadth-first walk, one tree level per pass. With root 10, children 11 and 12, and
            // 13 under 11: pass one yields 11 and 12, pass two yields 13, pass three yields
            // nothing, so visitedFolders ends as 11, 12, 13.
            while (newFolders.Count > 0)
            {
                List<int> subFolders = new List<int>();
                foreach (var subF in newFolders)
                {
                    ExecuteReader(string.Format(@"SELECT ID FROM Folder WHERE ParentID={0}", subF),
                     rd =>
                     {
                         subFolders.Add(rd.GetInt32(0));
                     });
                }
                newFolders.Clear();
                newFolders.AddRange(subFolders);
                visitedFolders.AddRange(subFolders);
            }

            // Both parameters are created once and reused; only the folder ID value changes
            // between statements.
            var folderIdParam = BCParameter.Create(Dao, "fid", rootFolderId, false);
            var projIdParam = BCParameter.Create(Dao, "aid", areaId, false);
            Execute("UPDATE Document SET AreaID=" + projIdParam.Name + " WHERE FolderID=" + folderIdParam.Name, projIdParam, folderIdParam);

            // Each descendant folder and its documents are moved into the area with two
            // statements.
            foreach (var sid in visitedFolders)
            {
                folderIdParam.Value = sid;
                Execute("UPDATE Folder SET AreaID=" + projIdParam.Name + " WHERE ID=" + folderIdParam.Name, projIdParam, folderIdParam);
                Execute("UPDATE Document SET AreaID=" + projIdParam.Name + " WHERE FolderID=" + folderIdParam.Name, projIdParam, folderIdParam);
            }
        }

        #endregion
    }
}
