/*
 * Keeps one Windows Task Scheduler task per schedule in a single folder and maps each task back
 * onto the schedule's data. The task is named by the schedule's unique id. Register builds a task
 * definition from the trigger DTO through CreateTrigger and stores it with the trigger's account
 * and password. Fill, Toggle and Delete find the same task again through the path GetPath builds.
 * Every public operation opens its own TaskService through OpenService and disposes it before
 * returning, so no scheduler connection is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using Win = Microsoft.Win32.TaskScheduler;

namespace FenveTor.EnterpriseService.Services.Scheduler
{
    /// <summary>
    /// The Windows Task Scheduler side of the schedules: one task per schedule in the program's
    /// folder, named by the schedule's unique id, holding its trigger, account and state. When
    /// the trigger fires, the task starts the program with "/schedule" and the id.
    /// </summary>
    internal static class WindowsScheduledTasks
    {
        /// <summary>
        /// The folder sits directly under the scheduler's root. Register creates it on first use,
        /// and Delete looks only inside it.
        /// </summary>
        internal const string FolderName = "GarveTia";

        /// <summary>
        /// Builds the full scheduler path; for example, the id abc gives \GarveTia\abc. Fill and
        /// GetTask look tasks up by this path, while Register and Delete address the task by its
        /// bare name inside the folder.
        /// </summary>
        internal static string GetPath(string uniqueID)
        {
            return "\\" + FolderName + "\\" + uniqueID;
        }

        /// <summary>
        /// Creates or replaces the task of the schedule, run as the trigger's account.
        /// </summary>
        internal static void Register(string uniqueID, string description, TriggerDto when, bool enabled)
        {
            using (var service = OpenService())
            {
                // A fresh definition is built every time, so registering again replaces all
                // earlier triggers and actions instead of adding to them.
                var definition = service.NewTask();
                definition.RegistrationInfo.Description = description;
                definition.Settings.Enabled = enabled;
                definition.Triggers.Add(CreateTrigger(when));
                // The action points at the running program's own executable file.
                string program = Assembly.GetEntryAssembly().Location;
                // The arguments are the launch switch, one space and the id, and the working
                // directory is the executable's folder.
                definition.Actions.Add(new Win.ExecAction(program, ScheduledLaunch.Switch + " " + uniqueID, System.IO.Path.GetDirectoryName(program)));

                // When the folder is not found, it is created under the root folder, so the first
                // registration also makes the folder.
                var folder = service.GetFolder("\\" + FolderName) ?? service.RootFolder.CreateFolder(FolderName);
                // CreateOrUpdate overwrites a task of the same name. With the Password logon type,
                // the task runs as the trigger's user name and password.
                folder.RegisterTaskDefinition(uniqueID, definition, Win.TaskCreation.CreateOrUpdate,
                    when.UserName, when.Password, Win.TaskLogonType.Password);
            }
        }

        /// <summary>
        /// Fills the state of the schedule's task; a task missing from the scheduler leaves the
        /// state unknown.
        /// </summary>
        internal static void Fill(ScheduleSpecDto spec)
        {
            // Path is set before the lookup, so it is filled even when the task is missing.
            spec.Path = GetPath(spec.UniqueID);
            using (var service = OpenService())
            {
                var task = service.GetTask(spec.Path);
                if (task == null)
                {
                    // Only State is written here; every other field keeps the value the spec
                    // already had.
                    spec.State = Win.TaskState.Unknown.ToString();
                    return;
                }

                spec.State = task.State.ToString();
                spec.Running = task.State == Win.TaskState.Running;
                spec.Enabled = task.Enabled;
                spec.Description = task.Definition.RegistrationInfo.Description;
                spec.LastRunTime = task.LastRunTime;
                // A LastRunTime of DateTime.MinValue is taken to mean the task has never run.
                spec.NeverRunBefore = task.LastRunTime == DateTime.MinValue;
                spec.NextRunTime = task.NextRunTime;
                spec.NumberOfMissedRun = task.NumberOfMissedRuns;
                // Each trigger's own text form is joined with "; ", so two triggers A and B give
                // "A; B".
                spec.TriggerString = string.Join("; ", task.Definition.Triggers.Select(p => p.ToString()));
            }
        }

        internal static void Toggle(string uniqueID)
        {
            using (var service = OpenService())
            {
                // GetTask throws when the task is missing, so toggling an unknown schedule fails
                // instead of doing nothing.
                var task = GetTask(service, uniqueID);
                // Flips the current flag of the registered task, so two calls bring it back to its
                // first state.
                task.Enabled = !task.Enabled;
            }
        }

        internal static void Delete(string uniqueID)
        {
            using (var service = OpenService())
            {
                // A missing folder means there is no task to remove, so nothing is deleted and no
                // error is raised.
                var folder = service.GetFolder("\\" + FolderName);
                // Passing false asks the library not to throw when no task has this name, so
                // deleting twice does not fail.
                if (folder != null)
                    folder.DeleteTask(uniqueID, false);
            }
        }

        /// <summary>
        /// Off Windows the library cannot find the scheduler: its type initializer fails, and the
        /// half-made service then fails again in its finalizer, which ends the process; so it is
        /// not made there.
        /// </summary>
        private static Win.TaskService OpenService()
        {
            // Win32NT covers every NT-based Windows. Any other platform throws here, before the
            // library type is touched.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                throw new PlatformNotSupportedException("The Windows Task Scheduler is not on this machine.");
            return new Win.TaskService();
        }

        private static Win.Task GetTask(Win.TaskService service, string uniqueID)
        {
            var task = service.GetTask(GetPath(uniqueID));
            if (task == null)
                throw new InvalidOperationException(string.Format("The schedule '{0}' has no task in the Windows Task Scheduler.", uniqueID));
            return task;
        }

        #region triggers

        /// <summary>
        /// The Windows trigger of the trigger DTO: days of the week and week numbers count from 0
        /// (Sunday) and 1 (first week, 5 the last), months from 1 (January).
        /// </summary>
        internal static Win.Trigger CreateTrigger(TriggerDto when)
        {
            Win.Trigger trigger;
            TriggerBase settings;
            // Each case puts the DTO part that matches the type into settings, so the shared
            // boundary, limit, delay and repetition steps below read from that part only.
            switch (when.Type)
            {
                case TriggerType.Daily:
                // DailyRepeating builds the same daily trigger; its repetition comes only from the
                // shared repetition step below.
                case TriggerType.DailyRepeating:
                    settings = when.Daily;
                    // RecurFrequency is the day interval. A value of 0 or a negative value becomes
                    // 1, so the trigger runs at least every day.
                    trigger = new Win.DailyTrigger((short)Math.Max(1, settings.RecurFrequency));
                    break;
                case TriggerType.Weekly:
                    settings = when.Weekly;
                    // Weekday numbers become flag bits, so [1, 3] gives 2 | 8 = 10. The week
                    // interval is clamped to at least 1, like the daily one.
                    trigger = new Win.WeeklyTrigger(DaysOfWeek(when.Weekly.WeekDays), (short)Math.Max(1, settings.RecurFrequency));
                    break;
                case TriggerType.Monthly:
                    var monthly = when.Monthly;
                    settings = monthly;
                    // Months count from 1, so month 1 takes bit 0; for example, [1, 12] gives 1 |
                    // 2048 = 2049.
                    var months = (Win.MonthsOfTheYear)Flags(monthly.Months, 1);
                    // A specific-date schedule lists days of the month, and a missing list gives
                    // an empty array. Otherwise weekday and week-number flags are used, where
                    // weeks [1, 5] give 1 | 16 = 17.
                    if (monthly.SpecificDateUsed)
                        trigger = new Win.MonthlyTrigger { DaysOfMonth = (monthly.Days ?? new List<int>()).ToArray(), MonthsOfYear = months };
                    else
                        trigger = new Win.MonthlyDOWTrigger(DaysOfWeek(monthly.WeekSpecDays), months, (Win.WhichWeek)Flags(monthly.WeekSpecification, 1));
                    break;
                case TriggerType.Once:
                    settings = when.Once;
                    // A one-time trigger needs no settings of its own; the start boundary set
                    // below is its run time.
                    trigger = new Win.TimeTrigger();
                    break;
                default:
                    // Any other trigger type is rejected before any settings are read.
                    throw new NotSupportedException(string.Format("Trigger type {0} is not supported.", when.Type));
            }

            // The start boundary is always set. The end boundary and the execution limit are set
            // only when their Allow flags are on.
            trigger.StartBoundary = settings.StartDate;
            if (settings.AllowEndBoundary)
                trigger.EndBoundary = settings.EndBoundary;
            if (settings.AllowExecutionTimeLimit)
                trigger.ExecutionTimeLimit = ToTimeSpan(settings.ExecutionTimeLimit);
            // The random delay is applied only when the trigger type implements ITriggerDelay; for
            // any other type the setting is dropped without error.
            if (settings.AllowRandomDelay && trigger is Win.ITriggerDelay)
                ((Win.ITriggerDelay)trigger).Delay = ToTimeSpan(settings.RandomDelay);
            // Repetition needs both the flag and a repetition object. If the flag is on but the
            // object is null, the trigger gets no repetition.
            if (settings.AllowRepeating && settings.Repetition != null)
            {
                trigger.Repetition.Interval = ToTimeSpan(settings.Repetition.Interval);
                trigger.Repetition.Duration = ToTimeSpan(settings.Repetition.Duration);
                trigger.Repetition.StopAtDurationEnd = settings.Repetition.StopAtDurationEnd;
            }
            return trigger;
        }

        private static Win.DaysOfTheWeek DaysOfWeek(List<int> days)
        {
            return (Win.DaysOfTheWeek)Flags(days, 0);
        }

        private static int Flags(List<int> values, int first)
        {
            // ORs in one bit per value, shifted by the value minus first. A null or empty list
            // gives 0, and a repeated value sets the same bit only once.
            return (values ?? new List<int>()).Aggregate(0, (flags, value) => flags | (1 << (value - first)));
        }

        /// <summary>
        /// Maps the fixed repeat choices to time spans. It serves the repetition interval and
        /// duration, the execution limit and the random delay.
        /// </summary>
        internal static TimeSpan ToTimeSpan(RepeatFrequency frequency)
        {
            switch (frequency)
            {
                case RepeatFrequency.ThirtySecs: return TimeSpan.FromSeconds(30);
                case RepeatFrequency.OneMin: return TimeSpan.FromMinutes(1);
                case RepeatFrequency.FiveMins: return TimeSpan.FromMinutes(5);
                case RepeatFrequency.ThirtyMins: return TimeSpan.FromMinutes(30);
                case RepeatFrequency.OneHour: return TimeSpan.FromHours(1);
                case RepeatFrequency.TwoHours: return TimeSpan.FromHours(2);
                case RepeatFrequency.FourHours: return TimeSpan.FromHours(4);
                case RepeatFrequency.EightHours: return TimeSpan.FromHours(8);
                case RepeatFrequency.TwelveHours: return TimeSpan.FromHours(12);
                case RepeatFrequency.OneDay: return TimeSpan.FromDays(1);
                case RepeatFrequency.ThreeDays: return TimeSpan.FromDays(3);
                // Any value not listed maps to TimeSpan.Zero.
                default: return TimeSpan.Zero;
            }
        }

        #endregion
    }
}
