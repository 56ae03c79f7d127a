/*
 * Implements the SQL Server steps of importing projects with MERGE statements. New projects are
 * merged from the temp table into the area table, and their new IDs plus the source data are
 * output to a staging table. Root folders are then created from that staging table.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    public partial class SqlProjectTable : ProjectTable
    {
        public SqlProjectTable(IRepositoryDao dao) : base(dao)
        {
        }

        /// <summary>
        /// Reads the table that InsertProjectRecords fills. Matching on AreaId means a project that
        /// already has a folder with its ID gets no new one; a NULL ParentId marks each new folder
        /// as a root.
        /// </summary>
        protected override void CreateProjectRootFolders(string newProjectsTableName, string newRootFoldersTableName)
        {
            // The OUTPUT writes AreaId, the new folder Id and three NULLs, so
            // newRootFoldersTableName must have exactly this column order.
            var createRootsCommand = new BCMergeCommandBuilder(Dao, FolderTableName)
            {
                Source = $"SELECT Name,ID,CreatedByUserId,CreationDate FROM {newProjectsTableName}",
                On = "target.AreaId = source.ID",
                WhenNotMatched = " INSERT (ParentId,Name,AreaId,CreatedByUserId,CreationDate) " +
                                //Set the AreaID to the primary key of the new project
                                $" VALUES (NULL, source.Name,source.ID,source.CreatedByUserId,source.CreationDate)",
                Output = $"INSERTED.AreaId, INSERTED.Id,NULL,NULL,NULL INTO {newRootFoldersTableName}",
            };
            Execute(createRootsCommand);
        }

        protected override void InsertProjectRecords(int importSourceId, string newProjectsTableName)
        {
            // MERGE is used rather than INSERT because only MERGE lets OUTPUT read source columns
            // such as ExternalID. Each new row gets IsRoot 0, IsProject 1, AreaPath '0' and the
            // given importSourceId inlined into the SQL.
            Execute(new BCMergeCommandBuilder(Dao, AreaTableName, TempTableName)
            {
                On = "target.ID=source.ID",
                WhenNotMatched = $"INSERT" +
                $" (Name,AreaTypeId,ParentAreaId,ImportSourceId,CreationDate,CreatedByUserId,IsRoot,IsProject,AreaPath,ProjectNumber,StateText,Manager,ToDoAction) " +
                $" VALUES (source.Name,source.AreaTypeID,source.ParentAreaID," +
                $"{importSourceId},source.{CreationDateColumnName},source.{CreatedByUserIDColumnName}," +
                $"0,1,'0',source.ProjectNumber,source.StateText,source.Manager,source.ToDoAction)",
                Output = "INSERTED.Id,source.ExternalID,source.Name, " + 
                        "source.AreaTypeID,source.ParentAreaID, source.CreationDate,source.CreatedByUserID, source.ProjectNumber,source.StateText,source.Manager,source.ToDoAction " + 
                        $"INTO {newProjectsTableName}",
            });
        }
    }
}
