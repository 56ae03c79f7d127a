/*
 * Declares the WCF contract for administering explorer repositories, extending
 * IMeridianFamilyDmsService and IGenericDmsService. Quick reads and settings changes return
 * directly, and per-repository configuration comes as Get and Save pairs that exchange the same
 * type. Heavier work such as database creation, index building, exports, imports, deletions,
 * crawling, thumbnails and synchronisation validation starts as a task and returns a TaskToken.
 * Results for data export, sync validation and database creation are then read by passing a token
 * to GetExportDataOutput, GetSyncValidationOutput or GetDatabaseCreationResponse.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.DbIndexRepair;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.Export;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.IFilterCrawler;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
	/// <summary>
	/// This namespace uses mixed case, so as an XML namespace it differs from the lower-case one
	/// that some sibling contracts use.
	/// </summary>
	[ServiceContract(Namespace = "http://ECM-Vendor.example/enterpriseServices", Name = "DaldeVikConfigurationService")]
	[EnterpriseService("DaldeVikConfigurationService")]
	public interface IDaldeVikConfiguration : IMeridianFamilyDmsService, IGenericDmsService
	{
		[OperationContract]
		ExplorerSpecification GetExplorerSpecification(string repositoryName);

		[OperationContract]
		List<ExplorerSpecification> GetRepositoryCollection();

		[OperationContract]
		List<string> GetLookupTables();

		[OperationContract]
		List<ToggleData> GetToggles(List<string> toggleNames);

		[OperationContract]
		List<string> GetWebAccessServers();

		[OperationContract]
		void RegisterWebAccessServer(string serverUrl, string serverDesc);

		/// <summary>
		/// Unregistering takes only the URL, so the URL identifies a registered server, and the
		/// description is supplied only on registration.
		/// </summary>
		[OperationContract]
		void UnregisterWebAccessServer(string serverUrl);

		[OperationContract]
		bool DeleteExplorerRepository(string repositoryName, int requestedByUserID);

		/// <summary>
		/// IsOneWay means the call returns once the message is sent, with no reply or fault from
		/// the reset, and the method must stay void.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void ResetCache(ResetCacheRequestDirection dir);

		/// <summary>
		/// Also one-way, so success or failure of the restart is not reported back to the caller.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void RestartServer();

		[OperationContract]
		bool RestoreLayouts(EnterpriseUser user, string layout2012Xml, bool commit, List<string> availableRepositories);

		/// <summary>
		/// Runs against the given connection and reports a bool, whereas
		/// CreateOrUpgradeExplorerDatabase starts a task.
		/// </summary>
		[OperationContract]
		bool RunDatabaseUpgradeScript(DbConnectionSpecification connection);

		/// <summary>
		/// Export and import share RepositoryConfigurationTaskInput and both return a TaskToken
		/// rather than the configuration itself.
		/// </summary>
		[OperationContract]
		TaskToken ExportRepositoryConfiguration(RepositoryConfigurationTaskInput input);

		[OperationContract]
		TaskToken ImportRepositoryConfiguration(RepositoryConfigurationTaskInput input);

		#region User group operations

		/// <summary>
		/// ExportUserGroups and ImportUserGroups share UserGroupsTaskInput and run as tasks, while
		/// GetUserGroups returns the groups directly.
		/// </summary>
		[OperationContract]
		TaskToken ExportUserGroups(UserGroupsTaskInput input);

		[OperationContract]
		List<ESUserGroup> GetUserGroups();


		[OperationContract]
		TaskToken ImportUserGroups(UserGroupsTaskInput input);
		#endregion

		#region CreateOrUpgradeExplorerDatabase
		/// <summary>
		/// Please use this for all environement upgrades and migrations.
		/// </summary>
		/// <param name="config"></param>
		/// <returns></returns>
		[OperationContract]
		TaskToken CreateOrUpgradeExplorerDatabase(DatabaseCreateTaskInput config);
		#endregion

		#region BuildIndexes
		/// <summary>
		/// BuildIndexes and BuildTextIndexes take the same DbIndexRepairInput, and
		/// ScheduledTaskType has members with the same two names.
		/// </summary>
		[OperationContract]
		TaskToken BuildIndexes(DbIndexRepairInput indexInput);
		#endregion

		#region BuildTextIndexes
		[OperationContract]
		TaskToken BuildTextIndexes(DbIndexRepairInput indexInput);
		#endregion

		#region TakeOffline
		[OperationContract]
		void TakeOffline(string repository, int requestedByUserID);
		#endregion

		#region BringOnline
		[OperationContract]
		void BringOnline(string repository, int requestedByUserID);
		#endregion

		#region ExportData
		[OperationContract]
		TaskToken ExportData(DataExportTaskInput exportInput);
		#endregion

		#region GetExportDataOutput
		[OperationContract]
		DataExportTaskOutput GetExportDataOutput(TaskToken token);
		#endregion

		#region StartValidateSynchronization
		[OperationContract]
		SyncValidationTaskOutput GetSyncValidationOutput(TaskToken token);

		/// <summary>
		/// Validates one vault, given by MeridianSpecification and job name. The four flags are
		/// separate parameters, so each check and each follow-up action is switched on its own.
		/// </summary>
		[OperationContract]
		TaskToken StartValidateSynchronization(
			string taskCaption,
			MeridianSpecification vault,
			string jobName,
			bool checkForOutOfScopeItems,
			bool removeOutOfScopeItems,
			bool checkoutDatedItems,
			bool registerOutDatedItems,
			int requestedByUserID
			);

		/// <summary>
		/// The per-repository form takes a single repair flag in place of the four switches.
		/// </summary>
		[OperationContract]
		TaskToken StartValidateSynchronizationForRepository(
			string repositoryName,
			string taskDescription,
			bool repair,
			int requestedByUserID
			);
		#endregion

		#region GetDatabaseCreationResponse
		[OperationContract]
		DatabaseCreationResponse GetDatabaseCreationResponse(TaskToken token);
		#endregion

		#region StartDeleteDocuments
		/// <summary>
		/// The three delete starters share one shape: a repository, a filter name and a deleteAll
		/// flag, each returning a TaskToken.
		/// </summary>
		[OperationContract]
		TaskToken StartDeleteDocuments(string repositoryName, string filterName, bool deleteAll);
		#endregion

		#region StartDeleteObjectTags
		[OperationContract]
		TaskToken StartDeleteObjectTags(string repositoryName, string filterName, bool deleteAll);
		#endregion

		#region StartDeleteProjects
		[OperationContract]
		TaskToken StartDeleteProjects(string repositoryName, string filterName, bool deleteAll);
		#endregion

		#region CrawlIFilters
		[OperationContract]
		TaskToken CrawlIFilters(IFilterCrawlerInput crawInput);
		#endregion

		#region GetInstalledIFilterComponents
		/// <summary>
		/// Returns a report directly rather than a token, with is32Bit as its only input.
		/// </summary>
		[OperationContract]
		FullTextFilteReportDto GetInstalledIFilterComponents(bool is32Bit);
		#endregion

		#region GetFullTextConfiguration
		/// <summary>
		/// Full text, import content, thumbnail and hotspot settings each have a Get returning a
		/// config object for a repository and a Save taking that same type back with the repository
		/// name.
		/// </summary>
		[OperationContract]
		FullTextConfig GetFullTextConfiguration(string repositoryName);
		#endregion

		#region SaveFullTextConfiguration
		[OperationContract]
		void SaveFullTextConfiguration(string repositoryName, FullTextConfig config);
		#endregion

		#region GetImportContentConfiguration
		[OperationContract]
		ImportContentConfig GetImportContentConfig(string repositoryName);
		#endregion

		#region SaveImportContentConfiguration
		[OperationContract]
		void SaveImportContentConfig(string repositoryName, ImportContentConfig config);
		#endregion

		#region GetThumbnailConfiguration
		[OperationContract]
		ThumbnailConfig GetThumbnailConfiguration(string repositoryName);
		#endregion

		#region SaveThumbnailConfiguration
		[OperationContract]
		void SaveThumbnailConfiguration(string repositoryName, ThumbnailConfig config);

        #endregion

        #region GetAllProductionViewNames
	    [OperationContract]
	    List<ExplorerRepositoryView> GetAllProductionViewNames();
        #endregion

        #region GetHotspotConfiguration
        [OperationContract]
        HotspotConfig GetHotspotConfiguration(string repositoryName);
        #endregion

        #region SaveHotspotConfiguration
        [OperationContract]
        void SaveHotspotConfiguration(string repositoryName, HotspotConfig config);

        #endregion

        #region GenerateThumbnails
        /// <summary>
        /// Starts thumbnail generation for one repository as a task. ScheduledTaskType has a
        /// ThumbnailGen member.
        /// </summary>
        [OperationContract]
		TaskToken GenerateThumbnails(string repositoryName);
		#endregion
		
		#region Synchronization

		/// <summary>
		/// The task type accepts alias names. SyncAD equals ADSync, which is 4 counting from
		/// Publish at 0, so either name passes the same value and selects the same schedules.
		/// </summary>
		[OperationContract]
		List<ScheduleSpecDto> LoadRepositoryTask(string repositoryName, ScheduledTaskType tasktype);

		#endregion

		#region UpdateFullTextCatalog
		[OperationContract]
		TaskToken UpdateFullTextCatalog(string repositoryName, int requestedByUserID);
		#endregion

		#region StartImportContentTask
		/// <summary>
		/// StartImportContentTask and StartRemoveContentTask take the same repository, description
		/// and user ID, and ScheduledTaskType has ImportContent and RemoveContent members.
		/// </summary>
		[OperationContract]
		TaskToken StartImportContentTask(string repositoryName, string taskDescription, int requestedByUserId);
		#endregion

		#region StartRemoveContentTask
		[OperationContract]
		TaskToken StartRemoveContentTask(string repositoryName, string taskDescription, int requestedByUserId);
		#endregion

		#region UpdatePropertyVisibility
		/// <summary>
		/// Each dictionary entry pairs a string key with a visibility flag, and the call returns
		/// nothing.
		/// </summary>
		[OperationContract]
		void UpdatePropertyVisibility(string repositoryName, Dictionary<string, bool> visibilityMap);
		#endregion
	}
}
