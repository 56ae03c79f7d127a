using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Clusters;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.Data.PersistentQueue;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.Supports;
using FenveTor.EnterpriseService.TaskManagement.Data;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Logging;
using ExecutionContext = FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext;

namespace FenveTor.EnterpriseService.TaskManagement
{
    /// <summary>
    /// Runs tasks: in process, on the nodes of the cluster, and through <see cref="Engine"/>,
    /// which takes requests from the persistent queue.
    /// </summary>
    public static class TaskExecution
    {
        /// <summary>
        /// Runs the task synchronously in the calling process with the given context; exceptions
        /// of the task reach the caller.
        /// </summary>
        public static void RunInProcessTasks(TaskBase task, ExecutionContext context)
        {
            task.Execute(context);
        }

        /// <summary>
        /// Calls the service on every registered cluster node.
        /// </summary>
        public static void ForEachNodeInCluster<TService>(Action<ClusterConfig, TService> action) where TService : class
        {
            foreach (var node in GetClusterNodes())
            {
                using (var channel = Clusters.Get(node).GetServiceClientContract<TService>())
                {
                    action(node, channel.Client);
                }
            }
        }

        /// <summary>
        /// Gets a client of the service on the named cluster node; with no name, or the name of
        /// this machine, the local service.
        /// </summary>
        public static ServiceClientWrapper<TService> GetClusterService<TService>(string clusterName, Func<ServiceClientWrapper<TService>> localService) where TService : class
        {
            if (string.IsNullOrWhiteSpace(clusterName) || MachineName.IsLocalMachine(clusterName, true))
                return localService();

            var node = GetClusterNodes().FirstOrDefault(p => MachineName.IsSameMachine(p.Server, clusterName, true));
            if (node == null)
                throw new InvalidOperationException(string.Format("Cluster node '{0}' is not registered.", clusterName));

            return Clusters.Get(node).GetServiceClientContract<TService>();
        }

        private static List<ClusterConfig> GetClusterNodes()
        {
            var nodes = new List<ClusterConfig>();
            if (!PersistanceHelper.IsReady)
                return nodes;

            var locations = PersistanceHelper.GetDao<DbSettingsDao>().GetAllRegisteredAppLocation();
            if (locations != null)
            {
                nodes.AddRange(locations.Where(p => p.AppType == ApplicationType.ClusterService)
                    .Select(p => new ClusterConfig { Server = p.Server, Port = p.Port, UPN = p.URL }));
            }
            return nodes;
        }

        /// <summary>
        /// The task engine. Requests go to the persistent request queue of the configuration
        /// database (volatile ones stay in memory); the engine finds the task class by the
        /// definition id of the request, runs it on a worker thread with an
        /// <see cref="ExecutionContext"/> and records its status, progress and output.
        /// </summary>
        public static class Engine
        {
            private static readonly ConcurrentDictionary<string, TaskProgress> Running =
                new ConcurrentDictionary<string, TaskProgress>(StringComparer.OrdinalIgnoreCase);

            private static readonly VolatileExecutionStore VolatileStore = new VolatileExecutionStore();

            /// <summary>
            /// Queues a request for the task in the persistent queue and starts it, on this
            /// machine or on the cluster node the input names.
            /// </summary>
            public static TaskToken EnqueueExecutionRequest<TTask, TInput>(TInput input)
                where TTask : TaskBase, new()
                where TInput : TaskInputBase
            {
                var definition = TaskCatalog.GetDefinition(typeof(TTask));
                var token = NewToken();

                GetQueueStore().QueueRequest(new DbTaskRequestDto(definition.ID, input.UniqueInputID, SerializeInput(input)),
                    token, input.Description, input.RequestedByUserID, input.RequestedFromMachine);

                Dispatch(token, input.TargetClusterName);
                return token;
            }

            /// <summary>
            /// Queues a request for the task with the given definition id in the persistent queue
            /// and starts it, like the typed overload; for callers that know the task only by its id.
            /// </summary>
            public static TaskToken EnqueueExecutionRequest(string definitionID, TaskInputBase input)
            {
                if (TaskCatalog.FindTaskType(definitionID) == null)
                    throw new InvalidOperationException(string.Format("No task is defined for '{0}'.", definitionID));

                var token = NewToken();
                GetQueueStore().QueueRequest(new DbTaskRequestDto(definitionID, input.UniqueInputID, SerializeInput(input)),
                    token, input.Description, input.RequestedByUserID, input.RequestedFromMachine);

                Dispatch(token, input.TargetClusterName);
                return token;
            }

