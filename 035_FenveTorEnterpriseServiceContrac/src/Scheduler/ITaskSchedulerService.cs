using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.Scheduler
{
    /// <summary>
    /// The contract is published under the name SchedulerService instead of the interface name, so
    /// the WSDL and generated proxies use that name. Renaming the interface does not affect
    /// clients, but changing Name does. Each Schedule method returns the ScheduleSpecDto it
    /// created, and clients pass that same DTO back to toggle, launch, reconfigure or delete the
    /// schedule, so its identifying fields must round-trip unchanged. SchedulePublishTask takes
    /// lists of sources and targets and returns a list, so a single call can create more than one
    /// schedule.
    /// </summary>
    [ServiceContract(Name = "SchedulerService", Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseServiceAttribute("SchedulerService")]
    public interface ITaskSchedulerService
    {

        /// <summary>
        /// Gets all the schedule information from the Taskcluster
        /// </summary>
        /// <returns>A collection of information; otherwise returns a collection with zero</returns>
        [OperationContract]
        Collection<ScheduleSpecDto> GetAll();

        /// <summary>
        /// Gets all the schedule for a specific task type.
        /// </summary>
        /// <param name="taskType">The task type to filter the result</param>
        /// <param name="source">The DMS specification related to the submitted task to filter result</param>
        /// <returns>A collection of information; otherwise returns a collection with zero</returns>
        [OperationContract]
        Collection<ScheduleSpecDto> GetByType(ScheduledTaskType taskType, DmsSpecification source);

        /// <summary>
        /// Invoke the launch of a schedule now
        /// </summary>
        /// <param name="ssDto">The specification to be launch now</param>
        [OperationContract]
        bool LaunchNow(ScheduleSpecDto ssDto);

        /// <summary>
        /// Modifies the configuration of a trigger to be manipulated by the user
        /// </summary>
        /// <param name="ssDto">The schedule specification to modified</param>
        /// <param name="when">The DTO containing the information of what to modify</param>
        [OperationContract]
        bool ChangeTriggerConfig(ScheduleSpecDto ssDto, TriggerDto when);

        /// <summary>
        /// Use to schedule a task for repository
        /// </summary>
        /// <param name="repositoryName">The name of the repository to submit the task</param>
        /// <param name="tasktype">The tasktype to be submitted</param>
        /// <param name="when">the time of the task to run</param>
        /// <param name="execMode">The executio mode of the scheduled task</param>
        /// <param name="taskDescription">The optional description you want to use</param>
        [OperationContract]
        ScheduleSpecDto ScheduleRepositoryTask(string repositoryName, ScheduledTaskType tasktype, TriggerDto when, ExecProcessModel execMode, string taskDescription, string requestedByUserName);

        /// <summary>
        /// Use for the data purge task
        /// </summary>
        /// <param name="userName">The user who request the schedule</param>
        /// <param name="when">the time of the task to run</param>
        /// <param name="execMode">The executio mode of the scheduled task</param>
        [OperationContract]
        ScheduleSpecDto ScheduleDataPurgeTask(string userName, TriggerDto when, ExecProcessModel execMode);

        /// <summary>
        /// Use for the import package purge task
        /// </summary>
        /// <param name="userName">The user who request the schedule</param>
        /// <param name="when">the time of the task to run</param>
        /// <param name="execMode">The executio mode of the scheduled task</param>
        [OperationContract]
        ScheduleSpecDto ScheduleImportPackagePurgeTask(string userName, TriggerDto when, ExecProcessModel execMode);

        /// <summary>
        /// Use when you want to schedule batch publish task
        /// </summary>
        /// <param name="userName">The user who request the schedule</param>
        /// <param name="batch">the batch unit to be publish</param>
        /// <param name="when">the time of the task to run</param>
        /// <param name="execMode">The executio mode of the scheduled task</param>
        [OperationContract]
        ScheduleSpecDto ScheduleBatchPublishTask(string userName, BatchPublishData batch, TriggerDto when, ExecProcessModel execMode);

        /// <summary>
        /// Schedule a publish task
        /// </summary>
        /// <param name="jobName">The jobname of the publish</param>
        /// <param name="source">The source system to query the data from</param>
        /// <param name="target">The target system to push the data to</param>
        /// <param name="triggerDto">The trigger describing when the task runs</param>
        /// <param name="execMode">The executio mode of the scheduled task</param>
        [OperationContract]
        List<ScheduleSpecDto> SchedulePublishTask(string jobName, List<DmsSpecification> source, List<DmsSpecification> target, TriggerDto triggerDto, ExecProcessModel execMode);

        /// <summary>
        /// Upadates a publish task to using the job name and values to update specified source and target 
        /// </summary>
        /// <param name="jobName">The job name to be updated</param>
        /// <param name="source">The actual source system to be updated</param>
        /// <param name="target">The actual target system to be updated</param>
        [OperationContract]
        void UpdatePublishTask(string jobName, DmsSpecification source, DmsSpecification target);

        /// <summary>
        /// Toggles a select scheduled task to start or stop
        /// </summary>
        /// <param name="spec">The schedule specification DTO to be toggled</param>
        [OperationContract]
        void ToggleTaskStatus(ScheduleSpecDto spec);

        /// <summary>
        /// Removes a schedule from the collection and stops it.
        /// </summary>
        /// <param name="spec">The schedule specification DTO to be removed</param>
        [OperationContract]
        void DeleteSchedule(ScheduleSpecDto spec);

        /// <summary>
        /// Schedules a user and group sync activity
        /// </summary>
        /// <param name="trigger">The trigger DTO to be used</param>
        /// <param name="userSyncConfiguration">The user sync configuration to be used</param>
        /// <param name="execMode">The executio mode of the scheduled task</param>
        [OperationContract]
        ScheduleSpecDto ScheduleUserSyncTask(UserSyncConfiguration userSyncConfiguration, TriggerDto trigger, ExecProcessModel execMode);

        /// <summary>
        /// Schedules a Meridian 360 Lookup Sync
        /// </summary>
        [OperationContract]
        ScheduleSpecDto ScheduleM360LookupSyncTask(TriggerDto trigger, ExecProcessModel execMode);

        /// <summary>
        /// Schedules a Meridian 360 User Sync
        /// </summary>
        [OperationContract]
        ScheduleSpecDto ScheduleM360UserSyncTask(TriggerDto trigger, ExecProcessModel execMode);

        /// <summary>
        /// Schedules a Meridian 360 Security Sync
        /// </summary>
        [OperationContract]
        ScheduleSpecDto ScheduleM360SecuritySyncTask(TriggerDto trigger, ExecProcessModel execMode);

        /// <summary>
        /// Retrieve batch publish settings
        /// </summary>
        [OperationContract]
        BatchPublishData GetBatchItems(string uniqueID);

        /// <summary>
        /// Save/Replace new batch settings
        /// </summary>
        [OperationContract]
        void UpdateBatchItems(string uniqueID, BatchPublishData batchData);
    }
}
