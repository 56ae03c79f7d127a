/*
 * Implements a per-call WCF configuration service that mostly forwards requests either to
 * data-access objects fetched from PersistanceHelper.GetDao on every call or to
 * TaskManagement.TaskExecution.Engine. The engine queues long-running work and returns a
 * TaskToken, which the client later passes to the notification, history, output and cancel
 * methods. Beyond forwarding, the service browses machines, their fixed drives (through WMI) and
 * folders, and reports server and database state in Ping. It also validates and creates the
 * configuration database, registers application locations, sends SMTP mail from stored settings,
 * and previews and queues migration of V2012 data. Cancel and repeat requests write an audit
 * record through Audit when a requesting user id is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.ServiceModel;
using System.ServiceProcess;

using FenveTor.Afx.Extensions.AppConfiguration;
using static FenveTor.EnterpriseService.Common.Supports.Nebula;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.ResourceContents;
using FenveTor.EnterpriseService.Contracts.DataContracts.SMTP;
using FenveTor.EnterpriseService.Contracts.DataContracts.V2012;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.EnterpriseService.Data.Alerts;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Data.LookupLists;
using FenveTor.EnterpriseService.Data.PersistentQueue;
using FenveTor.EnterpriseService.Data.ResourceContent;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.EnterpriseService.Data.UserPreferences;
using FenveTor.EnterpriseService.Properties;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.SignalR;
using FenveTor.EnterpriseService.Supports;
using FenveTor.EnterpriseService.Supports.V2012;
using FenveTor.EnterpriseService.TaskManagement.Tasks.V2012;
using FenveTor.Logging;
using FenveTor.Supports;

using Attachment = FenveTor.EnterpriseService.Contracts.DataContracts.Alerts.Attachment;
using TaskModel = FenveTor.EnterpriseService.Contracts.DataContracts;
using WcfServiceCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.Services.Configuration
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public sealed partial class ConfigurationService : EnterpriseServiceBase, IConfigurationService
    {
        /// <summary>
        /// Returns one level of a browse tree. With no parent, or a parent with a blank name, it
        /// returns the root list of machines. For a Machine parent it returns that machine's fixed
        /// drives. For a Drive or Directory parent it returns the subfolders and, when includeFiles
        /// is set, the files, both filtered by srcPattern when one is given. Any other Kind yields
        /// an empty list. Each item's Name is the path the client passes back as parent on the next
        /// call.
        /// </summary>
        public List<Win32Item> GetWin32Items(Win32Item parent, List<string> includeServerNames, string srcPattern = null, bool includeFiles = false)
        {
            List<Win32Item> winIL = new List<Win32Item>();

            if (parent == null || string.IsNullOrWhiteSpace(parent.Name))
            {
                // The local machine always comes first, so a requested server whose name equals it
                // is skipped by the duplicate check below.
                var localhost = MachineName.GetLocalMachineName();
                winIL.Add(new Win32Item() { DisplayName = localhost, Kind = Win32ItemKind.Machine, Name = string.Format(@"\\{0}", localhost) }); //include localhost

                if (includeServerNames != null && includeServerNames.Count > 0)
                {
                    foreach (var reqS in includeServerNames)
                    {
                        if (string.IsNullOrWhiteSpace(reqS))
                            continue;
                        // Requests are compared with the DisplayNames already added, ignoring
                        // case, and the comparison uses the raw request before any trimming or
                        // upper-casing.
                        if (winIL.Exists(p => p.DisplayName.Equals(reqS, StringComparison.OrdinalIgnoreCase)))
                            continue; //already added

                        var serverName = reqS;
                        // For a value such as "srv1\SQL01", IndexOf returns 4, so only "srv1" is
                        // kept. The > 1 test leaves a backslash at position 0 or 1 untouched.
                        if (serverName.IndexOf(@"\") > 1)
                        {
                            serverName = serverName.Substring(0, serverName.IndexOf(@"\"));
                        }

                        // Name becomes the UNC form, so "srv1" turns into "\\SRV1". DisplayName
                        // removes every backslash from that value and gives "SRV1".
                        serverName = string.Format(@"\\{0}", serverName.ToUpper());
                        winIL.Add(new Win32Item() { DisplayName = serverName.Replace(@"\", string.Empty).ToUpper(), Kind = Win32ItemKind.Machine, Name = serverName });
                    }
                }
                return winIL;
            }

            if (parent.Kind == Win32ItemKind.Machine)
            {
                // parent.Name holds a UNC machine name such as \\SRV1, which GetDrives uses both
                // for the WMI scope and as the prefix of each drive path.
                foreach (var d in GetDrives(parent.Name))
                    winIL.Add(d);
            }
            else if (parent.Kind == Win32ItemKind.Drive || parent.Kind == Win32ItemKind.Directory)
            {
                // A trailing backslash is appended so that a drive Name like \\SRV1\C$ lists the
                // root of the share. Directory Names come back from GetDirectories as full paths
                // and extend the same way on the next level.
                var rootDir = string.Format(@"{0}\", parent.Name);
                // Without srcPattern all subfolders are listed; with it, only matching names are
                // listed. Nothing is caught here, so IO and access exceptions from Directory reach
                // the caller.
                foreach (string dir in string.IsNullOrWhiteSpace(srcPattern) ? Directory.GetDirectories(rootDir) : Directory.GetDirectories(rootDir, srcPattern))
                    winIL.Add(new Win32Item() { DisplayName = Path.GetFileName(dir), Name = dir, Kind = Win32ItemKind.Directory });

                if (includeFiles)
                    foreach (string file in string.IsNullOrWhiteSpace(srcPattern) ? Directory.GetFiles(rootDir) : Directory.GetFiles(rootDir, srcPattern))
                        winIL.Add(new Win32Item() { DisplayName = Path.GetFileName(file), Name = file, Kind = Win32ItemKind.File });
            }

            return winIL;
        }

        /// <summary>
        /// Queries WMI on the given machine for logical disks with drive type 3 (local fixed disks)
        /// and turns each one into an administrative-share path. For example, machine \\SRV1 with
        /// drive "C:" gives Name \\SRV1\C$ and DisplayName "C:".
        /// </summary>
        private static List<Win32Item> GetDrives(string machineName)
        {
            var winIL = new List<Win32Item>();

            try
            {
                // machineName must already carry the leading \\, so the scope reads like
                // \\SRV1\root\cimv2.
                var scope = new ManagementScope(string.Format(@"{0}\root\cimv2", machineName));
                var q = new ObjectQuery("SELECT NAME, SIZE, FREESPACE FROM WIN32_LOGICALDISK WHERE DRIVETYPE=3");
                var driveSearcher = new ManagementObjectSearcher(scope, q);
                // Connection and permission failures surface here or while the results are
                // enumerated, and are handled by the catch blocks below.
                var resultCollection = driveSearcher.Get();

                foreach (ManagementObject queryObj in resultCollection)
                {
                    var drive = queryObj["Name"] as string;
                    winIL.Add(new Win32Item() { Name = string.Format(@"{0}\{1}$", machineName, drive.Replace(":", string.Empty)), DisplayName = drive, Kind = Win32ItemKind.Drive });
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // An access failure reaches the caller as a single placeholder item flagged
                // Invalid, with the error text as its DisplayName. The random Guid gives it a
                // unique Name that cannot match a real path.
                winIL.Add(new Win32Item() { Invalid = true, Name = Guid.NewGuid().ToString("N"), DisplayName = ex.Message, Kind = Win32ItemKind.Drive });
                LogFacade.WriteError(ex, LogCategory.System);
            }
            catch (Exception ex)
            {
                // Any other failure is only logged, and the method returns the drives collected
                // before the failure, possibly none.
                LogFacade.WriteError(ex, LogCategory.System);
            }

            return winIL;
        }

        #region IResourceContent members
        /// <summary>
        /// The resource-content members forward straight to DbResourceContentDao. The service keeps
        /// no state between calls, so the DAO is fetched again each time.
        /// </summary>
        public int SaveResourceContent(ResourceContentDto dto)
        {
            return PersistanceHelper.GetDao<DbResourceContentDao>().Save(dto);
        }

        public int DeleteResourceContent(List<int> id)
        {
            return PersistanceHelper.GetDao<DbResourceContentDao>().Delete(id);
        }

        public List<ResourceContentDto> GetResourceContents()
        {
            return PersistanceHelper.GetDao<DbResourceContentDao>().GetAll();
        }

        /// <summary>
        /// Content bytes are read and replaced separately from the metadata list that
        /// GetResourceContents returns.
        /// </summary>
        public byte[] GetResourceContentBytes(int id)
        {
            return PersistanceHelper.GetDao<DbResourceContentDao>().GetContent(id);
        }

        public void UpdateResourceContentBytes(int id, byte[] data)
        {
            PersistanceHelper.GetDao<DbResourceContentDao>().UpdateContent(id, data);
        }
        #endregion

        public PingResponse Ping(string clientToken)
        {
            PingResponse response = new PingResponse()
            {
                ESProcessOwnerAccount = string.Format(@"{0}\{1}", Environment.UserDomainName, Environment.UserName),
                ServerTime = DateTime.UtcNow,
                MachineName = MachineName.GetLocalMachineName(),
                ClientToken = clientToken,
                IsPrimaryES = false,
                PrimaryES = ""
            };

            // With no stored DbConnectionConfig, the else branch reports this server as primary
            // and leaves DatabaseState unset.
            response.DatabaseConfigured = AppConfigManager.HasConfiguration<DbConnectionConfig>(null);
            if (response.DatabaseConfigured)
            {
                // GetConfigurationDbInfo tests connection access, so when a valid configuration is
                // stored, each Ping includes a database round trip.
                response.DatabaseState = GetConfigurationDbInfo();

                // Only the primary host reports a SignalR URL, built from the local machine name
                // and the configured SignalR port. A secondary instead reports the primary's name
                // from the catalog and leaves SignalRUrl unset.
                if (WcfServiceCatalog.Wcf.Catalog.IsCurrentAppDomainIsWCFHostAndPrimaryEnterpriseServer)
                {
                    response.IsPrimaryES = true;
                    response.PrimaryES = MachineName.GetLocalMachineName();
                    response.SignalRUrl = HostingManager.GetHostingUrl(MachineName.GetLocalMachineName(), AppSettingsReader.SignalRPort);
                }
                else
                {
                    response.IsPrimaryES = false;
                    response.PrimaryES = WcfServiceCatalog.Wcf.Catalog.GetPrimayWcfServerName();
                }
            }
            else
            {
                response.IsPrimaryES = true;
                response.PrimaryES = MachineName.GetLocalMachineName();
            }
            return response;
        }

        public bool DeleteLogsBefore()
        {
            return Logging.BCEvents.DeleteLogsBefore();
        }

        /// <summary>
        /// Copies one page of engine events into the contract types field by field. ActualCount is
        /// passed through unchanged alongside the copied items.
        /// </summary>
        public EventListLog GetLog(int priorityFilter, int startRowIndex, int maximumRows)
        {
            Logging.BCEvents.EventList evs = Logging.BCEvents.GetLog(priorityFilter, startRowIndex, maximumRows);
            EventListLog result = new EventListLog();
            result.ActualCount = evs.ActualCount;
            foreach (var e in evs.Items)
            {
                var rec = new EventRecordLog()
                {
                    Timestamp = e.Timestamp,
                    Source = e.Source,
                    InstanceID = e.InstanceID,
                    Message = e.Message,
                    UserName = e.UserName,
                    EventType = e.EventType
                };
                result.Items.Add(rec);
            }
            return result;
        }

        public int CreateAlert(AlertType type, EnterpriseUser producer, List<EnterpriseUser> recipients, List<Attachment> attachments)
        {
            // The alert is stored first and then reloaded by its new id, so the object pushed over
            // SignalR is the persisted record. The id returned is the one the DAO assigned.
            var dao = PersistanceHelper.GetDao<DbAlertDao>();
            var alertID = dao.CreateAlert(type, producer, recipients, attachments);
            var alertObj = dao.Load(alertID);

            //Attempt to notify each user via signalR if he is online
            ServerUtility.SignalR.HyperionChannel.Connector.SendAlert(alertObj, recipients, false);

            return alertID;
        }

        public AlertCollection GetAlerts(EnterpriseUser user, int pageIndex, int pageSize, bool all = false, List<AlertType> filterTypes = null)
        {
            // The user, paging, all and filterTypes values are forwarded as given, and a fixed
            // true is added as the last DAO argument.
            return PersistanceHelper.GetDao<DbAlertDao>().GetAlerts(user, pageIndex, pageSize, all, filterTypes, true);
        }

        public void MarkAs(bool readOrUnread, List<int> alertIDColl, EnterpriseUser who)
        {
            PersistanceHelper.GetDao<DbAlertDao>().MarkAs(readOrUnread, alertIDColl, who);
        }

        public List<Attachment> GetAttachments(int alertID)
        {
            return PersistanceHelper.GetDao<DbAlertDao>().GetAttachments(alertID);
        }

        /// <summary>
        /// A null token returns null without touching the engine. The repeat is queued before any
        /// auditing. The audit record is written only for a positive user id, and its job code is
        /// looked up from the original token's ExecutionID, not from the new token.
        /// </summary>
        public TaskModel.TaskToken RepeatTaskExecution(TaskModel.TaskToken token, int requestedByUserID)
        {
            if (token == null)
                return null;

            TaskModel.TaskToken newToken = TaskManagement.TaskExecution.Engine.RepeatTaskExecution(token);
            if (requestedByUserID > 0) //Audit log
            {
                var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(requestedByUserID);
                var jobCode = PersistanceHelper.GetDao<DbPersistentQueueDao>().GetJobInputCodeByRequestID(token.ExecutionID);
                AuditRecord r = new AuditRecord(AuditActionType.Repeat, AuditApplication.Scheduler, user, jobCode, null, null);
                Audit(new List<AuditRecord>() { r });
            }

            return newToken;
        }

        public void DetectAbortedTasks()
        {
            TaskManagement.TaskExecution.Engine.DetectAbortedTasks();
        }

        /// <summary>
        /// Reports the stored database configuration after re-testing it. The defaults are an empty
        /// connection string, SqlServer, not valid, and CheckFTI true. Only a stored config marked
        /// IsValidDatabaseConfig is tested. The returned IsValidDatabaseConfig holds the live
        /// CheckConnectionAccess result, not the stored flag, and the database name found by the
        /// check is dropped.
        /// </summary>
        public DbConnectionConfig GetConfigurationDbInfo()
        {
            string connectionString = string.Empty;
            DbProviderCategory category = DbProviderCategory.SqlServer;
            bool validDBConfig = false;
            bool checkFTI = true;

            if (AppConfigManager.HasConfiguration<DbConnectionConfig>())
            {
                var config = AppConfigManager.GetConfiguration<DbConnectionConfig>();
                if (config.IsValidDatabaseConfig)
                {
                    connectionString = config.ConnectionString;
                    category = config.Provider;
                    string existingDBName = string.Empty;
                    validDBConfig = PersistanceHelper.CheckConnectionAccess(category, connectionString, out existingDBName);
                    // CheckFTI is copied only from a config marked valid; in every other case the
                    // default true is returned.
                    checkFTI = config.CheckFTI;
                }
            }

            return new DbConnectionConfig()
            {
                IsValidDatabaseConfig = validDBConfig,
                ConnectionString = connectionString,
                Provider = category,
                CheckFTI = checkFTI
            };
        }

        /// <summary>
        /// Database creation is queued with EnqueueVolatileRequest, whereas the export and import
        /// methods below use EnqueueExecutionRequest. The caller follows progress by passing the
        /// returned token to GetTaskNotification.
        /// </summary>
        public TaskModel.TaskToken CreateDatabase(DatabaseCreateTaskInput config)
        {
            return TaskManagement.TaskExecution.Engine.EnqueueVolatileRequest<TaskManagement.Tasks.SystemTasks.DatabaseCreationTask, DatabaseCreateTaskInput>(config);
        }

        public List<TaskModel.Notifications.ExecutionHistoryDto> GetHistoryByJobInputCode(string jobCode)
        {
            return TaskManagement.TaskExecution.Engine.GetHistoryByJobInputCode(jobCode);
        }

        public TaskModel.Notifications.TaskProgressInfo GetTaskNotification(TaskModel.TaskToken query)
        {
            return TaskManagement.TaskExecution.Engine.QueryNotification(query);
        }

        public TaskModel.Notifications.TaskProgressCollection GetNotifications(DateTime? requestedAfter, string jobInputCodeLike, string jobInputCodeExact, string initiatedByLike, string initiatedByExact, string initiatedFromExact, List<TaskExecutionStatus> statusFilter, int pageIndex, int pageSize)
        {
            return TaskManagement.TaskExecution.Engine.GetNotifications(requestedAfter, jobInputCodeLike, jobInputCodeExact, initiatedByLike, initiatedByExact, initiatedFromExact, statusFilter, pageIndex, pageSize);
        }

        public List<DatabaseInfo> GetAllSqlDatabase(DbConnectionSpecification config)
        {
            return TaskManagement.Tasks.SystemTasks.ConfigDbConstruction.DatabaseManager.GetManager(config).GetExistingDatabaseNames();
        }

        /// <summary>
        /// Checks a proposed database specification in stages: a connection test, then whether the
        /// named database already exists, then, for a new database only, its file paths. A failed
        /// connection returns at once with the error text. A path failure sets Valid back to false
        /// after it was set true.
        /// </summary>
        public DbValidationResponse ValidateDatabaseConfiguration(DbConnectionSpecification configDefinition)
        {
            var validationResponse = new DbValidationResponse() { Valid = false };
            string errMsg = string.Empty;

            // A request for full-text indexing is narrowed to the CheckFTI value of the stored
            // configuration. That value is true when nothing valid is stored, so the request is
            // only switched off when a valid stored config has CheckFTI off. The caller's
            // specification object is modified in place.
            if (configDefinition.NeedFTI)
            {
                var conConfig = GetConfigurationDbInfo();
                configDefinition.NeedFTI = conConfig.CheckFTI;
            }

            var mgr = TaskManagement.Tasks.SystemTasks.ConfigDbConstruction.DatabaseManager.GetManager(configDefinition);

            if (!mgr.TestConnectionString(out errMsg))
            {
                validationResponse.ErrorMessage = errMsg;
                validationResponse.Valid = false;
                return validationResponse;
            }

            // Names are compared ignoring case, so a requested "Config" counts as an existing
            // "CONFIG". PrimaryPathForExistingDatabase is always left empty.
            var existingDB = mgr.GetExistingDatabaseNames().Select(p => p.DatabaseName);

            if (existingDB != null)
            {
                var dbName = configDefinition.DatabaseName.ToLower();
                validationResponse.IsExistingDatabase = existingDB.FirstOrDefault(p => p.ToLower().Equals(dbName, StringComparison.OrdinalIgnoreCase)) != null;
                validationResponse.PrimaryPathForExistingDatabase = string.Empty;
            }

            validationResponse.ErrorMessage = string.Empty;
            validationResponse.Valid = true;

            // An existing database is reused, so its paths are not checked. For a new one, the
            // invalidPath text reported by the manager becomes part of the error message.
            if (!validationResponse.IsExistingDatabase)
            {

                string invalidPath = string.Empty;
                if (mgr.ValidateDatabasePaths(configDefinition, out invalidPath) == false)
                {
                    validationResponse.ErrorMessage = string.Format("Invalid path: {0}", invalidPath);
                    validationResponse.Valid = false;
                }
            }

            return validationResponse;
        }

        /// <summary>
        /// Queues the same DatabaseCreationTask with the same input type as CreateDatabase.
        /// </summary>
        public TaskModel.TaskToken CreateADConfig(DatabaseCreateTaskInput config)
        {
            return TaskManagement.TaskExecution.Engine.EnqueueVolatileRequest<TaskManagement.Tasks.SystemTasks.DatabaseCreationTask, DatabaseCreateTaskInput>(config);
        }

        /// <summary>
        /// Stores changed application locations and tells the caller whether a policy rescan is
        /// needed. A rescan is needed only when a ClientAccess URL is newly registered or has
        /// changed. If the settings DAO cannot be created, that exception is swallowed and an
        /// ApplicationException is thrown instead.
        /// </summary>
        public bool RegisterAppLocation(List<AppLocation> appLocs)
        {
            bool requiredPolicyRescan = false;
            DbSettingsDao dao = null;

            try
            {
                dao = PersistanceHelper.GetDao<DbSettingsDao>();
            }
            catch (Exception)
            {  
            }

            if (dao != null)
            {

                // Registered locations are read once before the loop. Two entries of the same
                // AppType in one call are therefore each compared with the stored state, not with
                // each other.
                var regAppLocColl = dao.GetAllRegisteredAppLocation();

                if (appLocs != null)
                {
                    foreach (var appLoc in appLocs)
                    {
                        if (appLoc != null)
                        {
                            // An Enterprise location is re-registered when none is stored or when
                            // the server (ignoring case), port or URL differs. This branch never
                            // sets requiredPolicyRescan.
                            if (appLoc.AppType == ApplicationType.Enterprise)
                            {
                                var registeredAppLoc = regAppLocColl.FirstOrDefault(p => p.AppType == ApplicationType.Enterprise);
                                if (registeredAppLoc == null || !registeredAppLoc.Server.Equals(appLoc.Server, StringComparison.OrdinalIgnoreCase) || registeredAppLoc.Port != appLoc.Port || registeredAppLoc.URL != appLoc.URL)
                                    dao.RegisterApplicationLocation(appLoc, true);
                            }

                            // A ClientAccess URL is skipped when it is blank or contains
                            // //localhost or one fixed host name, and every ClientAccess URL is
                            // skipped when Nebula.Custom.IsHosted is true. The URL is lower-cased
                            // before the Contains checks, so its case does not matter.
                            if (appLoc.AppType == ApplicationType.ClientAccess &&
                                !string.IsNullOrWhiteSpace(appLoc.URL) &&
                                !appLoc.URL.ToLower().Contains(@"//localhost") &&
                                !appLoc.URL.ToLower().Contains(@"daldeviktouch") &&
                                !Common.Supports.Nebula.Custom.IsHosted)//scenario when the explorer website is hosted on same machine as ES, but its security is configured poorly and /catalog/domaindefinitionfile.xml is not reachable
                            {
                                var registeredAppLoc = regAppLocColl.FirstOrDefault(p => p.AppType == ApplicationType.ClientAccess);
                                if (registeredAppLoc == null || !registeredAppLoc.URL.Equals(appLoc.URL, StringComparison.OrdinalIgnoreCase))
                                {
                                    dao.RegisterApplicationLocation(appLoc, true);
                                    requiredPolicyRescan = true;
                                }
                            }
                        }

                    }
                }
                // A null or empty appLocs with a working DAO reaches this line and returns false.
                return requiredPolicyRescan;
            }//end if (dao != null)
            // Reached only when the DAO could not be obtained.
            throw new ApplicationException("No configuration database defined.");
        }

        public List<AppLocation> GetRegisteredAppLocations()
        {
            var dao = PersistanceHelper.GetDao<DbSettingsDao>();
            return dao.GetAllRegisteredAppLocation();
        }

        public TaskModel.Notifications.WorkItemStatistics GetWorkItemLogs(string execID, TaskModel.Notifications.WorkItemStatus? filter, bool loadErrorStatistics, int pageIndex, int pageSize)
        {
            return TaskManagement.TaskExecution.Engine.GetWorkItemLogs(execID, filter, loadErrorStatistics, pageIndex, pageSize);
        }

        /// <summary>
        /// These export and import methods queue regular execution requests and return the token at
        /// once; the work itself runs later in the named system task.
        /// </summary>
        public TaskModel.TaskToken ExportLogs(LogExportInput exportInput)
        {
            return TaskManagement.TaskExecution.Engine.EnqueueExecutionRequest<TaskManagement.Tasks.SystemTasks.LogExportTask, LogExportInput>(exportInput);
        }

        public TaskModel.TaskToken ExportAuditTrailRecords(AuditExportInput exportInput)
        {
            return TaskManagement.TaskExecution.Engine.EnqueueExecutionRequest<TaskManagement.Tasks.SystemTasks.AuditExportTask, AuditExportInput>(exportInput);
        }

        public TaskModel.TaskToken ImportJobs(JobsImportInput input)
        {
            return TaskManagement.TaskExecution.Engine.EnqueueExecutionRequest<TaskManagement.Tasks.SystemTasks.ImportJobsTask, JobsImportInput>(input);
        }

        public TaskModel.TaskToken RunNotificationDebugTask(NotificationDebuggingTaskInput input)
        {
            return TaskManagement.TaskExecution.Engine.EnqueueExecutionRequest<TaskManagement.Tasks.SystemTasks.NotificationDebugTask, NotificationDebuggingTaskInput>(input);
        }

        public List<TaskModel.Notifications.PerfMeasure> GetPerformanceMeasures(string execID)
        {
            return TaskManagement.TaskExecution.Engine.GetPerformanceMeasures(execID);
        }

        /// <summary>
        /// Follows the same pattern as RepeatTaskExecution: a null token returns silently, the
        /// cancel is requested before auditing, and only a positive requestedByUserID produces an
        /// audit record.
        /// </summary>
        public void CancelTaskExecution(TaskModel.TaskToken token, int requestedByUserID)
        {
            if (token == null)
                return;

            TaskManagement.TaskExecution.Engine.CancelExecution(token);
            if (requestedByUserID > 0) //Audit log
            {
                var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(requestedByUserID);
                var jobCode = PersistanceHelper.GetDao<DbPersistentQueueDao>().GetJobInputCodeByRequestID(token.ExecutionID);
                AuditRecord r = new AuditRecord(AuditActionType.Cancel, AuditApplication.Scheduler, user, jobCode, null, null);
                Audit(new List<AuditRecord>() { r });
            }
        }

        #region IAuditTrail members
        public IList<AuditRecord> GetAuditRecords(int pageIndex, int pageSize,
            string objectId, string action, string userName, string userFullName,
            string objectName, DateTime? actionStartDate, DateTime? actionEndDate,
            string context, string repositoryName, List<AuditRecordOrderDefinition> sorts, out int totalCount)
        {
            // Paging, filters and sorts go straight to DbAuditTrailDao, which also sets
            // totalCount.
            return PersistanceHelper.GetDao<DbAuditTrailDao>().GetAuditRecords(pageIndex, pageSize, objectId, action, userName, userFullName, objectName, actionStartDate, actionEndDate, context, repositoryName, sorts, out totalCount);
        }

        /// <summary>
        /// Writes through the audit trail that PersistanceHelper supplies rather than through a
        /// DAO. The cancel and repeat methods above record their actions through this method.
        /// </summary>
        public void Audit(List<AuditRecord> records)
        {
            PersistanceHelper.GetAuditTrail().WriteRecords(records);
        }
        #endregion

        #region Personal Settings
        /// <summary>
        /// Reads a global setting keyed by the type name. A missing entry and a read error (which
        /// is logged) both yield a default DataPurgeSpecification, so this method does not return
        /// null.
        /// </summary>
        public DataPurgeSpecification GetDataPurgeConfiguration()
        {
            var settings = PersistanceHelper.GetDao<DbUserPreferencesDao>();
            try
            {
                var config = settings.GetGlobalSettings<DataPurgeSpecification>(typeof(DataPurgeSpecification).Name);
                if (config != null)
                {
                    return config;
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, LogCategory.System);
            }

            return new DataPurgeSpecification();
        }

        public void SaveDataPurgeConfiguration(DataPurgeSpecification dps, EnterpriseUser user)
        {
            var settings = PersistanceHelper.GetDao<DbUserPreferencesDao>();
            // Saves under the same key that GetDataPurgeConfiguration reads, together with the
            // saving user.
            settings.SaveGlobalSettings<DataPurgeSpecification>(typeof(DataPurgeSpecification).Name, user, dps);
        }

        /// <summary>
        /// Queues a DataPurgeTask with a fixed description, the Regular process model and
        /// UseSurrogateProcess off.
        /// </summary>
        public TaskModel.TaskToken ExecutePurgeTask(int RequestedByUserID)
        {
            var input = new DataPurgeTaskInput()
            {
                Description = "Purging old and obsolete data",
                Process = TaskModel.Tasks.ExecProcessModel.Regular,
                RequestedByUserID = RequestedByUserID,
                UseSurrogateProcess = false,
            };

            return TaskManagement.TaskExecution.Engine.EnqueueExecutionRequest<TaskManagement.Tasks.SystemTasks.DataPurgeTask, DataPurgeTaskInput>(input);
        }
        #endregion

        /// <summary>
        /// Sends one message using the SMTP settings stored under SmtpConfiguration.CONFIG_NAME.
        /// Missing settings throw InvalidOperationException before any client is created. The
        /// stored password is decrypted only to build the credential.
        /// </summary>
        public void SendMailMessage(List<string> to, List<string> cc, List<string> bcc, string subject, string body, bool isBodyHtml, List<System.Net.Mail.Attachment> attachments)
        {
            var configuration = PersistanceHelper.GetDao<DbUserPreferencesDao>().GetGlobalSettings<SmtpConfiguration>(SmtpConfiguration.CONFIG_NAME);
            if (configuration == null)
            {
                throw new InvalidOperationException(Resources.InvalidOperation_SmtpConfiguration);
            }

            using (var client = new SmtpClient(configuration.ServerName, configuration.Port))
            {
                //This line(sets MS Exchange to Basic.) get rid of smtp error: "Server responded with error message: 5.7.0 Must issue a STARTTLS command first"
                client.Credentials = new NetworkCredential(configuration.UserName, CryptoUtil.Decrypt(configuration.Password));
                client.EnableSsl = configuration.UseSSLTLS;
                // Timeout is in milliseconds, so a send that takes longer than 10 seconds fails.
                client.Timeout = 10000;

                using (MailMessage msg = new MailMessage())
                {
                    // Each address is parsed by MailAddress, so one malformed entry in to, cc or
                    // bcc throws FormatException and nothing is sent.
                    if (to != null)
                    {
                        to.ForEach((address) =>
                        {
                            msg.To.Add(new MailAddress(address));
                        });
                    }

                    if (cc != null)
                    {
                        cc.ForEach((address) =>
                        {
                            msg.CC.Add(new MailAddress(address));
                        });
                    }

                    if (bcc != null)
                    {
                        bcc.ForEach((address) =>
                        {
                            msg.Bcc.Add(new MailAddress(address));
                        });
                    }

                    msg.Subject = subject;
                    msg.IsBodyHtml = isBodyHtml;
                    //in case configuration.ReplyToAddress is empty, use configuration.FromAddress
                    msg.ReplyToList.Add(new MailAddress(string.IsNullOrEmpty(configuration.ReplyToAddress) ? configuration.FromAddress : configuration.ReplyToAddress));
                    // FromAddress must be a valid address because it is also the reply-to fallback
                    // above; FromName is only the display name.
                    msg.From = new MailAddress(configuration.FromAddress, configuration.FromName);
                    msg.Body = body;
                    // Attachments are added as given. Disposing msg at the end of its using block
                    // also disposes them, so the caller cannot reuse them after this call.
                    if (attachments != null)
                    {
                        attachments.ForEach((attachment) =>
                        {
                            msg.Attachments.Add(attachment);
                        });
                    }
                    // Send is synchronous, and SMTP failures propagate to the caller as
                    // exceptions.
                    client.Send(msg);
                }//end using MailMessage
            }//end using SmtpClient
        }

        /// <summary>
        /// Looks for V2012 data in two places, in order: the current configuration database, then a
        /// connection string read by RegistryHelper. The first match wins. When neither holds
        /// usable data, Possible is false.
        /// </summary>
        public UpgradeInvestigationResult CheckFor2012DataInConfigDatabase()
        {
            string connectionString = string.Empty;
            DbProviderCategory provider = DbProviderCategory.SqlServer;

            var foundInConfig = PersistanceHelper.GetDao<DbSettingsDao>().CheckFor2012DataInConfigDatabase();
            if (foundInConfig)
            {
                // CurrentConfigDb true tells the caller that the data lives in the database
                // already in use, and its connection details are filled in from the current spec.
                return new UpgradeInvestigationResult
                {
                    Possible = true,
                    CurrentConfigDb = true,
                    ConnectionString = PersistanceHelper.GetCurrentConfigDBSpec().ConnectionString,
                    Category = PersistanceHelper.GetCurrentConfigDBSpec().Provider
                };
            }

            // A connection string from the registry counts only when it is non-blank and
            // ConnectionHelper accepts it as valid for the provider.
            if (!foundInConfig && RegistryHelper.GetConfigurationDB(out connectionString, out provider) && !string.IsNullOrWhiteSpace(connectionString))
            {
                string errMsg;
                if (ConnectionHelper.IsValidConnectionString(connectionString, provider, out errMsg))
                {
                    return new UpgradeInvestigationResult
                    {
                        Possible = true,
                        CurrentConfigDb = false,
                        ConnectionString = connectionString,
                        Category = provider
                    };
                }
            }

            return new UpgradeInvestigationResult { Possible = false, CurrentConfigDb = false };
        }

        /// <summary>
        /// Builds a preview of what a V2012 upgrade would import, without changing any data. Layout
        /// starts Invalid and becomes importable only when layout XML was extracted. Repositories
        /// already in config.ExistingRepositories are left out. Sync and publish jobs are listed
        /// with Import off when they are disabled or conflict with an existing publishing
        /// configuration. DataExistsForImport becomes true once anything is listed.
        /// </summary>
        public Upgrade2012ReportDto CheckUpgradeReport(UpgradeInvestigationResult config)
        {
            var existingPublishings = WcfServiceCatalog.Wcf.Catalog.GetService<IPublishingConfigurationService>().GetConfigurations(false);

            // A null list is replaced with an empty one so the Exists checks below can run; this
            // modifies the caller's config.
            if (config.ExistingRepositories == null)
                config.ExistingRepositories = new List<RepositoryDescriptor>();

            var dto = new Upgrade2012ReportDto();
            dto.Layout.Invalid = true;

            Upgrade12Bundle extractionBundle = V2012XmlHelper.Extract(config);
            if (extractionBundle != null)
            {
                if (extractionBundle.Repositories != null && extractionBundle.Repositories.Count > 0)
                {
                    foreach (var repo in extractionBundle.Repositories)
                    {
                        // Repository names are matched ignoring case. New repositories are listed
                        // with Import false, and MachineName shows their connection string with
                        // the password removed.
                        if (!config.ExistingRepositories.Exists(p => p.Name.Equals(repo.Repository, StringComparison.OrdinalIgnoreCase)))
                        {
                            dto.Repositories.Add(new ReportUnit()
                            {
                                Invalid = false,
                                DisplayName = repo.Repository,
                                Import = false,
                                MachineName = repo.ConnectionString.GetConnectionStringWithoutPassword()
                            });

                            dto.DataExistsForImport = true;
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(extractionBundle.LayoutXml))
                {
                    dto.Layout.Invalid = false;
                    dto.Layout.Import = true;
                    dto.Layout.DisplayName = string.Empty;
                    dto.DataExistsForImport = true;
                }

                if (extractionBundle.Syncs != null)
                {
                    foreach (var syn in extractionBundle.Syncs)
                    {
                        bool importing = !syn.Options.IsJobDisabled;
                        bool duplicateDisplayNames = false;
                        // A sync job conflicts only through its display name, ignoring case. For
                        // example, an enabled sync named "Nightly" with an existing publishing
                        // named "NIGHTLY" is listed with DisplayNameConflictsWith2013 true and
                        // Import false.
                        if (existingPublishings.FirstOrDefault(p => p.DisplayName.Equals(syn.Options.DisplayName, StringComparison.OrdinalIgnoreCase)) != null)
                        {
                            duplicateDisplayNames = true;
                            importing = false;
                        }

                        dto.SyncJobs.Add(new ReportUnit()
                        {
                            DisplayNameConflictsWith2013 = duplicateDisplayNames,
                            DisplayName = string.Format(@"{0}", syn.Options.DisplayName),
                            MachineName = syn.MachineName,
                            JobCode = syn.Options.JobCode,
                            Import = importing,
                            Invalid = false
                        });
                        dto.DataExistsForImport = true;
                    }
                }

                if (extractionBundle.PublishJobs != null)
                {
                    foreach (var pub in extractionBundle.PublishJobs)
                    {
                        bool importing = !pub.IsDisabled;
                        bool duplicateDisplayNames = false;
                        // A publish job also conflicts when its JobCode equals an existing
                        // publishing's Name. Either kind of conflict sets the same
                        // DisplayNameConflictsWith2013 flag.
                        if (existingPublishings.FirstOrDefault(p => p.DisplayName.Equals(pub.DisplayName, StringComparison.OrdinalIgnoreCase) || p.Name.Equals(pub.JobCode, StringComparison.OrdinalIgnoreCase)) != null)
                        {
                            duplicateDisplayNames = true;
                            importing = false;
                        }

                        dto.PublishJobs.Add(new ReportUnit()
                        {
                            DisplayNameConflictsWith2013 = duplicateDisplayNames,
                            DisplayName = pub.DisplayName,
                            MachineName = pub.MachineName,
                            Import = importing,
                            JobCode = pub.JobCode,
                            Invalid = false
                        });
                        dto.DataExistsForImport = true;
                    }
                }
            }//end if extractionBundle != null

            return dto;
        }

        /// <summary>
        /// Removes V2012 data through the settings DAO and returns the DAO's result.
        /// </summary>
        public bool Delete2012Tables()
        {
            return PersistanceHelper.GetDao<DbSettingsDao>().Remove2012Data();
        }

        public UpgradeV2012Report GetUpgrade2012Report(TaskModel.TaskToken token)
        {
            return TaskManagement.TaskExecution.Engine.GetOutputData<UpgradeV2012Report>(token);
        }

        /// <summary>
        /// Fills the missing parts of config before queueing: the requesting user and the report.
        /// The upgrade runs later as a V2012UpgradeTask. The returned token follows it, and
        /// GetUpgrade2012Report reads its output.
        /// </summary>
        public TaskModel.TaskToken Upgrade2012Database(UpgradeInvestigationResult config)
        {
            if (config == null)
                throw new ArgumentNullException("config");

            if (config.RequestedUser == null)
            {
                var dao = PersistanceHelper.GetDao<DbSecurityDao>();
                // The user is looked up from the service process's Windows identity, first by name
                // and then by account name. When neither lookup finds one, a new, unsaved user
                // named "Unknown" is used.
                var acc = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                var user = dao.GetUserByName(acc) ?? dao.GetUserByAccountName(acc, null);
                if (user == null)
                    user = new EnterpriseUser() { Name = "Unknown" };
                config.RequestedUser = user;
            }

            if (config.Report == null)
            {
                // A report is built only when the caller sent none, so a report the caller already
                // has, including its Import choices, is used as is.
                config.Report = CheckUpgradeReport(config);
            }

            var input = new UpgradeV2012TaskInput()
            {
                RequestedByUserID = config.RequestedUser.BCID,
                UseSurrogateProcess = false,
                Description = "Upgrading from 2012 database",
                Config = config
            };
            return TaskManagement.TaskExecution.Engine.EnqueueExecutionRequest<TaskManagement.Tasks.V2012.V2012UpgradeTask, UpgradeV2012TaskInput>(input);
        }

        public TaskModel.TaskToken ExportProfiles(ProfilesExportInput input)
        {
            return TaskManagement.TaskExecution.Engine.EnqueueExecutionRequest<TaskManagement.Tasks.SystemTasks.ExportProfilesTask, ProfilesExportInput>(input);
        }

        public TaskModel.TaskToken ImportProfiles(ProfilesImportInput input)
        {
            return TaskManagement.TaskExecution.Engine.EnqueueExecutionRequest<TaskManagement.Tasks.SystemTasks.ImportProfilesTask, ProfilesImportInput>(input);
        }

        public List<string> GetLookupTables()
        {
            return PersistanceHelper.GetDao<DbLookupListsDao>().GetLookupTables();
        }

        public List<string> GetWebAccessServers()
        {
            // Web access servers are registered with a URL and a description. Unregistering takes
            // only the URL.
            return PersistanceHelper.GetDao<DbSettingsDao>().GetWebAccessServers();
        }

        public void RegisterWebAccessServer(string serverUrl, string serverDesc)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().RegisterWebAccessServer(serverUrl, serverDesc);
        }

        public void UnregisterWebAccessServer(string serverUrl)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().UnregisterWebAccessServer(serverUrl);
        }

        /// <summary>
        /// Runs when hosting starts. Only the primary server starts SiteCachePolling.Manager here,
        /// and secondaries do nothing.
        /// </summary>
        public override void OnHostingStarted(bool isPrimaryEnterpriseServer)
        {
            if (isPrimaryEnterpriseServer)
            {
                SiteCachePolling.Manager.Start();
            }
        }
    }
}