            /// <summary>
            /// Runs the task at once on this machine, keeping its input, status and output in
            /// memory; needs no configuration database.
            /// </summary>
            public static TaskToken EnqueueVolatileRequest<TTask, TInput>(TInput input)
                where TTask : TaskBase, new()
                where TInput : TaskInputBase
            {
                var definition = TaskCatalog.GetDefinition(typeof(TTask));
                var token = NewToken();

                VolatileStore.QueueRequest(new DbTaskRequestDto(definition.ID, input.UniqueInputID, null),
                    token, input.Description, input.RequestedByUserID, input.RequestedFromMachine);

                StartWorker(token, () => Run(new TTask(), input, token, VolatileStore));
                return token;
            }

            /// <summary>
            /// Takes the queued request of the token from the persistent queue and runs it on
            /// this machine.
            /// </summary>
            public static void TriggerTaskOnCluster(TaskToken queueToken)
            {
                var store = GetQueueStore();
                var request = store.Dao.PeekRequest(queueToken);
                StartWorker(queueToken, () => RunRequest(request, queueToken, store));
            }

            /// <summary>
            /// Queues the input of an earlier execution again, marked as a repeat.
            /// </summary>
            public static TaskToken RepeatTaskExecution(TaskToken token)
            {
                var store = GetQueueStore();
                var request = store.Dao.PeekRequest(token);
                var taskType = TaskCatalog.FindTaskType(request.TaskCode);
                if (taskType == null)
                    throw new InvalidOperationException(string.Format("No task is defined for '{0}'.", request.TaskCode));

                var input = DeserializeInput(request.InputData, TaskCatalog.GetDefinition(taskType).InputType);
                input.IsRepeat = true;

                var newToken = NewToken();
                store.QueueRequest(new DbTaskRequestDto(request.TaskCode, request.UniqueTaskInputID, SerializeInput(input)),
                    newToken, input.Description, input.RequestedByUserID, input.RequestedFromMachine);

                Dispatch(newToken, input.TargetClusterName);
                return newToken;
            }

            /// <summary>
            /// Requests cancellation: a task running here sees it through CancellationPending; a
            /// request still pending in the queue ends aborted.
            /// </summary>
            public static void CancelExecution(TaskToken token)
            {
                TaskProgress progress;
                if (Running.TryGetValue(token.ExecutionID, out progress))
                {
                    progress.Cancel();
                    return;
                }

                if (VolatileStore.Contains(token))
                    return;

                var store = GetQueueStore();
                if (store.GetState(token).Status == TaskExecutionStatus.PENDING)
                    store.TaskCompleted(token, "Cancelled.", TaskExecutionStatus.Aborted);
            }

            /// <summary>
            /// Marks requests that stopped responding as dead.
            /// </summary>
            public static void DetectAbortedTasks()
            {
                GetQueueStore().Dao.MarkNonRespondingRequestsAborted();
            }

            public static TaskProgressInfo QueryNotification(TaskToken query)
            {
                return GetStore(query).GetState(query);
            }

            public static TOutput GetOutputData<TOutput>(TaskToken token) where TOutput : class
            {
                return GetStore(token).GetOutput(token, typeof(TOutput)) as TOutput;
            }

            public static TaskProgressCollection GetNotifications(DateTime? requestedAfter, string jobInputCodeLike, string jobInputCodeExact, string initiatedByLike, string initiatedByExact, string initiatedFromExact, List<TaskExecutionStatus> statusFilter, int pageIndex, int pageSize)
            {
                return GetQueueStore().Dao.GetNotifications(requestedAfter, jobInputCodeLike, jobInputCodeExact, initiatedByLike, initiatedByExact, initiatedFromExact, statusFilter, pageIndex, pageSize);
            }

            public static List<ExecutionHistoryDto> GetHistoryByJobInputCode(string jobCode)
            {
                return GetQueueStore().Dao.GetHistoryByJobInputCode(jobCode);
            }

            public static WorkItemStatistics GetWorkItemLogs(string execID, WorkItemStatus? filter, bool loadErrorStatistics, int pageIndex, int pageSize)
            {
                return GetQueueStore().Dao.GetWorkItemLogs(execID, filter, loadErrorStatistics, pageIndex, pageSize);
            }

            public static List<PerfMeasure> GetPerformanceMeasures(string execID)
            {
                return GetQueueStore().Dao.GetPerformanceMeasures(execID);
            }

            #region running

