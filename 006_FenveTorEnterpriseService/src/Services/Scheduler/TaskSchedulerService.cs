/*
 * Keeps each schedule in two places under one unique id. A definition row sits in the
 * configuration database, read and written through DbSchedulerDao, and a Windows scheduled task is
 * handled through WindowsScheduledTasks. Creating a schedule stores the row first, then registers
 * the Windows task under the id the database returned; listing reads the rows and fills each spec
 * from its Windows task. When a task fires, ScheduledLaunch calls LaunchNow, which loads the row
 * and has Launch run it. Launch runs it either as a Meridian 360 sync or as task-engine requests
 * built by CreateInputs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.DbIndexRepair;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Scheduler;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.Data.Schedule;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.ImportContent;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Thumbnails;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.Services.Meridian360;
using FenveTor.EnterpriseService.TaskManagement;
using WcfCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.Services.Scheduler
{
    /// <summary>
    /// The scheduler: each schedule is a row of the configuration database's schedule table (kind,
    /// task name, exec mode, source, target, other data) and a task of the Windows Task Scheduler
    /// (trigger, account, state), both under the schedule's unique id. Launching runs the task of
    /// the schedule's kind through the task engine with the schedule's exec mode.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public sealed class TaskSchedulerService : EnterpriseServiceBase, ITaskSchedulerService
    {
        /// <summary>
        /// The definition id of the task each kind of schedule runs through the engine.
        /// </summary>
        private static readonly Dictionary<ScheduledTaskType, string> TaskIDs = new Dictionary<ScheduledTaskType, string>
        {
            { ScheduledTaskType.Publish, "ES.Publishing.PublishingTask" },
            { ScheduledTaskType.BatchPublish, "ES.Publishing.PublishingTask" },
            { ScheduledTaskType.SyncAD, "ES.BCMeridian.UserSyncTask" },
            { ScheduledTaskType.DataPurge, "ES.System.DataPurgeTask" },
            { ScheduledTaskType.ImportedPortalPackagePurge, "ES.System.ImportedPortalPackagePurgeTask" },
            { ScheduledTaskType.ThumbnailGen, "ES.DaldeVik.ThumbnailTask" },
            { ScheduledTaskType.BuildIndexes, "ES.DaldeVik.BuildIndexTask" },
            { ScheduledTaskType.BuildTextIndexes, "ES.DaldeVik.BuildTextIndexTask" },
            { ScheduledTaskType.ImportContent, "ES.DaldeVik.ImportContentTask" },
            { ScheduledTaskType.RemoveContent, "ES.DaldeVik.RemoveContentTask" },
        };

        private static DbSchedulerDao Dao
        {
            // Each use resolves the DAO through PersistanceHelper; the service keeps none itself.
            get { return PersistanceHelper.GetDao<DbSchedulerDao>(); }
        }

        #region listing

        public Collection<ScheduleSpecDto> GetAll()
        {
            return ToSpecs(Dao.GetAll());
        }

        public Collection<ScheduleSpecDto> GetByType(ScheduledTaskType taskType, DmsSpecification source)
        {
            return ToSpecs(Dao.GetAll().Where(p => p.Type == taskType && IsSameSystem(p.Source, source)));
        }

        private static bool IsSameSystem(DmsSpecification stored, DmsSpecification asked)
        {
            if (asked == null)
                return true;
            // A null ask matches every schedule of the kind. A stored schedule without a source
            // never matches a given system; otherwise the categories must be equal and the names
            // equal ignoring case, so a stored "VAULT" matches an asked "Vault" of the same
            // category.
            return stored != null && stored.Category == asked.Category && string.Equals(stored.Name, asked.Name, StringComparison.OrdinalIgnoreCase);
        }

        private static Collection<ScheduleSpecDto> ToSpecs(IEnumerable<ScheduleDefinitionDto> schedules)
        {
            return new Collection<ScheduleSpecDto>(schedules.Select(ToSpec).ToList());
        }

        private static ScheduleSpecDto ToSpec(ScheduleDefinitionDto schedule)
        {
            // Name and display name both carry the stored task name. The remaining fields are left
            // to WindowsScheduledTasks.Fill, which gets the spec with UniqueID already set.
            var spec = new ScheduleSpecDto
            {
                UniqueID = schedule.UniqueID,
                Name = schedule.TaskName,
                UITaskDisplayName = schedule.TaskName,
                Type = schedule.Type
            };
            WindowsScheduledTasks.Fill(spec);
            return spec;
        }

        #endregion

        #region scheduling

        /// <summary>
        /// For example, a job with two sources and three targets gets six schedules, each with its
        /// own row, Windows task and description such as "Publish Nightly (A to X)".
        /// </summary>
        public List<ScheduleSpecDto> SchedulePublishTask(string jobName, List<DmsSpecification> source, List<DmsSpecification> target, TriggerDto triggerDto, ExecProcessModel execMode)
        {
            // One schedule for each source and target system of the job.
            return source.SelectMany(s => target.Select(t => CreateSchedule(new ScheduleDefinitionDto
            {
                Type = ScheduledTaskType.Publish,
                TaskName = jobName,
                ExecMode = execMode,
                Source = s,
                Target = t
            }, triggerDto, string.Format("Publish {0} ({1} to {2})", jobName, s.Name, t.Name)))).ToList();
        }

        public ScheduleSpecDto ScheduleBatchPublishTask(string userName, BatchPublishData batch, TriggerDto when, ExecProcessModel execMode)
        {
            // The batch units travel as XML in OtherTaskData; GetBatchItems and the BatchPublish
            // launch read them back with DeserializeBatch.
            return CreateSchedule(new ScheduleDefinitionDto
            {
                Type = ScheduledTaskType.BatchPublish,
                TaskName = "Batch publish",
                UserName = userName,
                ExecMode = execMode,
                OtherTaskData = SerializeBatch(batch)
            }, when, "Batch publish");
        }

        public ScheduleSpecDto ScheduleUserSyncTask(UserSyncConfiguration userSyncConfiguration, TriggerDto trigger, ExecProcessModel execMode)
        {
            // TaskName holds the sync configuration's name, which CreateInputsOfKind looks up
            // again at launch; if no configuration of that name exists by then, the launch throws
            // InvalidOperationException.
            return CreateSchedule(new ScheduleDefinitionDto
            {
                Type = ScheduledTaskType.SyncAD,
                TaskName = userSyncConfiguration.Name,
                ExecMode = execMode
            }, trigger, "Directory accounts synchronization - " + userSyncConfiguration.Name);
        }

        public ScheduleSpecDto ScheduleM360LookupSyncTask(TriggerDto trigger, ExecProcessModel execMode)
        {
            // The Meridian 360 syncs are stored with no user and no source or target, and Launch
            // sends them to the Meridian 360 service rather than the task engine.
            return ScheduleOwnTask(ScheduledTaskType.M360LookupSync, "Meridian 360 lookup sync", null, trigger, execMode);
        }

        public ScheduleSpecDto ScheduleM360UserSyncTask(TriggerDto trigger, ExecProcessModel execMode)
        {
            return ScheduleOwnTask(ScheduledTaskType.M360UserManagementSync, "Meridian 360 user sync", null, trigger, execMode);
        }

        public ScheduleSpecDto ScheduleM360SecuritySyncTask(TriggerDto trigger, ExecProcessModel execMode)
        {
            return ScheduleOwnTask(ScheduledTaskType.M360SecuritySync, "Meridian 360 security sync", null, trigger, execMode);
        }

        public ScheduleSpecDto ScheduleDataPurgeTask(string userName, TriggerDto when, ExecProcessModel execMode)
        {
            throw new NotSupportedException();
        }

        public ScheduleSpecDto ScheduleImportPackagePurgeTask(string userName, TriggerDto when, ExecProcessModel execMode)
        {
            throw new NotSupportedException();
        }

        public ScheduleSpecDto ScheduleRepositoryTask(string repositoryName, ScheduledTaskType tasktype, TriggerDto when, ExecProcessModel execMode, string taskDescription, string requestedByUserName)
        {
            throw new NotSupportedException();
        }

        private static ScheduleSpecDto ScheduleOwnTask(ScheduledTaskType type, string name, string userName, TriggerDto when, ExecProcessModel execMode)
        {
            return CreateSchedule(new ScheduleDefinitionDto { Type = type, TaskName = name, UserName = userName, ExecMode = execMode }, when, name);
        }

        /// <summary>
        /// Stores the schedule, then registers its task in the Windows Task Scheduler.
        /// </summary>
        private static ScheduleSpecDto CreateSchedule(ScheduleDefinitionDto schedule, TriggerDto when, string description)
        {
            // Checked before anything is stored, so a missing trigger leaves neither a row nor a
            // Windows task.
            if (when == null)
                throw new ArgumentNullException("when", "A schedule needs a trigger.");

            // The database assigns the id and the Windows task is registered under it. The row
            // exists before registration, and a registration that throws does not remove it here.
            schedule.UniqueID = Dao.CreateScheduleItem(schedule);
            // The last argument is the enabled state, as ChangeTriggerConfig passes ssDto.Enabled
            // there, so new schedules start enabled.
            WindowsScheduledTasks.Register(schedule.UniqueID, description, when, true);
            return ToSpec(schedule);
        }

        public void UpdatePublishTask(string jobName, DmsSpecification source, DmsSpecification target)
        {
            throw new NotSupportedException();
        }

        public BatchPublishData GetBatchItems(string uniqueID)
        {
            var schedule = Dao.Load(uniqueID);
            // Null when the id is unknown, and also when the stored batch data is empty or blank.
            return schedule == null ? null : DeserializeBatch(schedule.OtherTaskData);
        }

        public void UpdateBatchItems(string uniqueID, BatchPublishData batchData)
        {
            // The whole stored batch is replaced by the new units; the Windows task and its
            // trigger are left as they are.
            Dao.UpdateOtherData(uniqueID, SerializeBatch(batchData));
        }

        private static string SerializeBatch(BatchPublishData batch)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(BatchPublishData)).Serialize(writer, batch);
                return writer.ToString();
            }
        }

        private static BatchPublishData DeserializeBatch(string data)
        {
            // Blank data yields null rather than a deserialization error.
            if (string.IsNullOrWhiteSpace(data))
                return null;
            using (var reader = new StringReader(data))
            {
                return (BatchPublishData)new XmlSerializer(typeof(BatchPublishData)).Deserialize(reader);
            }
        }

        #endregion

        #region changing and running

        /// <summary>
        /// Only the Windows task is registered again, with the new trigger; the stored row stays as
        /// it is. The description falls back to the stored task name when the spec has none, and
        /// the enabled state comes from the spec.
        /// </summary>
        public bool ChangeTriggerConfig(ScheduleSpecDto ssDto, TriggerDto when)
        {
            var schedule = Dao.Load(ssDto.UniqueID);
            // An unknown id returns false without touching the Windows Task Scheduler.
            if (schedule == null)
                return false;

            WindowsScheduledTasks.Register(schedule.UniqueID, ssDto.Description ?? schedule.TaskName, when, ssDto.Enabled);
            return true;
        }

        public void ToggleTaskStatus(ScheduleSpecDto spec)
        {
            WindowsScheduledTasks.Toggle(spec.UniqueID);
        }

        public void DeleteSchedule(ScheduleSpecDto spec)
        {
            // The row goes first, then the Windows task; both are addressed by the spec's UniqueID
            // alone.
            Dao.Delete(spec.UniqueID);
            WindowsScheduledTasks.Delete(spec.UniqueID);
        }

        /// <summary>
        /// Reached from the Windows task through ScheduledLaunch.TryRun. The tokens Launch returns
        /// are not passed back; the result only says whether the id was found.
        /// </summary>
        public bool LaunchNow(ScheduleSpecDto ssDto)
        {
            var schedule = Dao.Load(ssDto.UniqueID);
            if (schedule == null)
                return false;

            Launch(schedule);
            return true;
        }

        /// <summary>
        /// Runs the task of the schedule's kind: the Meridian 360 syncs through their service, the
        /// others through the task engine (a batch as one publishing request per unit).
        /// </summary>
        internal static List<TaskToken> Launch(ScheduleDefinitionDto schedule)
        {
            // The three Meridian 360 kinds are not in TaskIDs, so they are dispatched before the
            // lookup, each returning the single token its sync call gives.
            switch (schedule.Type)
            {
                case ScheduledTaskType.M360LookupSync:
                    return new List<TaskToken> { WcfCatalog.Wcf.Catalog.GetService<IBCMeridian360Service>().SyncLookupLists() };
                case ScheduledTaskType.M360UserManagementSync:
                    return new List<TaskToken> { WcfCatalog.Wcf.Catalog.GetService<IBCMeridian360Service>().SyncUserManagement() };
                case ScheduledTaskType.M360SecuritySync:
                    return new List<TaskToken> { WcfCatalog.Wcf.Catalog.GetService<IBCMeridian360Service>().SyncSecurityConfiguration() };
            }

            string taskID;
            // Any other kind missing from TaskIDs ends here with NotSupportedException, before any
            // input is built.
            if (!TaskIDs.TryGetValue(schedule.Type, out taskID))
                throw new NotSupportedException(string.Format("No task runs schedules of kind {0}.", schedule.Type));

            // All inputs are built before the first request is enqueued, so in a batch a unit
            // naming a missing job throws before any unit starts. A batch of three units gives
            // three requests and three tokens, all under the same task id.
            return CreateInputs(schedule).Select(input => TaskExecution.Engine.EnqueueExecutionRequest(taskID, input)).ToList();
        }

        /// <summary>
        /// The inputs of the task a schedule runs, with the schedule's exec mode.
        /// </summary>
        internal static List<TaskInputBase> CreateInputs(ScheduleDefinitionDto schedule)
        {
            // ToList fixes the input objects, so the assignments below land on the very objects
            // that are returned and enqueued.
            var inputs = CreateInputsOfKind(schedule).ToList();
            foreach (var input in inputs)
            {
                // The schedule's exec mode and user name are set on every input after it is built.
                // Publish and user sync schedules store no user name, so theirs is null.
                input.Process = schedule.ExecMode;
                input.RequestedByUserName = schedule.UserName;
            }
            return inputs;
        }

        private static IEnumerable<TaskInputBase> CreateInputsOfKind(ScheduleDefinitionDto schedule)
        {
            // Repository tasks name their repository through the source when there is one,
            // otherwise through TaskName. For example, a ThumbnailGen schedule with no source and
            // task name "Docs" runs on "Docs" with the description "Thumbnail generation (Docs)".
            string repository = schedule.Source == null ? schedule.TaskName : schedule.Source.Name;
            switch (schedule.Type)
            {
                case ScheduledTaskType.Publish:
                    // A single publish runs the job with the exact source and target stored on the
                    // schedule.
                    return new[] { new PublishingTaskInput { JobName = schedule.TaskName, SourceRepository = schedule.Source, TargetRepository = schedule.Target, Description = schedule.TaskName } };
                case ScheduledTaskType.BatchPublish:
                    // One publishing input per batch unit, each resolved against its job by
                    // CreatePublishingInput.
                    return DeserializeBatch(schedule.OtherTaskData).Units.Select(CreatePublishingInput).ToList();
                case ScheduledTaskType.SyncAD:
                    // The first configuration whose name equals the task name, ignoring case.
                    var configuration = PersistanceHelper.GetDao<DbSecurityDao>().GetSyncConfigurations()
                        .FirstOrDefault(p => p.Name.Equals(schedule.TaskName, StringComparison.OrdinalIgnoreCase));
                    if (configuration == null)
                        throw new InvalidOperationException(string.Format("The user sync configuration '{0}' does not exist.", schedule.TaskName));
                    return new[] { new UserSyncInput { SyncConfiguration = configuration, Description = "Directory Accounts synchronization - " + configuration.Name } };
                case ScheduledTaskType.DataPurge:
                    return new[] { new DataPurgeTaskInput { Description = "Purging old and obsolete data" } };
                case ScheduledTaskType.ImportedPortalPackagePurge:
                    return new[] { new ImportedPortalPackagePurgeTaskInput { Description = "Purging the content of imported portal packages" } };
                case ScheduledTaskType.ThumbnailGen:
                    return new[] { new ThumbnailTaskInput { RepositoryName = repository, Description = "Thumbnail generation (" + repository + ")" } };
                case ScheduledTaskType.BuildIndexes:
                case ScheduledTaskType.BuildTextIndexes:
                    // Both index kinds use DbIndexRepairInput, and the description starts with the
                    // enum name, as in "BuildTextIndexes (Docs)".
                    return new[] { new DbIndexRepairInput { RepositoryName = repository, Description = schedule.Type + " (" + repository + ")" } };
                // The description follows the same pattern, for example "RemoveContent (Docs)".
                default:
                    // The content import and removal, the remaining kinds of the task table.
                    return new[] { new RepositoryTaskInput { RepositoryName = repository, Description = schedule.Type + " (" + repository + ")" } };
            }
        }

        /// <summary>
        /// A batch unit names its job and the job's source and target systems.
        /// </summary>
        private static PublishingTaskInput CreatePublishingInput(BatchPublishUnit unit)
        {
            // Deep loading brings the job's source and target systems, which the unit's names are
            // matched against.
            var job = PersistanceHelper.GetDao<DbPublishDao>().GetByName(unit.JobName, true);
            if (job == null)
                throw new InvalidOperationException(string.Format("The publishing job '{0}' does not exist.", unit.JobName));

            // Each name is matched against the job's systems ignoring case; a name the job does
            // not hold leaves that repository null instead of failing here.
            return new PublishingTaskInput
            {
                JobName = job.Name,
                SourceRepository = job.SourceSystems.FirstOrDefault(p => p.Name.Equals(unit.SourceName, StringComparison.OrdinalIgnoreCase)),
                TargetRepository = job.TargetSystems.FirstOrDefault(p => p.Name.Equals(unit.TargetName, StringComparison.OrdinalIgnoreCase)),
                Description = job.Name
            };
        }

        #endregion
    }
}
