/*
 * These tests run the hosted scheduler service against a configuration database that cannot be
 * reached, so scheduling, listing, launching and deleting each end at the first database command.
 * Every test gets a fresh temporary DataPath and database registration in the constructor, and
 * Dispose undoes both. Other tests need no database: they check how triggers become Windows Task
 * Scheduler triggers and how a queued request runs in the engine through a VolatileExecutionStore.
 * The schedule-history filter is checked by placing a RealProxy scheduler at the front of the
 * catalog's service list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Scheduler;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.Dms.Explorer.Services;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.Services.Configuration;
using FenveTor.EnterpriseService.Services.Scheduler;
using FenveTor.EnterpriseService.TaskManagement;
using FenveTor.EnterpriseService.TaskManagement.Data;
using Polly.CircuitBreaker;
using Xunit;
using Win = Microsoft.Win32.TaskScheduler;
using WcfCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace Enterprise.Tests.EnterpriseService
{
    /// <summary>
    /// The scheduler service as the program hosts it, with the configuration database registered
    /// at a SQL Server address where none listens: each job runs up to the first database command.
    /// </summary>
    public class TaskSchedulerServiceTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the setting before
        /// the constructor replaces it, and Dispose puts it back.
        /// </summary>
        private readonly string _previousDataPath = AppConfigManager.DataPath;
        /// <summary>
        /// This also runs before the constructor body, so the service is created before DataPath
        /// and the database registration change.
        /// </summary>
        private readonly TaskSchedulerService _service = new TaskSchedulerService();

        public TaskSchedulerServiceTests()
        {
            AppConfigManager.DataPath = Path.Combine(Path.GetTempPath(), "scheduler-" + Guid.NewGuid().ToString("N"));
            // Connect Timeout=1 keeps each failing connection attempt to about one second.
            PersistanceHelper.RegisterDatabase("Data Source=127.0.0.1,1;Initial Catalog=es;Connect Timeout=1", DbProviderCategory.Sql);
        }

        public void Dispose()
        {
            // The temporary folder is deleted before DataPath is restored, because the delete
            // reads DataPath and would otherwise remove the previous data folder.
            PersistanceHelper.Reset();
            try { Directory.Delete(AppConfigManager.DataPath, true); } catch { }
            AppConfigManager.DataPath = _previousDataPath;
        }

        /// <summary>
        /// The first database command fails: with a SqlException, or with Polly's
        /// BrokenCircuitException while the process-wide breaker of SQL calls is open (transient
        /// SQL errors of another test open it for 30 seconds).
        /// </summary>
        private static void AssertStopsAtTheDatabase(Action job)
        {
            // Record.Exception returns null when the job does not throw, and the assertion message
            // then reads "no failure".
            var failure = Record.Exception(job);
            Assert.True(failure is SqlException || failure is BrokenCircuitException, failure == null ? "no failure" : failure.ToString());
        }

        private static TriggerDto Daily()
        {
            // This starts on 2030-01-01 at 02:30 and recurs every day;
            // Triggers_BecomeWindowsTriggersOfTheirKind reuses it and checks that start.
            return new TriggerDto { Type = TriggerType.Daily, UserName = "CORP\\svc", Password = "pw", Daily = new DailyTrigger { StartDate = new DateTime(2030, 1, 1, 2, 30, 0), RecurFrequency = 1 } };
        }

        [Fact]
        public void SchedulePublishAndUserSync_ThenList_ReachTheScheduleTable()
        {
            var source = new List<DmsSpecification> { new MeridianSpecification { Name = "Vault" } };
            var target = new List<DmsSpecification> { new ExplorerSpecification { Name = "Portal" } };

            AssertStopsAtTheDatabase(() => _service.SchedulePublishTask("Job", source, target, Daily(), ExecProcessModel.Normal));
            AssertStopsAtTheDatabase(() => _service.ScheduleUserSyncTask(new UserSyncConfiguration { Name = "Directory" }, Daily(), ExecProcessModel.AppDomain));
            AssertStopsAtTheDatabase(() => _service.GetAll());
        }

        [Fact]
        public void Schedule_WithoutTrigger_IsRefusedBeforeTheDatabase()
        {
            // A null trigger is rejected with ArgumentNullException, so this call never reaches
            // the database and needs no AssertStopsAtTheDatabase.
            Assert.Throws<ArgumentNullException>(() => _service.ScheduleM360LookupSyncTask(null, ExecProcessModel.TaskManager));
        }

        [Fact]
        public void LaunchNow_LoadsTheSchedule_AndItsTaskRunsInTheEngine()
        {
            // Only UniqueID is set, which is enough to look the schedule up, and that lookup is
            // where the call stops.
            AssertStopsAtTheDatabase(() => _service.LaunchNow(new ScheduleSpecDto { UniqueID = "a1" }));

            // The loaded schedule goes to the engine's request queue (here the first command) ...
            var purge = new ScheduleDefinitionDto { UniqueID = "a1", Type = ScheduledTaskType.ImportedPortalPackagePurge, ExecMode = ExecProcessModel.Isolated };
            AssertStopsAtTheDatabase(() => TaskSchedulerService.Launch(purge));

            // ... where the engine finds the task of its kind by id and runs it with the schedule's
            // mode: the purge task starts and stops at the package profiles of the database.
            var input = TaskSchedulerService.CreateInputs(purge).Single();
            // Single throws unless CreateInputs yields exactly one input, and that input carries
            // the schedule's ExecMode (Isolated) as its Process.
            Assert.Equal(ExecProcessModel.Isolated, input.Process);
            var store = new VolatileExecutionStore();
            var token = new TaskToken(Guid.NewGuid().ToString("N"), DateTime.UtcNow);
            // The first argument is the id the engine resolves to a task, and the input is
            // serialized by the engine itself.
            var request = new DbTaskRequestDto("ES.System.ImportedPortalPackagePurgeTask", input.UniqueInputID, TaskExecution.Engine.SerializeInput(input));
            // The request is queued under the same token that RunRequest receives and that
            // GetState reads afterwards.
            store.QueueRequest(request, token, input.Description, 0, "here");
            TaskExecution.Engine.RunRequest(request, token, store);

            var state = store.GetState(token);
            // A set StartedAt shows the task began, and the Failed status is the database failure
            // inside the purge task.
            Assert.NotEqual(default(DateTime), state.StartedAt);
            Assert.Equal(TaskExecutionStatus.Failed, state.Status);
        }

        [Fact]
        public void Launch_KindWithoutTask_OrUnknownTaskID_Fails()
        {
            var validate = new ScheduleDefinitionDto { UniqueID = "v1", Type = ScheduledTaskType.ValidateSync };
            // ValidateSync has no task to run, so Launch refuses it with NotSupportedException
            // before any database command.
            Assert.Throws<NotSupportedException>(() => TaskSchedulerService.Launch(validate));

            var unknown = Assert.Throws<InvalidOperationException>(() => TaskExecution.Engine.EnqueueExecutionRequest("ES.NoSuchTask", new UserSyncInput()));
            Assert.Equal("No task is defined for 'ES.NoSuchTask'.", unknown.Message);
        }

        [Fact]
        public void ScheduleSwitch_AsksTheRunningServiceToLaunch()
        {
            // What a fired Windows task runs; other starts go on to hosting. Mono's WCF client has
            // no session channels, which the service's message-secured binding needs.
            Assert.False(ScheduledLaunch.TryRun(new[] { "/c" }));
            // Unlike "/c", "/SCHEDULE" with an id is taken as a schedule launch, and the call to
            // the running service then fails in the WCF client.
            var call = Assert.Throws<InvalidOperationException>(() => ScheduledLaunch.TryRun(new[] { "/SCHEDULE", "a1" }));
            Assert.Contains("IRequestSessionChannel", call.Message);
        }

        [Fact]
        public void DisableAndDelete_ReachTheWindowsTaskSchedulerAndTheScheduleTable()
        {
            var spec = new ScheduleSpecDto { UniqueID = "a1" };
            // Toggling goes to the Windows Task Scheduler, which is not available on this
            // platform, so no database failure is expected here.
            Assert.Throws<PlatformNotSupportedException>(() => _service.ToggleTaskStatus(spec));
            AssertStopsAtTheDatabase(() => _service.DeleteSchedule(spec));
        }

        [Fact]
        public void ScheduleHistoryAndRepositoryTasks_AskTheHostedScheduler()
        {
            // The configuration services find the scheduler through the catalog, so it has to be
            // enlisted before they are called.
            WcfCatalog.Wcf.Catalog.EnlistService(typeof(TaskSchedulerService));

            AssertStopsAtTheDatabase(() => new UserSyncConfigurationService().LoadScheduleHistory("Directory"));
            AssertStopsAtTheDatabase(() => new DaldeVikConfigurationService().LoadRepositoryTask("Main", ScheduledTaskType.ThumbnailGen));
        }

        /// <summary>
        /// A scheduler holding the user sync schedules of two configurations and a purge.
        /// </summary>
        private sealed class SyncSchedules : RealProxy
        {
            /// <summary>
            /// The transparent proxy implements ITaskSchedulerService, and each call on it goes to
            /// Invoke.
            /// </summary>
            public SyncSchedules() : base(typeof(ITaskSchedulerService)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Only GetAll is answered, so any other scheduler call made by the code under test
                // fails the test.
                if (call.MethodName != "GetAll") throw new NotSupportedException(call.MethodName);
                // Two SyncAD schedules differ only by name, and the DataPurge shares the name
                // "Directory", so a correct result needs both the name and the type to match.
                var all = new Collection<ScheduleSpecDto>
                {
                    new ScheduleSpecDto { UniqueID = "s1", Name = "Directory", Type = ScheduledTaskType.SyncAD },
                    new ScheduleSpecDto { UniqueID = "s2", Name = "Branch", Type = ScheduledTaskType.SyncAD },
                    new ScheduleSpecDto { UniqueID = "p1", Name = "Directory", Type = ScheduledTaskType.DataPurge },
                };
                // The collection is returned as GetAll's return value, with no out arguments.
                return new ReturnMessage(all, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void ScheduleHistory_ListsTheSchedulesOfTheNamedSyncConfigurationOnly()
        {
            // _allServices is private to the catalog, so it is read by reflection to place the
            // proxy directly in its list.
            var services = (List<object>)typeof(WcfCatalog.Wcf).GetField("_allServices", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(WcfCatalog.Wcf.Catalog);
            object scheduler = new SyncSchedules().GetTransparentProxy();
            // Inserting at index 0 puts the proxy ahead of any TaskSchedulerService that another
            // test may have enlisted.
            services.Insert(0, scheduler);
            try
            {
                // Only s1 is expected: s2 has another name, and p1 is a DataPurge schedule.
                Assert.Equal(new[] { "s1" }, new UserSyncConfigurationService().LoadScheduleHistory("Directory").Select(p => p.UniqueID));
            }
            finally
            {
                // The proxy is removed by reference in finally, so the shared catalog is restored
                // even when the assertion fails.
                services.RemoveAll(p => ReferenceEquals(p, scheduler));
            }
        }

        [Fact]
        public void Triggers_BecomeWindowsTriggersOfTheirKind()
        {
            var daily = Daily();
            // A RecurFrequency of 2 should come out as a DaysInterval of 2.
            daily.Daily.RecurFrequency = 2;
            daily.Daily.AllowRepeating = true;
            // OneHour and TwelveHours should come out as a one-hour interval repeated over twelve
            // hours.
            daily.Daily.Repetition = new RepetitionPattern { Interval = RepeatFrequency.OneHour, Duration = RepeatFrequency.TwelveHours };
            var everyOtherDay = Assert.IsType<Win.DailyTrigger>(WindowsScheduledTasks.CreateTrigger(daily));
            Assert.Equal(2, everyOtherDay.DaysInterval);
            Assert.Equal(new DateTime(2030, 1, 1, 2, 30, 0), everyOtherDay.StartBoundary);
            Assert.Equal(TimeSpan.FromHours(1), everyOtherDay.Repetition.Interval);
            Assert.Equal(TimeSpan.FromHours(12), everyOtherDay.Repetition.Duration);

            // Week days 1 and 5 map to Monday and Friday, so 0 is Sunday, as the week-based
            // monthly case below also shows.
            var weekly = new TriggerDto { Type = TriggerType.Weekly, Weekly = new WeeklyTrigger { WeekDays = new List<int> { 1, 5 } } };
            Assert.Equal(Win.DaysOfTheWeek.Monday | Win.DaysOfTheWeek.Friday, Assert.IsType<Win.WeeklyTrigger>(WindowsScheduledTasks.CreateTrigger(weekly)).DaysOfWeek);

            // With SpecificDateUsed set, the result is a day-of-month trigger; months 1 and 12
            // give January and December, so months count from 1.
            var byDate = new TriggerDto { Type = TriggerType.Monthly, Monthly = new MonthTrigger { SpecificDateUsed = true, Days = new List<int> { 15 }, Months = new List<int> { 1, 12 } } };
            var monthly = Assert.IsType<Win.MonthlyTrigger>(WindowsScheduledTasks.CreateTrigger(byDate));
            Assert.Equal(new[] { 15 }, monthly.DaysOfMonth);
            Assert.Equal(Win.MonthsOfTheYear.January | Win.MonthsOfTheYear.December, monthly.MonthsOfYear);

            // Without specific dates the result is a day-of-week trigger, where week 1 is the
            // first week and 5 the last.
            var byWeek = new TriggerDto { Type = TriggerType.Monthly, Monthly = new MonthTrigger { WeekSpecification = new List<int> { 1, 5 }, WeekSpecDays = new List<int> { 0 }, Months = new List<int> { 6 } } };
            var firstAndLastSunday = Assert.IsType<Win.MonthlyDOWTrigger>(WindowsScheduledTasks.CreateTrigger(byWeek));
            Assert.Equal(Win.WhichWeek.FirstWeek | Win.WhichWeek.LastWeek, firstAndLastSunday.WeeksOfMonth);
            Assert.Equal(Win.DaysOfTheWeek.Sunday, firstAndLastSunday.DaysOfWeek);

            // A Once trigger becomes a single TimeTrigger that starts at the given date.
            var once = new TriggerDto { Type = TriggerType.Once, Once = new OnceTrigger { StartDate = new DateTime(2030, 5, 1, 8, 0, 0) } };
            Assert.Equal(new DateTime(2030, 5, 1, 8, 0, 0), Assert.IsType<Win.TimeTrigger>(WindowsScheduledTasks.CreateTrigger(once)).StartBoundary);
        }
    }
}