            /// <summary>
            /// Finds the task class of the request by its definition id, reads its input and
            /// runs it; a request that cannot be resolved ends failed.
            /// </summary>
            internal static void RunRequest(DbTaskRequestDto request, TaskToken token, IExecutionStore store)
            {
                TaskBase task;
                TaskInputBase input;
                try
                {
                    var taskType = TaskCatalog.FindTaskType(request.TaskCode);
                    if (taskType == null)
                        throw new InvalidOperationException(string.Format("No task is defined for '{0}'.", request.TaskCode));

                    input = DeserializeInput(request.InputData, TaskCatalog.GetDefinition(taskType).InputType);
                    task = (TaskBase)Activator.CreateInstance(taskType);
                }
                catch (Exception ex)
                {
                    BCEvents.Log.WriteLog(ex, LogCategory.Error, LogPriority.High);
                    store.TaskCompleted(token, ex.Message, TaskExecutionStatus.Failed);
                    return;
                }

                Run(task, input, token, store);
            }

            /// <summary>
            /// Runs the task and records its end: finished; aborted when it was cancelled or
            /// threw <see cref="TaskCancellationException"/>; failed when it threw anything else.
            /// </summary>
            internal static TaskExecutionStatus Run(TaskBase task, TaskInputBase input, TaskToken token, IExecutionStore store)
            {
                var progress = new TaskProgress(token, store);
                var context = new ExecutionContext(token, input, progress);
                Running[token.ExecutionID] = progress;

                var status = TaskExecutionStatus.Finished;
                var message = input.GetFinishedStatus();
                try
                {
                    store.TaskStarted(token, string.Format("{0} started.", input.Description));
                    task.Execute(context);

                    if (progress.CancellationPending)
                    {
                        status = TaskExecutionStatus.Aborted;
                        message = "Cancelled.";
                    }
                }
                catch (TaskCancellationException ex)
                {
                    status = TaskExecutionStatus.Aborted;
                    message = ex.Message;
                }
                catch (Exception ex)
                {
                    BCEvents.Log.WriteLog(ex, LogCategory.Error, LogPriority.High);
                    status = TaskExecutionStatus.Failed;
                    message = ex.Message;
                }
                finally
                {
                    TaskProgress removed;
                    Running.TryRemove(token.ExecutionID, out removed);
                }

                try
                {
                    // A task may leave an output on failure too (e.g. the error of a database
                    // creation), so it is kept whatever the end.
                    if (context.OutputPayload != null)
                        store.UpdateOutput(token, context.OutputPayload);
                }
                finally
                {
                    store.TaskCompleted(token, message, status);
                    progress.Slide(status, message);
                }
                return status;
            }

            private static void Dispatch(TaskToken token, string clusterName)
            {
                if (string.IsNullOrWhiteSpace(clusterName) || MachineName.IsLocalMachine(clusterName, true))
                {
                    TriggerTaskOnCluster(token);
                    return;
                }

                using (var channel = GetClusterService<IScalabilityService>(clusterName, null))
                {
                    channel.Client.ExecuteJobOnCluster(token);
                }
            }

            private static void StartWorker(TaskToken token, Action work)
            {
                var thread = new Thread(() =>
                {
                    try
                    {
                        work();
                    }
                    catch (Exception ex)
                    {
                        // Recording the end failed (e.g. the database went away); the worker
                        // must not take the process down.
                        BCEvents.Log.WriteLog(ex, LogCategory.Error, LogPriority.High);
                    }
                })
                {
                    IsBackground = true,
                    Name = "Task " + token.ExecutionID
                };
                thread.Start();
            }

            #endregion

            #region helpers

            private static TaskToken NewToken()
            {
                return new TaskToken(Guid.NewGuid().ToString("N"), DateTime.UtcNow);
            }

            private static IExecutionStore GetStore(TaskToken token)
            {
                if (VolatileStore.Contains(token))
                    return VolatileStore;
                return GetQueueStore();
            }

            private static QueueExecutionStore GetQueueStore()
            {
                var dao = PersistanceHelper.GetDao<DbPersistentQueueDao>();
                if (dao == null)
                    throw new InvalidOperationException("No configuration database is registered.");
                return new QueueExecutionStore(dao);
            }

            internal static byte[] SerializeInput(TaskInputBase input)
            {
                using (var writer = new StringWriter())
                {
                    new XmlSerializer(input.GetType()).Serialize(writer, input);
                    return Encoding.UTF32.GetBytes(writer.ToString());
                }
            }

            internal static TaskInputBase DeserializeInput(byte[] inputData, Type inputType)
            {
                if (inputData == null || inputData.Length == 0)
                    throw new InvalidOperationException("The request has no input data.");

                using (var reader = new StringReader(Encoding.UTF32.GetString(inputData)))
                {
                    return (TaskInputBase)new XmlSerializer(inputType).Deserialize(reader);
                }
            }

            #endregion
        }
    }
}
