using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
    public class MonitorApi : JsonServiceBase
    {
        [JsonMethod("DELETE_EVENT_LOGS")]
        public object LoadEventLogs(string localOrServer, string serverName)
        {
            bool isLocal = "LOCAL".Equals(localOrServer, StringComparison.OrdinalIgnoreCase);
            try
            {
                if (isLocal)
                {
                    HyperionLogging.DeleteLogsBefore();
                    return new { Success = true };
                }

                if (string.IsNullOrEmpty(serverName))
                {
                    using (var conf = ProxyFacade.GetConfigurationClientContract())
                    {
                        return new { Success = conf.Client.DeleteLogsBefore() };
                    }
                }
                using (var scale = ProxyFacade.GetScalabilityClientContract())
                {
                    var servers = scale.Client.GetClusterConfigs();
                    var machineToConnect = servers.Where(c => c.Server.Equals(serverName, System.StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    if (machineToConnect != null)
                    {
                        using (var conf = ProxyFacade.GetServiceClientContract<IConfigurationService>(machineToConnect))
                        {
                            return new { Success = conf.Client.DeleteLogsBefore() };
                        }
                    }
                    else
                    {
                        return new { Success = false, Message = "Cannot connect to the cluster machine" };
                    }
                }
            }
            catch (Exception ex)
            {
                return new { Success = false, Message = ex.Message };
            }
        }

        [JsonMethod("EVENT_LOGS")]
        public object LoadEventLogs(string localOrServer, int eventType, int start, int limit, string serverName)
        {
            object rs = null;
            bool isLocal = "LOCAL".Equals(localOrServer, StringComparison.OrdinalIgnoreCase);
            if (isLocal)
            {
                rs = HyperionLogging.GetLog(eventType, start, limit);
            }
            else if (!string.IsNullOrEmpty(serverName))
            {
                string localDisplay = WebContextSupports.GetContext().ConfigEnv.EspServer;
                bool local = serverName.Equals(localDisplay, StringComparison.OrdinalIgnoreCase);
                if (!local)
                {
                    using (var scale = ProxyFacade.GetScalabilityClientContract())
                    {
                        var servers = scale.Client.GetClusterConfigs();
                        var machineToConnect = servers.Where(c => c.Server.Equals(serverName, System.StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (machineToConnect != null)
                        {
                            using (var conf = ProxyFacade.GetServiceClientContract<IConfigurationService>(machineToConnect))
                            {
                                rs = conf.Client.GetLog(eventType, start, limit);
                            }
                        }
                    }
                }
                else
                {
                    using (var conf = ProxyFacade.GetConfigurationClientContract())
                    {
                        rs = conf.Client.GetLog(eventType, start, limit);
                    }
                }
            }

            return rs;
        }

        [JsonMethod("BCES.ENSURE_NOTIFICATION_CHANNEL_ALIVE")]
        public object EnsureNotificationChannelIsAlive()
        {
            Feeds.HyperionChannel.Connection.EnsureConnectedAsync(null);
            return new { Success = true };
        }

        [JsonMethod("BCES.TASKS.CANCEL")]
        public object CancelTaskExecution(string ExecID)
        {
            EnsureNotificationChannelIsAlive();

            if (string.IsNullOrWhiteSpace(ExecID))
            {
                return null;
            }

            var taskToken = new TaskToken { ExecutionID = ExecID };
            using (var conf = ProxyFacade.GetConfigurationClientContract())
            {
                conf.Client.CancelTaskExecution(taskToken, SecurityUtils.UserID);
            }

            return new { Success = true };
        }

        [JsonMethod("BCES.TASKS.DETECT_ABORTED_TASKS")]
        public object DetectAbortedTasks()
        {
            EnsureNotificationChannelIsAlive();
            using (var conf = ProxyFacade.GetConfigurationClientContract())
            {
                conf.Client.DetectAbortedTasks();
                return new { Success = true };
            }
        }

        [JsonMethod("BCES.TASKS.GET.PROGRESS")]
        public TaskProgressInfo ListenExecutionProgress(string ExecutionToken)
        {
            EnsureNotificationChannelIsAlive();

            if (string.IsNullOrWhiteSpace(ExecutionToken))
            {
                return null;
            }

            try
            {
                new Guid(ExecutionToken);
            }
            catch
            {
                return null;
            }

            var taskToken = new TaskToken { ExecutionID = ExecutionToken };
            using (var conf = ProxyFacade.GetConfigurationClientContract())
            {
                return conf.Client.GetTaskNotification(taskToken);
            }
        }

        [JsonMethod("BCES.TASKS.DIAGNOSTICS")]
        public TaskProgressCollection GetAdvancedDiagnostics(int start, int limit, int StatusFilter, string startDate, string initiatedBy, string initiatedFrom, string jobCode)
        {
            EnsureNotificationChannelIsAlive();

            DateTime? dtStartDate = new Func<string, DateTime?>(paramValue =>
            {
                DateTime? rs = null;
                if (!string.IsNullOrWhiteSpace(paramValue))
                {
                    var sd = Convert.ToDateTime(paramValue, System.Threading.Thread.CurrentThread.CurrentCulture); //Input data std client is considered to local time. then
                    if (sd == sd.Date)
                        rs = sd.Date; // to always search a complete day
                    else
                        rs = Convert.ToDateTime(paramValue, System.Threading.Thread.CurrentThread.CurrentCulture).ToUniversalTime(); // convert to universal time because lastupdated field is always recorded in this way
                }
                return rs;
            })(startDate);

            var statusFilterList = new List<TaskExecutionStatus>();

            if (StatusFilter >= 0 && StatusFilter <= 4)
                statusFilterList.Add((TaskExecutionStatus)StatusFilter);
            if (!SecurityUtils.HasAdminAccessToPublishQueue)
                initiatedBy = SecurityUtils.UserName;
            using (var config = ProxyFacade.GetConfigurationClientContract())
            {
                var cltInfo = config.Client.GetNotifications(dtStartDate, jobCode, null, initiatedBy, null, initiatedFrom, statusFilterList, start, limit);
                foreach (var item in cltInfo.Notifications)
                {
                    TaskProgressInfo.FormatForClient(item);
                    item.StartedAt = Json.ConvertToLocalTime(item.StartedAt);
                    item.LastUpdated = Json.ConvertToLocalTime(item.LastUpdated);
                    item.FinishedAt = Json.ConvertToLocalTime(item.FinishedAt);
                }

                return cltInfo;
            }
        }

        [JsonMethod("LOAD_TASK_ANALYZE_DATA")]
        public object LoadTaskAnalyzeData(string ExecID)
        {
            EnsureNotificationChannelIsAlive();

            using (var conf = ProxyFacade.GetConfigurationClientContract())
            {
                var taskInfo = conf.Client.GetTaskNotification(new TaskToken { ExecutionID = ExecID });
                var perf = conf.Client.GetPerformanceMeasures(ExecID);
                return new { Perfmeasures = perf, TaskInfo = taskInfo };
            }
        }

        [JsonMethod("EXPORT_CHECK_PATH")]
        public object ExportCheckPath(string path)
        {
            try
            {
                if (System.IO.File.Exists(path))
                {
                    return new { Success = false, overwrite = true };
                }
            }
            catch
            {
                return new { Success = false, bIsPath = true };
            }
            return new { Success = true };
        }

        [JsonMethod("EXPORT_WORKITEM_LOGS")]
        public TaskToken ExportWorkItemLogs(string taskDescription, string ExecID, string path)
        {
            using (var scale = ProxyFacade.GetConfigurationClientContract())
            {
                var req = new LogExportInput
                {
                    Description = taskDescription,
                    Process = ExecProcessModel.Internal,
                    ExecID = ExecID,
                    RequestedByUserID = SecurityUtils.UserID,
                    UseSurrogateProcess = false,
                    ExportPath = path
                };

                return scale.Client.ExportLogs(req);
            }
        }

        [JsonMethod("RUN_DEBUG_NOTIFICATION_TASK")]
        public TaskToken RunNotificationDebugTask(string taskDescription, string targetMachine, int delayAmt, int numberOfItems, bool useSurrogate, bool forceFail,
                                                    string to, bool notifyOnSuccess, bool notifyOnFailure, string cc)
        {
            EnsureNotificationChannelIsAlive();
            using (var config = ProxyFacade.GetConfigurationClientContract())
            {
                var input = new NotificationDebuggingTaskInput
                {
                    Description = taskDescription,
                    Process = ExecProcessModel.Internal,
                    DelayAmt = delayAmt,
                    NumberOfItems = numberOfItems,
                    RequestedByUserID = SecurityUtils.UserID,
                    UseSurrogateProcess = useSurrogate,
                    TargetClusterName = targetMachine,
                    ForceFail = forceFail,
                    NotificationSettings = new NotificationSettings
                    {
                        CC = cc,
                        To = to,
                        NotifyOnFailure = notifyOnFailure,
                        NotifyOnSuccess = notifyOnSuccess
                    }
                };

                return config.Client.RunNotificationDebugTask(input);
            }
        }

        [JsonMethod("GET_WORKITEM_LOGS")]
        public WorkItemStatistics GetWorkItemLogs(string ExecID, string Filter, int start, int limit)
        {
            WorkItemStatus? statusFilter = null;
            if (!string.IsNullOrWhiteSpace(Filter))
            {
                if (Filter.Contains("PASSED", StringComparison.OrdinalIgnoreCase))
                    statusFilter = WorkItemStatus.Passed;
                if (Filter.Contains("FAILED", StringComparison.OrdinalIgnoreCase))
                    statusFilter = WorkItemStatus.Failed;
            }

            using (var config = ProxyFacade.GetConfigurationClientContract())
            {
                var wiResults = config.Client.GetWorkItemLogs(ExecID, statusFilter, true, start, limit);
                if (wiResults != null)
                {
                    foreach (var result in wiResults.Items)
                    {
                        result.LogTime = Json.ConvertToLocalTime(result.LogTime);
                    }
                }
                return wiResults;
            }
        }
    }
}
