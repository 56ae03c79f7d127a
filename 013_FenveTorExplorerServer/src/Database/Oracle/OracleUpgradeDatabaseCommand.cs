/*
 * Lists every Oracle schema update in the order it must be applied and runs them against one
 * database. DoExecute builds the connection string once and calls Run on each update in list
 * order. Each update checks the DataVersion table itself, so running the command again skips
 * recorded updates and applies only newer ones. GetSoftwareDataVersion and SoftwareUpdateVersion
 * read the same list to report the newest data version and update number the software knows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Linq;
using FenveTor.Logging;
using System.Data.OracleClient;
using System.IO;
using System.Resources;
using FenveTor.ExplorerServer.Database.Oracle.Scripts;
namespace FenveTor.ExplorerServer.Database.Oracle
{
	public class OracleUpgradeDatabaseCommand: OracleDatabaseCommand
	{
		/// <summary>
		/// Both constructors only pass their arguments to the OracleDatabaseCommand base, from
		/// which GetConnectionString is inherited.
		/// </summary>
		public OracleUpgradeDatabaseCommand(string sidName, string userName, string password):base(sidName, userName, password)
		{
			
		}

		internal OracleUpgradeDatabaseCommand(string connectionString):base(connectionString)
		{
			
		}

		
		/// <summary>
		/// Order defines run order
		/// </summary>
		/// <returns></returns>
		internal List<OracleDataModelUpdate> GetUpgradeList()
		{
			// Entries must stay in ascending order within each data version. HasBeenRun treats any
			// recorded update number at or above its own as done, so an entry added below an
			// already recorded number of the same data version is never run on existing databases.
			// Gaps such as 4,7 to 4,9 are allowed. A name may repeat across entries, as with
			// Properties at 4,13 and 4,14, because the resource name also includes both numbers.
			return new List<OracleDataModelUpdate>()
				{
					new OracleDataModelUpdate(0,0,"CreateDataVersionTable"),
					new OracleDataModelUpdate(0,1,"CreateDocumentTables"),
					new OracleDataModelUpdate(0,2,"CreateObjectTagTables"),
					new OracleDataModelUpdate(0,3,"CreateUserTables"),
					new OracleDataModelUpdate(0,4,"CreateLibraryTables"),
					new OracleDataModelUpdate(0,5,"CreateRepositoryViewTables"),
					new OracleDataModelUpdate(0,6,"CreateContentTables"),
					new OracleDataModelUpdate(0,7,"CreateLinkTables"),
					new OracleDataModelUpdate(0,8,"CreateConstraints"),
					new OracleDataModelUpdate(0,9,"CreateFunctions"),
					new OracleDataModelUpdate(0,10,"CreateStoredProcedures"),
					new OracleDataModelUpdate(0,11,"CreateImportMngTables"),
					new OracleDataModelUpdate(0,12,"CreateDefaultRecords"),
					new OracleDataModelUpdate(0,13,"CreateViews"),
					new OracleDataModelUpdate(0,14,"CreateFullTextIndexes"),
                    new OracleDataModelUpdate(0,15,"CreateIndexes"),
					new OracleDataModelUpdate(0,16,"Selections"),
					new OracleDataModelUpdate(0,17,"UpdateUserProfile"),
					
					
					new OracleDataModelUpdate(1,0,"ProcessingList"),
					new OracleDataModelUpdate(1,1,"ImportSource"),
					new OracleDataModelUpdate(1,2,"ALterContent"),
					new OracleDataModelUpdate(1,3,"AlterDocumentRevision"),
					new OracleDataModelUpdate(1,4,"AlterObjectTagRevision"),
					new OracleDataModelUpdate(1,5,"AlterIndexes"),
					new OracleDataModelUpdate(1,6,"UpdateViews"),
					new OracleDataModelUpdate(1,7,"UpdateSelection"),
					new OracleDataModelUpdate(1,8,"UpdateFunctions"),
					new OracleDataModelUpdate(1,9,"UpdateRefType"),

					new OracleDataModelUpdate(2,0,"ConfigurationSchemas"),
					new OracleDataModelUpdate(2,1,"Statistics"),
					new OracleDataModelUpdate(2,2,"RevisionFTI"),
					new OracleDataModelUpdate(2,3,"CreatePCFullTextIndexes"),
					new OracleDataModelUpdate(2,4,"ExternalProperties"),
					new OracleDataModelUpdate(2,5,"Properties"),
					new OracleDataModelUpdate(2,6,"CreateCounters"),
					
					new OracleDataModelUpdate(3,0,"CreateStoredProcedures"),
					new OracleDataModelUpdate(3,1,"CreateAreaTables"),
					new OracleDataModelUpdate(3,2,"CreateAreaProperties"),
					new OracleDataModelUpdate(3,3,"AreaUpgrade"),
					new OracleDataModelUpdate(3,4,"ProjectCopyState"),
					new OracleDataModelUpdate(3,5,"ProjectCopyState2"),
					new OracleDataModelUpdate(3,6,"ProjectCopyState3"),
					new OracleDataModelUpdate(3,7,"ProjectCopyState4"),					
					new OracleDataModelUpdate(3,8,"UpdateViews"),
					new OracleDataModelUpdate(3,9,"Master"), 
					new OracleDataModelUpdate(3,10,"AreaFTIndex"), 
					new OracleDataModelUpdate(3,11,"CreateCounterTriggers"), 
					new OracleDataModelUpdate(3,12,"CreateCounterTriggers2"), 
					new OracleDataModelUpdate(3,13,"FileStream"),

					new OracleDataModelUpdate(4,0,"UpdateQueryTableStructures"),
					new OracleDataModelUpdate(4,1,"CreateObjectTagReferenceTables"),
					new OracleDataModelUpdate(4,2,"CreateExternalReferenceTables"),
					new OracleDataModelUpdate(4,3,"CreateTagTagRefCounters"),
					new OracleDataModelUpdate(4,4,"CreateSecurityTables"),
					new OracleDataModelUpdate(4,5,"MasterManagement"),
					new OracleDataModelUpdate(4,6,"DropLibrary"),
					new OracleDataModelUpdate(4,10,"CreateRootArea"),
					new OracleDataModelUpdate(4,11,"Security"),
					new OracleDataModelUpdate(4,12,"Functions"),
					new OracleDataModelUpdate(4,13,"Properties"),
					new OracleDataModelUpdate(4,14,"Properties"),
					new OracleDataModelUpdate(4,16,"ProcessingListExtended"),
					new OracleDataModelUpdate(4,17,"WorkflowLog"),
					new OracleDataModelUpdate(4,18,"SystemProperties"),

					new OracleDataModelUpdate(5,0,"UpdateTriggers"),
					new OracleDataModelUpdate(5,1,"Comments"),
					new OracleDataModelUpdate(5,2,"Widgets"),
					new OracleDataModelUpdate(5,3,"NewProperty"),

					new OracleDataModelUpdate(6,2,"Packages"),

					new OracleDataModelUpdate(6,4,"MRE836"), 
					new OracleDataModelUpdate(6,5,"MRE1173"),
					new OracleDataModelUpdate(6,6,"MRE637"),
					
					new OracleDataModelUpdate(7,1,"MRE1382"),
					new OracleDataModelUpdate(7,2,"MRE1727"),
					new OracleDataModelUpdate(7,3,"MRE1698"),
					new OracleDataModelUpdate(7,4,"MRE1148"),
					new OracleDataModelUpdate(7,5,"MRE1995"),
					
					new OracleDataModelUpdate(7,6,"MRE1755"),

					new OracleDataModelUpdate(8,1,"MRE2254"),
					new OracleDataModelUpdate(8,2,"MRE1303"),
					new OracleDataModelUpdate(8,3,"MRE2340"),
					new OracleDataModelUpdate(8,4,"MRE2434"),
					new OracleDataModelUpdate(8,5,"MRE2544"),
					new OracleDataModelUpdate(8,6,"MRE2554"),
					new OracleDataModelUpdate(8,7,"MRE2519"),
					new OracleDataModelUpdate(8,8,"MRE2519"),
					new OracleDataModelUpdate(8,9,"MRE2598"),
					new OracleDataModelUpdate(8,10,"MRE2568"),
					new OracleDataModelUpdate(8,11,"MRE2844"),
					new OracleDataModelUpdate(8,12,"MRE3241"),
					new OracleDataModelUpdate(8,13,"MRE3282"),
					new OracleDataModelUpdate(8,14,"MRE1740"),
					new OracleDataModelUpdate(8,15,"MRE3801"),

					new OracleDataModelUpdate(9,0,"HasActiveComments"),
					new OracleDataModelUpdate(9,1,"HasActiveComments2"),
					new OracleDataModelUpdate(9,2,"MPS477"),

					new OracleDataModelUpdate(10,0,"MPS31842_RenditionPrintQuality"),
					new OracleDataModelUpdate(10,1,"MPS21781_ExplorerFileSize"),

					new OracleDataModelUpdate(11,0,"MPS33296_VaultSynchronizationJobFailing"),

				};
		
		}
		
		internal int GetSoftwareDataVersion()
		{
			// Returns the highest data version in the list, currently 11.
			return	GetUpgradeList().Max(p => p.DataVersionNumber);
		}

		internal int SoftwareUpdateVersion()
		{
			var list = GetUpgradeList();
			var DataVersionNumber = list.Max(p => p.DataVersionNumber);
			// Takes the highest update number within the highest data version: only (11,0) has
			// version 11, so this returns 0.
			return list.Where(p => p.DataVersionNumber == DataVersionNumber).Max(p => p.UpdateNumber);
		}

		protected override void DoExecute()
		{
			// A fresh list of updates is built on each call, so no update state carries over
			// between runs.
			List<OracleDataModelUpdate> allUpdates = GetUpgradeList();
            var connectionString = GetConnectionString();
			foreach (OracleDataModelUpdate update in allUpdates)
			{
				// An empty database name is passed, so <%databasename%> placeholders in the
				// scripts become empty text. A failure in any update throws and stops the loop
				// before later updates run.
				update.Run(String.Empty,  connectionString);
			}
		}
	}
}
