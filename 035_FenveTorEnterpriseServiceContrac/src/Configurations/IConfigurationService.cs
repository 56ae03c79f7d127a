using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.ResourceContents;
using FenveTor.EnterpriseService.Contracts.DataContracts.V2012;
using System.Collections;

namespace FenveTor.EnterpriseService.Contracts.Configurations
{
    /// <summary>
    /// The WCF contract identity is set here, so clients see the name ESConfigurationService in
    /// this namespace, not the interface name. Renaming the interface leaves the wire contract
    /// alone. Changing Name or Namespace changes it, and existing clients and proxies stop
    /// matching.
    /// </summary>
    [ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices", Name = "ESConfigurationService")]
    [EnterpriseService("ESConfigurationService")]
    public interface IConfigurationService
    {
        /// <summary>
        /// Each operation name defaults to its method name. Renaming a method breaks clients.
        /// Adding an overload with the same name needs a distinct OperationContract Name, because
        /// WCF rejects duplicate operation names in one contract.
        /// </summary>
        [OperationContract]
        PingResponse Ping(string token);

        /// <summary>
        /// Paging here uses startRowIndex and maximumRows. That differs from the pageIndex and
        /// pageSize pair the other paged operations take, so values from one style can't be reused
        /// in the other unchanged.
        /// </summary>
        [OperationContract]
        EventListLog GetLog(int priorityFilter, int startRowIndex, int maximumRows);

        /// <summary>
        /// Loads a file system structure
        /// </summary>
        [OperationContract]
        List<Win32Item> GetWin32Items(Win32Item parent, List<string> includeServerNames, string srcPattern = null, bool includeFiles = false);

        /// <summary>
        /// Saves the resource content to the database. 
        /// On an update operation provide with "data" as null value. 
        /// 
        /// === Insert ===
        /// For an insert operation provide with an id value of "0", the generated ID is returned from the operation
        /// To update the bytes array use "UpdateResourceContentBytes" method
        /// 
        /// === Update ===
        /// For an update operation provide with the existed ID, the update operation is commited.
        /// To update the bytes array use "UpdateResourceContentBytes" method
        /// 
        /// If the dto contains an id value that does not exist - The operation fails
        /// </summary>
        /// <returns>positive result: on success insert, negative result: failed to insert, on update the same id as the input</returns>
        [OperationContract]
        int SaveResourceContent(ResourceContentDto dto);

        /// <summary>
        /// Uploads the byte array to the database table resource content bytes
        /// If the indicated id is not existed - The operation fails
        /// </summary>
        [OperationContract]
        void UpdateResourceContentBytes(int id, byte[] data);

        /// <summary>
        /// Deletes resource records
        /// </summary>
        [OperationContract]
        int DeleteResourceContent(List<int> id);

        /// <summary>
        /// Loads list of resource content records
        /// To retrieve the bytes array use "GetResourceContentBytes" method
        /// </summary>
        [OperationContract]
        List<ResourceContentDto> GetResourceContents();

        /// <summary>
        /// Loads bytes of a resource content record
        /// </summary>
        [OperationContract]
        byte[] GetResourceContentBytes(int id);

        /// <summary>
        /// Creates a new alert
        /// </summary>
        [OperationContract]
        int CreateAlert(AlertType type, EnterpriseUser producer, List<EnterpriseUser> recipients, List<Attachment> attachments);

        /// <summary>
        /// Loads a page of the alerts for a specified user
        /// </summary>
        /// <param name="all">select all available alerts or only the alerts in "need to be acted" status</param>
        /// <param name="filterTypes">if given won't return alerts not of the provided alerts. false: return all</param>
        [OperationContract]
        AlertCollection GetAlerts(EnterpriseUser user, int pageIndex, int pageSize, bool all = false, List<AlertType> filterTypes = null);
        /// <summary>
        /// User acted on alert (read/deleted). Set alert report state
        /// </summary>
        /// <param name="readOrUnread">true for read, false for unread</param>
        /// <param name="alertIDColl">list of alert IDs to change</param>
        /// <param name="who">enterprise user performing the mark as</param>
        [OperationContract]
        void MarkAs(bool readOrUnread, List<int> alertIDColl, EnterpriseUser who);
        /// <summary>
        /// Gets the list of alert attachments
        /// </summary>
        [OperationContract]
        List<Attachment> GetAttachments(int alertID);

        /// <summary>
        /// The UpgradeInvestigationResult returned here has the type that CheckUpgradeReport and
        /// Upgrade2012Database take as input. Callers are expected to pass the result of this check
        /// on to those operations.
        /// </summary>
        [OperationContract]
        UpgradeInvestigationResult CheckFor2012DataInConfigDatabase();

        /// <summary>
        /// app_Locations setting
        /// </summary>
        /// <returns>Is changed</returns>
        [OperationContract]
        bool RegisterAppLocation(List<AppLocation> appLoc,bool updateHyperionURL);

        /// <summary>
        /// This returns the list that RegisterAppLocation stores. Read it before registering, so
        /// the call can be made with the full intended set of locations.
        /// </summary>
        [OperationContract]
        List<AppLocation> GetRegisteredAppLocations();

        /// <summary>
        /// Retrieves the configuraiton database information
        /// </summary>
        [OperationContract]
        DbConnectionConfig GetConfigurationDbInfo();

        /// <summary>
        /// Called before upgrade data from 2012 version.
        /// Creates a new database needed for upgrade records from 2012 database
        /// </summary>
        [OperationContract]
        TaskToken CreateDatabase(DatabaseCreateTaskInput config);

        /// <summary>
        /// The return type is written with its full namespace. Shortening it to TaskProgressInfo
        /// could bind to a different type if another imported namespace declares one with that
        /// name. The TaskToken passed in is the one returned by task-starting operations such as
        /// CreateDatabase, ExportLogs, ImportJobs and Upgrade2012Database.
        /// </summary>
        [OperationContract]
        FenveTor.EnterpriseService.Contracts.DataContracts.Notifications.TaskProgressInfo GetTaskNotification(TaskToken query);

        /// <summary>
        /// Repeats a previous execution of a task
        /// Par example we can redo an export with the input specification of the old one
        /// </summary>
        /// <returns>Returns the new task token or default token if not done</returns>
        [OperationContract]
        TaskToken RepeatTaskExecution(TaskToken query, int requestedByUserID);

        /// <summary>
        /// Called periodically from the config service timer. 
        /// Detects any aborted tasks that were running but not terminated due to unexpected terminatehs 
        /// and terminates them in the system/
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DetectAbortedTasks();

        /// <summary>
        /// Retrieves a history of task execution that matches an input code
        /// For example:
        /// ExportProfiles_fe097fdb_df14_43bb_af85_2886c089c392 can return an history of task token Ids
        /// </summary>
        [OperationContract]
        List<ExecutionHistoryDto> GetHistoryByJobInputCode(string taskInputCode);

        /// <summary>
        /// WCF uses parameter names as message element names, so renaming any parameter here breaks
        /// clients built against the current contract. The Like and Exact pairs are separate
        /// filters. requestedAfter is nullable, so callers may leave the time filter unset. Paging
        /// uses pageIndex and pageSize, the same pair GetAlerts, GetWorkItemLogs and
        /// GetAuditRecords use.
        /// </summary>
        [OperationContract]
        TaskProgressCollection GetNotifications(DateTime? requestedAfter,
            string jobInputCodeLike, string jobInputCodeExact, string initiatedByLike, string initiatedByExact, string initiatedFromExact,
            List<TaskExecutionStatus> statusFilter,
            int pageIndex, int pageSize);

        /// <summary>
        /// Connects to a given sql instance to retrieve list of available databases
        /// </summary>
        [OperationContract]
        List<DatabaseInfo> GetAllSqlDatabase(DbConnectionSpecification config);

        /// <summary>
        /// Validates a given sql instance to match a point of connection
        /// </summary>
        [OperationContract]
        DbValidationResponse ValidateDatabaseConfiguration(DbConnectionSpecification configDefinition);

        /// <summary>
        /// Retrieves logs for a given work item starting perticular page result and returns a list of logs. 
        /// the cout of stored logs is limited to 2000 items
        /// </summary>
        [OperationContract]
        WorkItemStatistics GetWorkItemLogs(string execID, WorkItemStatus? filter, bool loadErrorStatistics, /*Paging:*/int pageIndex, int pageSize);

        /// <summary>
        /// Exports Logs into an CSV formatted file
        /// </summary>
        [OperationContract]
        TaskToken ExportLogs(LogExportInput exportInput);
        /// <summary>
        /// Exports Audit Trail Records into an CSV formatted file
        /// </summary>
        [OperationContract]
        TaskToken ExportAuditTrailRecords(AuditExportInput exportInput);
        /// <summary>
        /// Runs a debuggin routine for notifications 
        /// </summary>
        [OperationContract]
        TaskToken RunNotificationDebugTask(NotificationDebuggingTaskInput input);

        /// <summary>
        /// This runs as a task: it returns a TaskToken at once. Progress is read through
        /// GetTaskNotification, and a run can be stopped with CancelTaskExecution or rerun with
        /// RepeatTaskExecution.
        /// </summary>
        [OperationContract]
        TaskToken ImportJobs(JobsImportInput input);

        /// <summary>
        /// Loads a list of performance measure that were accomulated during the work item execution in Application Producer, Redaction, etc
        /// </summary>
        [OperationContract]
        List<PerfMeasure> GetPerformanceMeasures(string execID);

        /// <summary>
        /// Issues a task cancel request
        /// </summary>
        [OperationContract]
        void CancelTaskExecution(TaskToken token, int requestedByUserID);

        /// <summary>
        /// Retrieve a filtered list of audit records
        /// </summary>
        [OperationContract]
        IList<AuditRecord> GetAuditRecords(int pageIndex,
            int pageSize,
            string objectId,
            string action,
            string userName,
            string userFullName,
            string objectName,
            DateTime? actionStartDate,
            DateTime? actionEndDate,
            string context,
            string repositoryName,
            List<AuditRecordOrderDefinition> sorts,
            out int totalCount);

        /// <summary>
        /// Stores a series of audit record items into the database
        /// </summary>
        [OperationContract]
        void Audit(List<AuditRecord> action);

        /// <summary>
        /// Send an e-mail message
        /// </summary>
        [OperationContract]
        void SendMailMessage(List<String> to, List<String> cc, List<String> bcc, string subject, string body, bool isHtml, List<System.Net.Mail.Attachment> attachments);

        /// <summary>
        /// Deletes all log records in the nss_logs table before 24 hours ago (the current date-time as returned from SQL server)
        /// </summary>
        [OperationContract]
        bool DeleteLogsBefore();

        /// <summary>
        /// Calls the stored procedure pr_check_2012_upgrade_report to get the latest report.
        /// 
        /// If the data upgrade status configuraion is "HoldOffUpgrade", the operation returns null without performing any OPs
        /// </summary>
        [OperationContract]
        Upgrade2012ReportDto CheckUpgradeReport(UpgradeInvestigationResult config);

        /// <summary>
        /// Called by Upgrade2012 command line, performing the actual update of the 2012 database and loading it into the 2014 schema
        /// </summary>
        [OperationContract]
        TaskToken Upgrade2012Database(UpgradeInvestigationResult config);

        /// <summary>
        /// Get the upgrade report for the 2012 database
        /// </summary>
        [OperationContract]
        UpgradeV2012Report GetUpgrade2012Report(TaskToken token);

        /// <summary>
        /// "An option to purge the 2012 data tables if an upgrade occurs after the upgrade report has been produced. 
        /// In the event that someone decides not to perform the upgrade 
        /// after an upgrade report has been generated, 
        /// the 2012 tables will be left behind as a reminder that this data was not fully upgraded. 
        /// It might be necessary in those cases to delete those 2012 tables at a later date.
        /// For example,
        /// a customer may choose not to perform the upgrade 
        /// because they want a clean start. Half-way data upgrades 
        /// create a headache for some projects 
        /// because the customers still need the 2012 data and have to perform the upgrade. 
        /// Giving them a clean tool that they can use is ideal.
        /// </summary>
        [OperationContract]
        Boolean Delete2012Tables();

        /// <summary>
        /// This returns the DataPurgeSpecification that SaveDataPurgeConfiguration stores. It does
        /// not start a purge; ExecutePurgeTask does.
        /// </summary>
        [OperationContract]
        DataPurgeSpecification GetDataPurgeConfiguration();

        /// <summary>
        /// The EnterpriseUser is sent together with the specification. Callers must supply the user
        /// making the change, not only the settings.
        /// </summary>
        [OperationContract]
        void SaveDataPurgeConfiguration(DataPurgeSpecification dps, EnterpriseUser user);

        /// <summary>
        /// The parameter is spelled RequestedByUserID here, while CancelTaskExecution and
        /// RepeatTaskExecution use requestedByUserID. Because the name is part of the message,
        /// changing its casing changes the contract, so leave it as it is.
        /// ExecuteImportedPortaPackagePurgeTask has the same spelling.
        /// </summary>
        [OperationContract]
        TaskToken ExecutePurgeTask(int RequestedByUserID);

        /// <summary>
        /// This returns a TaskToken, like the other import and export operations. The history
        /// example on GetHistoryByJobInputCode shows a task input code beginning with
        /// ExportProfiles, so earlier runs can be found by that prefix.
        /// </summary>
        [OperationContract]
        TaskToken ExportProfiles(ProfilesExportInput input);

        /// <summary>
        /// Import also runs as a task. Its outcome comes from polling the returned token, not from
        /// this call's return.
        /// </summary>
        [OperationContract]
        TaskToken ImportProfiles(ProfilesImportInput input);

        /// <summary>
        /// Get a list of lookup tables names, defined in a configuration file
        /// </summary>
        [OperationContract]
        List<string> GetLookupTables();

        /// <summary>
        /// Get the toggle list by an input list of toggle names
        /// </summary>
        [OperationContract]
        List<ToggleData> GetToggles(List<string> toggleNames);

        /// <summary>
        /// Delete previous exported portal package from the shared drive location
        /// </summary>
        [OperationContract]
        TaskToken ExecuteImportedPortaPackagePurgeTask(int RequestedByUserID);

        /// <summary>
        /// Get the imported portal package configuration 
        /// </summary>
        [OperationContract]
        ImportPackage GetImportedPortalPackagePurgeConfiguration();

        /// <summary>
        /// Get the web access servers from the registration table
        /// </summary>
        /// <returns>A collection of URL servers</returns>
        [OperationContract]
        List<String> GetWebAccessServers();

        /// <summary>
        /// Register a web access server
        /// </summary>
        [OperationContract]
        void RegisterWebAccessServer(string serverUrl, string serverDesc);

        /// <summary>
        /// Unregistered a web access server if exists
        /// </summary>
        [OperationContract]
        void UnregisterWebAccessServer(string serverUrl);

        /// <summary>
        /// Layer translation import is task-based too. Track it with GetTaskNotification and the
        /// token returned here.
        /// </summary>
        [OperationContract]
        TaskToken ImportLayerTranslations(LayerTranslationsImportInput input);

        /// <summary>
        /// Retrieves PDFTron Viewer Settings
        /// </summary>
        [OperationContract]
        PdfTronViewerSettings GetPdfTronViewerSettings();

        /// <summary>
        /// Saves PDFTron viewer settings across the entire system -- some of them are stored in the database
        /// and not all of them are used by the system. Those settings that are useless are determined by the
        /// RemoveFromManage and UserBased flags from the viewer profile
        /// </summary>
        [OperationContract]
        void SetPdfTronViewerSettings(PdfTronViewerSettings settings);
    }
}
