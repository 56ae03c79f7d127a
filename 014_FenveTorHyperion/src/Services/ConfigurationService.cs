/*
 * Publishes configuration operations as a WCF service: a handful of calls are relayed, and the
 * rest throw. A relaying method asks the base class for a context through GetClientContract. It
 * then calls the same-named operation on context.Client with its own arguments unchanged and
 * returns that result from inside the using block. The context is therefore disposed after the
 * call, whether it returns or throws. The class declares no fields and needs no call order.
 * Operations with no relay throw NotSupportedException or NotImplementedException, which a WCF
 * client receives as a fault rather than a result.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Activation;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.ResourceContents;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Hyperion.Services.Inspectors;

namespace FenveTor.Hyperion.Services
{
    /// <summary>
    /// Required means activation fails unless the host enables ASP.NET compatibility, so every
    /// operation below always runs inside the ASP.NET request pipeline with HttpContext.Current
    /// available.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class ConfigurationService : ServiceBase<IConfigurationService>, IConfigurationService
    {
        [ServiceOperationBehavior(true)]
        public PingResponse Ping(string token)
        {
            // Each call asks ServiceBase for its own context, and the using block disposes it even
            // when the client call throws, so no context is left open after the request returns.
            using (var context = GetClientContract())
            {
                // The token and the PingResponse pass through untouched; this method adds no
                // checking of its own.
                return context.Client.Ping(token);
            }
        }

        [ServiceOperationBehavior(true)]
        public WorkItemStatistics GetWorkItemLogs(string execID, WorkItemStatus? filter, bool loadErrorStatistics, int pageIndex, int pageSize)
        {
            using (var context = GetClientContract())
            {
                // Paging and filtering are left to the client: pageIndex, pageSize, a null filter
                // and loadErrorStatistics all reach it exactly as received, so their valid ranges
                // and meaning are whatever that operation applies.
                return context.Client.GetWorkItemLogs(execID, filter, loadErrorStatistics, pageIndex, pageSize);
            }
        }

        [ServiceOperationBehavior(true)]       
        public List<AppLocation> GetRegisteredAppLocations()
        {
            using (var context = GetClientContract())
            {
                // Same relay with no arguments; the list is returned as the client produces it,
                // with nothing added, removed or sorted here.
                return context.Client.GetRegisteredAppLocations();
            }
        }

        [ServiceOperationBehavior(true)]
        public TaskProgressInfo GetTaskNotification(TaskToken query)
        {
            using (var context = GetClientContract())
            {
                // The TaskToken is forwarded as given, so resolving which task it names, and what
                // to report for an unknown token, is up to the client call.
                return context.Client.GetTaskNotification(query);
            }
        }

        /// <summary>
        /// Every operation from here through DeleteLogsBefore throws NotSupportedException on each
        /// call, whatever the arguments, so none of them read or change any state.
        /// </summary>
        public EventListLog GetLog(int priorityFilter, int startRowIndex, int maximumRows)
        {
            throw new NotSupportedException();
        }

        public int CreateAlert(AlertType type, EnterpriseUser producer, List<EnterpriseUser> recipients, List<Attachment> attachments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The defaults all = false and filterTypes = null apply only when the method is called
        /// through a ConfigurationService reference; calls made through IConfigurationService take
        /// whatever defaults the interface declares.
        /// </summary>
        public AlertCollection GetAlerts(EnterpriseUser user, int pageIndex, int pageSize, bool all = false, List<AlertType> filterTypes = null)
        {
           throw new NotSupportedException();
        }

        public void MarkAs(bool readOrUnread, List<int> alertIDColl, EnterpriseUser who)
        {
           throw new NotSupportedException();
        }

        public List<Attachment> GetAttachments(int alertID)
        {
            throw new NotSupportedException();
        }

        public bool RegisterAppLocation(List<AppLocation> appLoc, bool updateHyperionURL)
        {
            throw new NotSupportedException();
        }

        public DbConnectionConfig GetConfigurationDbInfo()
        {
            throw new NotSupportedException();
        }

        public TaskToken CreateDatabase(DatabaseCreateTaskInput config)
        {
            throw new NotSupportedException();
        }

        public TaskToken RepeatTaskExecution(TaskToken query, int byUserID)
        {
            throw new NotSupportedException();
        }

        public void DetectAbortedTasks()
        {
            throw new NotSupportedException();
        }

        public List<ExecutionHistoryDto> GetHistoryByJobInputCode(string taskInputCode)
        {
            throw new NotSupportedException();
        }

        public TaskProgressCollection GetNotifications(DateTime? requestedAfter, string jobInputCodeLike, string jobInputCodeExact, string initiatedByLike,
            string initiatedByExact, string initiatedFromExact, List<TaskExecutionStatus> statusFilter, int pageIndex, int pageSize)
        {
            throw new NotSupportedException();
        }

        public List<DatabaseInfo> GetAllSqlDatabase(DbConnectionSpecification config)
        {
            throw new NotSupportedException();
        }

        public DbValidationResponse ValidateDatabaseConfiguration(DbConnectionSpecification configDefinition)
        {
            throw new NotSupportedException();
        }

        public TaskToken RunNotificationDebugTask(NotificationDebuggingTaskInput input)
        {
            throw new NotSupportedException();
        }

        public TaskToken ExportLogs(LogExportInput exportInput)
        {
            throw new NotSupportedException();
        }

        public TaskToken ExportAuditTrailRecords(AuditExportInput exportInput)
        {
            throw new NotSupportedException();
        }

        public List<PerfMeasure> GetPerformanceMeasures(string execID)
        {
            throw new NotSupportedException();
        }

        public void CancelTaskExecution(TaskToken token, int requestedByID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// C# requires totalCount to be set on each path that returns normally; a path that ends by
        /// throwing, as this one does, needs no assignment.
        /// </summary>
        public IList<AuditRecord> GetAuditRecords(int pageIndex, int pageSize, string objectId, string action, string userName, string userFullName, 
            string objectName, DateTime? actionStartDate, DateTime? actionEndDate, string context, string repositoryName, 
            List<AuditRecordOrderDefinition> sorts, out int totalCount)
        {
            throw new NotSupportedException();
        }

        public void Audit(List<AuditRecord> records)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The attachment list is spelled out as System.Net.Mail.Attachment because that namespace
        /// is not imported; the plain name Attachment used by CreateAlert and GetAttachments
        /// resolves to a type from the imported contract namespaces instead.
        /// </summary>
        public void SendMailMessage(List<string> to, List<string> cc, List<string> bcc, string subject, string body, bool isHtml, List<System.Net.Mail.Attachment> attachments)
        {
            throw new NotSupportedException();
        }

        public bool DeleteLogsBefore()
        {
            throw new NotSupportedException();
        }

        public List<Win32Item> GetWin32Items(Win32Item parent, List<string> includeServerNames, string srcPattern = null, bool includeFiles = false)
        {
            throw new NotImplementedException();
        }

        public int SaveResourceContent(ResourceContentDto dto)
        {
            throw new NotImplementedException();
        }

        public int DeleteResourceContent(List<int> id)
        {
            throw new NotImplementedException();
        }

        public List<ResourceContentDto> GetResourceContents()
        {
            throw new NotImplementedException();
        }

        public byte[] GetResourceContentBytes(int id)
        {
            throw new NotImplementedException();
        }

        public DataPurgeSpecification GetDataPurgeConfiguration()
        {
            throw new NotImplementedException();
        }

        public void SaveDataPurgeConfiguration(DataPurgeSpecification dps, EnterpriseUser user)
        {
            throw new NotImplementedException();
        }

        public TaskToken ExecutePurgeTask(int RequestedByUserID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The V2012 types are written from EnterpriseService onward with no using directive for
        /// them; C# resolves that partial name by searching the enclosing namespaces outward and
        /// finds it under FenveTor.
        /// </summary>
        public EnterpriseService.Contracts.DataContracts.V2012.UpgradeInvestigationResult CheckFor2012DataInConfigDatabase()
        {
            throw new NotImplementedException();
        }

        public EnterpriseService.Contracts.DataContracts.V2012.Upgrade2012ReportDto CheckUpgradeReport(EnterpriseService.Contracts.DataContracts.V2012.UpgradeInvestigationResult config)
        {
            throw new NotImplementedException();
        }

        public bool Delete2012Tables()
        {
            throw new NotImplementedException();
        }

        public EnterpriseService.Contracts.DataContracts.V2012.UpgradeV2012Report GetUpgrade2012Report(TaskToken token)
        {
            throw new NotImplementedException();
        }

        public TaskToken Upgrade2012Database(EnterpriseService.Contracts.DataContracts.V2012.UpgradeInvestigationResult Config)
        {
            throw new NotImplementedException();
        }

        public TaskToken ImportJobs(EnterpriseService.Contracts.DataContracts.Publishing.JobsImportInput input)
        {
            throw new NotImplementedException();
        }

        public void UpdateResourceContentBytes(int id, byte[] data)
        {
            throw new NotImplementedException();
        }

        public TaskToken ExportProfiles(ProfilesExportInput input)
        {
            throw new NotImplementedException();
        }

        public TaskToken ImportProfiles(ProfilesImportInput input)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// These relays follow the same open, call and dispose pattern as Ping but carry no
        /// ServiceOperationBehavior attribute, so whatever that attribute adds to an operation does
        /// not apply to them.
        /// </summary>
        public List<string> GetLookupTables()
        {
            using (var context = GetClientContract())
            {
                return context.Client.GetLookupTables();
            }
        }

        public List<ToggleData> GetToggles(List<string> toggleNames)
        {
            using (var context = GetClientContract())
            {
                // toggleNames is passed on as given, null or empty included, so the shape of the
                // reply for names the client does not know is decided there.
                return context.Client.GetToggles(toggleNames);
            }
        }

        public List<string> GetWebAccessServers()
        {
            using (var context = GetClientContract())
            {
                return context.Client.GetWebAccessServers();
            }
        }

        public void RegisterWebAccessServer(string serverUrl, string serverDesc)
        {
            using (var context = GetClientContract())
            {
                // Registration returns nothing, so a failure only shows up as an exception from
                // the client call, which leaves the using block after the context has been
                // disposed.
                context.Client.RegisterWebAccessServer(serverUrl, serverDesc);
            }
        }

        public void UnregisterWebAccessServer(string serverUrl)
        {
            using (var context = GetClientContract())
            {
                // serverUrl is handed over unchanged, with no trimming or case change here, so any
                // matching against registered entries is done by the client.
                context.Client.UnregisterWebAccessServer(serverUrl);
            }
        }

        public TaskToken ImportLayerTranslations(LayerTranslationsImportInput input)
        {
            throw new NotImplementedException();
        }

        public PdfTronViewerSettings GetPdfTronViewerSettings()
        {
            throw new NotImplementedException();
        }

        public void SetPdfTronViewerSettings(PdfTronViewerSettings settings)
        {
            throw new NotImplementedException();
        }

        public TaskToken ExecuteImportedPortaPackagePurgeTask(int RequestedByUserID)
        {
            throw new NotImplementedException();
        }

        public ImportPackage GetImportedPortalPackagePurgeConfiguration()
        {
            throw new NotImplementedException();
        }
    } 
}
