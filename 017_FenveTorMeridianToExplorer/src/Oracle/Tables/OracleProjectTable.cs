/*
 * Oracle project table that takes project and root folder IDs from the Area_SEQ and Folder_SEQ
 * sequences and stages the rows in temporary tables before inserting them into Area and Folder.
 */
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleProjectTable : ProjectTable
    {
        public OracleProjectTable(IRepositoryDao dao) : base(dao)
        {
        }

        /// <summary>
        /// Runs three ordered steps. First it merges one row per project into the root folder table
        /// with a null FolderId, unless a row for that AreaID is already there. Next it gives every
        /// null FolderId a Folder_SEQ value, and last it merges those rows into Folder. The second
        /// step must come before the third because Folder.ID is taken from FolderId.
        /// </summary>
        protected override void CreateProjectRootFolders(string newProjectsTableName, string newRootFoldersTableName)
        {
            // create root folder records. One for each new/existing project.
            Execute(new BCMergeCommandBuilder(Dao, newRootFoldersTableName, null)
            {
                Source = "SELECT ID AreaID, NULL FolderID, Name,CreationDate,CreatedByUserId FROM " + newProjectsTableName + " ",
                On = "target.AreaID=source.AreaID",
                WhenNotMatched = @"INSERT (AreaId,FolderId,Name,CreationDate,CreatedByUserId) VALUES  (source.AreaID, source.FolderID, source.Name, source.CreationDate, source.CreatedByUserId)"
            });
            
            // Update temp table with sequence
            Execute("update " + newRootFoldersTableName + " set FolderId = Folder_SEQ.nextval where FolderId is null");

            // insert root folders into [Folder] folder table.
            Execute(new BCMergeCommandBuilder(Dao, "Folder", null)
            {
                Source = "SELECT AreaID,FolderId,Name,CreationDate,CreatedByUserId FROM " + newRootFoldersTableName + " ", 
                On = "target.AreaID=source.AreaID",
                WhenNotMatched = @"INSERT (ID,ParentId,Name,AreaId,CreatedByUserId,CreationDate) VALUES  (source.FolderID, NULL, source.Name, source.AreaId, source.CreatedByUserId, source.CreationDate)"
            });
        }

        /// <summary>
        /// Copies only the rows of TempTableName whose ID is null, giving each a fresh Area_SEQ
        /// value. Every row then in newProjectsTableName is inserted into Area as a project (IsRoot
        /// 0, IsProject 1, AreaPath '0') and tagged with importSourceId.
        /// </summary>
        protected override void InsertProjectRecords(int importSourceId, string newProjectsTableName)
        {
            // insert project to temporary table. (The ones that do not exist in Area table yet.)           
            Execute("INSERT INTO " + newProjectsTableName + " " +
                    " (ID, ExternalId, Name, AreaTypeId, ParentAreaId, CreationDate, CreatedByUserId, ProjectNumber, StateText, Manager, ToDoAction)" +
                    " SELECT " +
                    "  Area_SEQ.nextval," + //Special code to use an Oracle sequence to get an ID
                    "  ExternalID, Name, AreaTypeID,  ParentAreaID, CreationDate," +
                    "  CreatedByUserID,  ProjectNumber,  StateText,  Manager,  ToDoAction " +
                    " FROM " + TempTableName + " WHERE ID IS NULL ");


            // Directly insert projects info into Area table. (Manual identifier assignment)
            Execute("INSERT INTO Area " +
                    " ( ID, Name, AreaTypeId, ParentAreaId, ImportSourceId, CreationDate, CreatedByUserId, IsRoot,IsProject,AreaPath, ProjectNumber, StateText, Manager, ToDoAction) " +
                    " SELECT " +
                    " ID, Name, AreaTypeID, ParentAreaID, " +
                    $" {importSourceId}," +
                    " CreationDate,  CreatedByUserID,  0,1,'0', ProjectNumber, StateText, Manager, ToDoAction " +
                    " FROM " + newProjectsTableName);
        }
    }
}
