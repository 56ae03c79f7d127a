/*
 * Applies the full sequence of schema updates to a repository database, or writes each update's
 * script to its own file. GetUpgradeList is the single ordered list of updates, and DoExecute
 * walks it in list order, starting with 0.0, which creates the DataVersion table that every later
 * check reads. GetSoftwareDataVersion and SoftwareUpdateVersion derive the newest version pair
 * from that same list. On a database already brought up to date, each Run finds its record and
 * executes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SqlClient;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.ExplorerServer.Database.Sql
{
    public class SqlUpgradeDatabaseCommand : SqlDatabaseCommand
    {
        public SqlUpgradeDatabaseCommand(DbConnectionSpecification databaseConfigDetails) : base(databaseConfigDetails) { }

        /// <summary>
        /// Order matters: entries run top to bottom, and HasBeenRun treats any recorded
        /// UpdateNumber at or above an entry's as covering it. So a new entry must come after the
        /// others in its version with a higher update number. An entry inserted with a number below
        /// one already recorded, for example (4,7) once (4,10) is recorded, would be skipped. Gaps
        /// such as 4.6 to 4.10 are allowed. Repeated names such as CreateStoredProcedures at 0.10
        /// and 3.0 still map to different resources, because the version and update numbers are
        /// part of the resource name.
        /// </summary>
        internal static List<SqlDataModelUpdate> GetUpgradeList()
        {
            List<SqlDataModelUpdate> upgrade_list = new List<SqlDataModelUpdate>()
            {
                new SqlDataModelUpdate( 0, 0,"CreateDataVersionTable"),
                new SqlDataModelUpdate( 0, 1,"CreateDocumentTables"),
                new SqlDataModelUpdate( 0, 2,"CreateObjectTagTables"),
                new SqlDataModelUpdate( 0, 3,"CreateUserTables"),
                new SqlDataModelUpdate( 0, 4,"CreateLibraryTables"),
                new SqlDataModelUpdate( 0, 5,"CreateRepositoryViewTables"),
                new SqlDataModelUpdate( 0, 6,"CreateContentTables"),
                new SqlDataModelUpdate( 0, 7,"CreateLinkTables"),
                new SqlDataModelUpdate( 0, 8,"CreateConstraints"),
                new SqlDataModelUpdate( 0, 9,"CreateFunctions"),
                new SqlDataModelUpdate( 0,10,"CreateStoredProcedures"),
                new SqlDataModelUpdate( 0,11,"CreateImportMngTables"),
                new SqlDataModelUpdate( 0,12,"CreateDefaultRecords"),
                new SqlDataModelUpdate( 0,13,"CreateViews"),
                new SqlDataModelUpdate( 0,14,"CreateFullTextIndexes"),
                new SqlDataModelUpdate( 0,15,"CreateIndexes"),
                new SqlDataModelUpdate( 0,16,"Selections"),
                new SqlDataModelUpdate( 0,17,"UpdateUserProfile"),

                new SqlDataModelUpdate( 1, 0,"ProcessingList"),
                new SqlDataModelUpdate( 1, 1,"ImportSource"),
                new SqlDataModelUpdate( 1, 2,"ALterContent"),
                new SqlDataModelUpdate( 1, 3,"AlterDocumentRevision"),
                new SqlDataModelUpdate( 1, 4,"AlterObjectTagRevision"),
                new SqlDataModelUpdate( 1, 5,"AlterIndexes"),
                new SqlDataModelUpdate( 1, 6,"UpdateViews"),
                new SqlDataModelUpdate( 1, 7,"UpdateSelection"),
                new SqlDataModelUpdate( 1, 8,"UpdateFunctions"),
                new SqlDataModelUpdate( 1, 9,"UpdateRefType"),

                new SqlDataModelUpdate( 2, 0,"ConfigurationSchemas"),
                new SqlDataModelUpdate( 2, 1,"Statistics"),
                new SqlDataModelUpdate( 2, 2,"RevisionFTI"),
                new SqlDataModelUpdate( 2, 3,"CreatePCFullTextIndexes"),
                new SqlDataModelUpdate( 2, 4,"ExternalProperties"),
                new SqlDataModelUpdate( 2, 5,"Properties"),
                new SqlDataModelUpdate( 2, 6,"CreateCounters"),

                new SqlDataModelUpdate( 3, 0,"CreateStoredProcedures"),
                new SqlDataModelUpdate( 3, 1,"CreateAreaTables"),
                new SqlDataModelUpdate( 3, 2,"CreateAreaProperties"),
                new SqlDataModelUpdate( 3, 3,"AreaUpgrade"),
                new SqlDataModelUpdate( 3, 4,"ProjectCopyState"),
                new SqlDataModelUpdate( 3, 5,"ProjectCopyState2"),
                new SqlDataModelUpdate( 3, 6,"ProjectCopyState3"),
                new SqlDataModelUpdate( 3, 7,"ProjectCopyState4"),
                new SqlDataModelUpdate( 3, 8,"UpdateViews"),
                new SqlDataModelUpdate( 3, 9,"Master"),
                new SqlDataModelUpdate( 3,10,"AreaFTIndex"),
                new SqlDataModelUpdate( 3,11,"CreateCounterTriggers"),
                new SqlDataModelUpdate( 3,12,"CreateCounterTriggers2"),
                new SqlDataModelUpdate( 3,13,"FileStream"),

                new SqlDataModelUpdate( 4, 0,"UpdateQueryTableStructures"),
                new SqlDataModelUpdate( 4, 1,"CreateObjectTagReferenceTables"),
                new SqlDataModelUpdate( 4, 2,"CreateExternalReferenceTables"),
                new SqlDataModelUpdate( 4, 3,"CreateTagTagRefCounters"),
                new SqlDataModelUpdate( 4, 4,"CreateSecurityTables"),
                new SqlDataModelUpdate( 4, 5,"MasterManagement"),
                new SqlDataModelUpdate( 4, 6,"DropLibrary"),
                new SqlDataModelUpdate( 4,10,"CreateRootArea"),
                new SqlDataModelUpdate( 4,11,"Security"),
                new SqlDataModelUpdate( 4,12,"Functions"),
                new SqlDataModelUpdate( 4,13,"Properties"),
                new SqlDataModelUpdate( 4,14,"Properties"),
                new SqlDataModelUpdate( 4,16,"ProcessingListExtended"),
                new SqlDataModelUpdate( 4,17,"WorkflowLog"),
                new SqlDataModelUpdate( 4,18,"SystemProperties"),

                new SqlDataModelUpdate( 5, 0,"UpdateTriggers"),
                new SqlDataModelUpdate( 5, 1,"Comments"),
                new SqlDataModelUpdate( 5, 2,"Widgets"),
                new SqlDataModelUpdate( 5, 3,"NewProperty"),

                new SqlDataModelUpdate( 6, 2,"Packages"),
                new SqlDataModelUpdate( 6, 4,"MRE836"),
                new SqlDataModelUpdate( 6, 5,"MRE1173"),
                new SqlDataModelUpdate( 6, 6,"MRE637"),

                new SqlDataModelUpdate( 7, 1,"MRE1382"),
                new SqlDataModelUpdate( 7, 2,"MRE1727"),
                new SqlDataModelUpdate( 7, 3,"MRE1698"),
                new SqlDataModelUpdate( 7, 4,"MRE1148"),
                new SqlDataModelUpdate( 7, 5,"MRE1995"),
                new SqlDataModelUpdate( 7, 6,"MRE1755"),

                new SqlDataModelUpdate( 8, 1,"MRE2254"),
                new SqlDataModelUpdate( 8, 2,"MRE1303"),
                new SqlDataModelUpdate( 8, 3,"MRE2340"),
                new SqlDataModelUpdate( 8, 4,"MRE2434"),
                new SqlDataModelUpdate( 8, 5,"MRE2544"),
                new SqlDataModelUpdate( 8, 6,"MRE2554"),
                new SqlDataModelUpdate( 8, 7,"MRE2519"),
                new SqlDataModelUpdate( 8, 8,"MRE2519"),
                new SqlDataModelUpdate( 8, 9,"MRE2598"),   
                new SqlDataModelUpdate( 8,10,"MRE2568"),  
                new SqlDataModelUpdate( 8,11,"MRE2844"), 
                new SqlDataModelUpdate( 8,12,"MRE3241"),
                new SqlDataModelUpdate( 8,14,"MRE1740"),
                new SqlDataModelUpdate( 8,15,"MRE3801"),

                new SqlDataModelUpdate( 9, 0,"HasActiveComments"),
                new SqlDataModelUpdate( 9, 1,"HasActiveComments2"),
                new SqlDataModelUpdate( 9, 2,"MPS477"),

                new SqlDataModelUpdate( 10,0,"MPS31842_RenditionPrintQuality" ),
                new SqlDataModelUpdate( 10,1,"MPS21781_ExplorerFileSize" ),

                new SqlDataModelUpdate( 11,0,"MPS33296_VaultSynchronizationJobFailing" ),
            };


            return upgrade_list;
        }

        /// <summary>
        /// Returns the highest DataVersionNumber in the list, which is 11 with the last entry
        /// (11,0).
        /// </summary>
        internal static int GetSoftwareDataVersion()
        {
            return (from p in GetUpgradeList() select p.DataVersionNumber).Max();
        }

        /// <summary>
        /// Takes the highest update number within the highest version. With (11,0) as the only
        /// version-11 entry, the result is 0.
        /// </summary>
        internal static int SoftwareUpdateVersion()
        {
            List<SqlDataModelUpdate> upgrade_list = GetUpgradeList();
            // Get highest data version
            int maxVersion = (from p in upgrade_list select p.DataVersionNumber).Max();

            // Get highest update for highest data version
            int maxUpdate = (from p in upgrade_list where p.DataVersionNumber == maxVersion select p.UpdateNumber).Max();

            return maxUpdate;
        }

        /// <summary>
        /// The repository connection string includes Initial Catalog, so the database must already
        /// exist, for example one made by SqlCreateDatabaseCommand. With a folder, every update is
        /// written to its own file with no database contact and no skipping:
        /// (3,7,"ProjectCopyState4") becomes CreateExplorerDb_3_7_ProjectCopyState4.sql. Without a
        /// folder, the first failing update throws and stops the loop, so no later update is
        /// attempted.
        /// </summary>
        protected override void DoExecute(string folderPath)
        {
            string connectionString = GetConnectionStringForRepository();

            List<SqlDataModelUpdate> upgrade_list = GetUpgradeList();

            bool generateFile = !string.IsNullOrEmpty(folderPath);

            foreach (var item in upgrade_list)
            {
                if (generateFile)
                {
                    string filename = string.Format("CreateExplorerDb_{0}_{1}_{2}.sql", item.DataVersionNumber, item.UpdateNumber, item.Name);
                    item.SaveToFile(this._databaseName, Path.Combine(folderPath, filename));
                }
                else
                {
                    item.Run(this._databaseName, connectionString);
                }
            }
        }
    }
}
