/*
 * JSON web methods for the schedule screens that pass requests on to the task-scheduler service
 * and, for publish jobs, to the publishing-configuration service, each call opening its own
 * disposable service client in a using block. Schedules go out with each trigger's dates split
 * into display strings by ProcessDatesForUI. They come back with strings that ParseUIDates folds
 * into the trigger's DateTime fields. ProcessUIDates does that parsing, plus the monthly day
 * check, before a trigger change, a batch schedule or a single publish schedule is sent on. Batch
 * publish items are stored per schedule id and shown with display names looked up among the
 * publish configurations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Scheduler;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.LocalDtos;

namespace FenveTor.Hyperion.Business.WebApi
{
    public sealed class ScheduleApi : JsonServiceBase
    {
        [JsonMethod("LAUNCH_SCHEDULED_TASK",
                    EnterprisePermission.ViewCurrentUser, EnterprisePermission.ManageSchedules)]
        public object LaunchNow(ScheduleSpecDto schedule)
        {
            using (ServiceClientWrapper<ITaskSchedulerService> broker = ProxyFacade.GetTaskSchedulerClientContract())
            {
                // The reply carries only the service's boolean result; the schedule is passed on
                // as received, with no date parsing.
                return new
                {                    
                    success = broker.Client.LaunchNow(schedule)
                };
            }
        }

        [JsonMethod("CHANGE_TRIGGER",
                    EnterprisePermission.ViewCurrentUser, EnterprisePermission.ManageSchedules)]
        public object ChangeSchedule(ScheduleSpecDto schedule, TriggerDto newTrigger)
        {
            using (ServiceClientWrapper<ITaskSchedulerService> broker = ProxyFacade.GetTaskSchedulerClientContract())
            {
                // ProcessUIDates rewrites newTrigger's DateTime fields from its strings in place,
                // so it must run before ChangeTriggerConfig sees the trigger. A false result (null
                // trigger, or a monthly day that no chosen month contains) returns the error
                // without calling ChangeTriggerConfig.
                if (!ProcessUIDates(newTrigger))
                {
                    return new
                    {
                        success = false,
                        errorMsg = "You have selected a day that is not in any of the specified months. You must include at least one month that has all of the selected days."
                    };
                }
                return new
                {
                    success = broker.Client.ChangeTriggerConfig(schedule, newTrigger),
                    errorMsg = ""
                };
            }
        }

        [JsonMethod("LOAD_SCHEDULED_TASKS",
            EnterprisePermission.ViewCurrentUser, EnterprisePermission.ManageSchedules)]
        public object GetAllScheduledTasks(bool loadAll, ScheduledTaskType stype)
        {
            using (ServiceClientWrapper<ITaskSchedulerService> broker = ProxyFacade.GetTaskSchedulerClientContract())
            {
                // All schedules are fetched and then filtered here rather than on the service;
                // with loadAll false, only those whose Type equals stype are kept.
                var schedules = broker.Client.GetAll().ToList();
                if (!loadAll)
                {
                    schedules = schedules.Where(r => r.Type == stype).ToList();
                }

                // totalCount is therefore the number left after filtering, not the number the
                // service holds.
                int count = 0;
                if (schedules != null) count = schedules.Count;

                List<ScheduleSpecDto> specs = new List<ScheduleSpecDto>(count);

                if (schedules != null)
                {
                    foreach (ScheduleSpecDto sch in schedules)
                    {
                        if (sch.Trigger != null)
                        {
                            // Each trigger type keeps its dates in its own sub-object, so only the
                            // one matching Type is formatted. Any type other than DailyRepeating,
                            // Monthly or Once is handled as Weekly.
                            if (sch.Trigger.Type == TriggerType.DailyRepeating)
                            {
                                ProcessDatesForUI(sch.Trigger.Daily);
                            }
                            else if (sch.Trigger.Type == TriggerType.Monthly)
                            {
                                ProcessDatesForUI(sch.Trigger.Monthly);
                            }
                            else if (sch.Trigger.Type == TriggerType.Once)
                            {
                                ProcessDatesForUI(sch.Trigger.Once);
                            }
                            else
                            {
                                ProcessDatesForUI(sch.Trigger.Weekly);
                            }
                        }

                        // Schedules without a trigger are still returned, just with no display
                        // strings filled in.
                        specs.Add(sch);
                    }
                }

                return new
                {
                    data = specs,
                    totalCount = count
                };
            }
        }

        /// <summary>
        /// The date strings use the current culture. The time strings use the en-US form "h:mm tt",
        /// e.g. "2:30 PM", which ParseUIDates expects back. The end strings are set only when AllowEndBoundary
        /// is true.
        /// </summary>
        private void ProcessDatesForUI(TriggerBase trigger)
        {
            trigger.StartDateString = trigger.StartDate.ToShortDateString();
            var timeculture = new System.Globalization.CultureInfo("en-US");
            trigger.StartTimeString = trigger.StartDate.ToString("h:mm tt", timeculture);
            if (trigger.AllowEndBoundary)
            {
                trigger.EndBoundaryDate = trigger.EndBoundary.ToShortDateString();
                trigger.EndBoundaryTime = trigger.EndBoundary.ToString("h:mm tt", timeculture);
            }
        }

        [JsonMethod("ToggleTaskEnableDisableFlag",
            EnterprisePermission.ViewCurrentUser, EnterprisePermission.ManageSchedules)]
        public object ToggleTaskEnableDisableFlag(ScheduleSpecDto Spec)
        {
            using (ServiceClientWrapper<ITaskSchedulerService> broker = ProxyFacade.GetTaskSchedulerClientContract())
            {
                // The reply reports success true whenever ToggleTaskStatus returns; an exception
                // from the service leaves the method instead of giving success false.
                broker.Client.ToggleTaskStatus(Spec);
            }


            return new
            {
                success = true
            };
        }

        [JsonMethod("DeleteSchedule",
            EnterprisePermission.ViewCurrentUser, EnterprisePermission.ManageSchedules)]
        public object DeleteSchedule(ScheduleSpecDto Spec)
        {
            using (ServiceClientWrapper<ITaskSchedulerService> broker = ProxyFacade.GetTaskSchedulerClientContract())
            {
                // As with toggling, success is true once the call returns, and a service exception
                // propagates instead.
                broker.Client.DeleteSchedule(Spec);
            }

            return new
            {
                success = true
            };

        }

        [JsonMethod("LOAD_BATCH_ITEMS", EnterprisePermission.ViewCurrentUser,
            EnterprisePermission.ManageSchedules)]
        public object LoadBatchItems(string uniqueID)
        {
            // Stays empty when the scheduler has no batch data for uniqueID, so the reply then has
            // no units and a null ContinueOnFail.
            List<object> items = new List<object>();
            using (ServiceClientWrapper<ITaskSchedulerService> broker = ProxyFacade.GetTaskSchedulerClientContract())
            {
                BatchPublishData data = broker.Client.GetBatchItems(uniqueID);
                if (data != null)
                {
                    using (
                        ServiceClientWrapper<IPublishingConfigurationService> brokerPubConfig =
                            ProxyFacade.GetPublishClientContract())
                    {
                        // Publish configurations are fetched once and searched for each unit,
                        // rather than queried per unit.
                        var configList = brokerPubConfig.Client.GetConfigurations(false);     // Get all publish jobs 
                        foreach (var unit in data.Units)
                        {
                            string displayName = unit.JobName;
                            // The job name is matched ignoring case, so a unit job "nightly" picks
                            // up the DisplayName of configuration "Nightly"; with no match, the
                            // stored job name is shown.
                            var config = configList.FirstOrDefault(job => job.Name.Equals(unit.JobName, StringComparison.OrdinalIgnoreCase));
                            if (config != null) displayName = config.DisplayName;

                            items.Add(
                                new
                                {
                                    DisplayName = displayName,
                                    JobName = unit.JobName,
                                    SourceName = unit.SourceName,
                                    TargetName = unit.TargetName
                                });
                        }
                    }
                }

                return new { Units = items, ContinueOnFail = data?.ContinueOnFail };
            }
        }

        /// <summary>
        /// Despite sharing the LoadBatchItems name, this overload writes: it sends a new
        /// BatchPublishData built only from the given units and flag, and reports success once
        /// UpdateBatchItems returns.
        /// </summary>
        [JsonMethod("UPDATE_BATCH_ITEMS", EnterprisePermission.ViewCurrentUser, EnterprisePermission.ManageSchedules)]
        public object LoadBatchItems(string uniqueID, List<BatchPublishUnit> batches, bool continueOnFail)
        {
            using (ServiceClientWrapper<ITaskSchedulerService> broker = ProxyFacade.GetTaskSchedulerClientContract())
            {
                BatchPublishData data = new BatchPublishData
                {
                    Units = batches,
                    ContinueOnFail = continueOnFail
                };
                broker.Client.UpdateBatchItems(uniqueID, data);

                return new
                {
                    success = true
                };
            }
        }

        [JsonMethod("NewBatchPublishTaskSchedule", EnterprisePermission.ViewCurrentUser, EnterprisePermission.ManageSchedules)]
        public object ScheduleNewBatchPublishTask(List<BatchPublishUnit> batch, TriggerDto trigger, bool continueOnFail)
        {
            var data = new BatchPublishData
            {
                ContinueOnFail = continueOnFail
            };
            // The trigger is checked before either service is contacted, so a monthly trigger with
            // a day outside every chosen month returns the error without building any units.
            if (!ProcessUIDates(trigger))
            {
                return new
                {
                    success = false,
                    errorMsg = "You have selected a day that is not in any of the specified months. You must include at least one month that has all of the selected days."
                };
            }
            using (ServiceClientWrapper<IPublishingConfigurationService> brokerPubConfig = ProxyFacade.GetPublishClientContract())
            {
                var configs = brokerPubConfig.Client.GetConfigurations(false);

                // Each incoming unit names its job, source and target. The matching
                // configuration's systems are converted to the local form so names can be compared
                // ignoring case, and the matched systems are converted back and stored as strings.
                foreach (var bi in batch)
                {
                    var selectedConfig = configs.FirstOrDefault(c => c.Name.Equals(bi.JobName, StringComparison.OrdinalIgnoreCase));
                    var listTheirSystems = selectedConfig.SourceSystems.Select(sys => DmsAgileSpec.ToBlackBox(sys)).ToList();
                    var listMySystems = selectedConfig.TargetSystems.Select(sys => DmsAgileSpec.ToBlackBox(sys)).ToList();

                    var tsys = listTheirSystems.FirstOrDefault(src => src.Name.Equals(bi.SourceName, StringComparison.OrdinalIgnoreCase));
                    var msys = listMySystems.FirstOrDefault(tgt => tgt.Name.Equals(bi.TargetName, StringComparison.OrdinalIgnoreCase));

                    data.Units.Add(new BatchPublishUnit()
                    {
                        JobName = selectedConfig.Name,
                        SourceName = DmsAgileSpec.ToWhiteBox(tsys).ToString(),
                        TargetName = DmsAgileSpec.ToWhiteBox(msys).ToString()
                    });
                }
            }

            using (ServiceClientWrapper<ITaskSchedulerService> broker = ProxyFacade.GetTaskSchedulerClientContract())
            {
                // The schedule is created under SecurityUtils.UserName with
                // ExecProcessModel.Normal, and the schedule the service returns is handed back to
                // the caller.
                var resultSchedule = broker.Client.ScheduleBatchPublishTask(SecurityUtils.UserName, data, trigger, ExecProcessModel.Normal);

                return new
                {
                    success = true,
                    schedule = resultSchedule,
                    errorMessage = ""
                };
            }
        }

        [JsonMethod("SCHEDULE_PUB_TASK", EnterprisePermission.ViewCurrentUser, EnterprisePermission.ManageSchedules)]
        public object ScheduleNewTask(
            string JobName,
            List<DmsAgileSpec> SourceSystem,
            List<DmsAgileSpec> TargetSystem,
            TriggerDto TriggerInfo)
        {
            // A false result from ProcessUIDates (null trigger, or monthly days fitting no chosen
            // month) skips scheduling and returns success false with taskInPast set.
            if (ProcessUIDates(TriggerInfo))
            {
                using (ServiceClientWrapper<ITaskSchedulerService> broker = ProxyFacade.GetTaskSchedulerClientContract())
                {
                    // Source and target systems are converted from the local spec form to the
                    // service form before the call.
                    var spec = broker.Client.SchedulePublishTask(JobName, SourceSystem.Select((DmsAgileSpec p) => DmsAgileSpec.ToWhiteBox(p)).ToList(), TargetSystem.Select((DmsAgileSpec p) => DmsAgileSpec.ToWhiteBox(p)).ToList(), TriggerInfo, ExecProcessModel.Normal);

                    return new
                    {
                        success = true,
                        schedule = spec,
                        errorMsg = ""
                    };
                }
            }

            return new
            {
                success = false,
                taskInPast = true
            };

        }

        /// <summary>
        /// Returns false only for a null trigger or for a monthly trigger with an impossible day;
        /// other trigger types pass once parsing succeeds. A time string in the wrong format makes
        /// ParseExact throw rather than return false, and the trigger is already modified when the
        /// monthly check runs.
        /// </summary>
        public static bool ProcessUIDates(TriggerDto newTrigger)
        {
            if (newTrigger == null) return false;

            bool isValidTime = true;

            if (newTrigger.Type == TriggerType.DailyRepeating)
            {
                ParseUIDates(newTrigger.Daily);
            }
            else if (newTrigger.Type == TriggerType.Monthly)
            {
                ParseUIDates(newTrigger.Monthly);
                // Month lengths come from the current year, so February counts 29 days only in a
                // leap year.
                var year = DateTime.Now.Year;
                var numberOfDays = newTrigger.Monthly.Months.Select(m => DateTime.DaysInMonth(year, m)).Distinct().ToList();
                // A day is invalid when it is longer than every chosen month, and the trigger
                // passes only if no day is invalid. Example: Months {2, 4} in a non-leap year give
                // lengths {28, 30}; day 30 fits April and passes, while day 31 fits neither and
                // makes the result false.
                isValidTime = newTrigger.Monthly.Days.Where(d => numberOfDays.Where(n => d <= n).Count() == 0).Count() == 0;
            }
            else if (newTrigger.Type == TriggerType.Once)
            {
                ParseUIDates(newTrigger.Once);
            }
            else
            {
                ParseUIDates(newTrigger.Weekly);
            }

            return isValidTime;
        }

        /// <summary>
        /// Changes the trigger in place, turning its display time strings back into DateTime
        /// values.
        /// </summary>
        private static void ParseUIDates(TriggerBase trigger)
        {
            var timeformat = "h:mm tt";
            var cultureformat = new System.Globalization.CultureInfo("en-US");
            var timestyles = System.Globalization.DateTimeStyles.None;
            // The start string must match "h:mm tt" exactly in en-US, as in "2:30 PM", or
            // ParseExact throws. Only the time of day of the parsed value is used.
            var start = DateTime.ParseExact(trigger.StartTimeString, timeformat, cultureformat, timestyles);

            // The parsed time is added to StartDate as a duration, so "2:30 PM" on a StartDate at
            // midnight gives 14:30 on that day.
            trigger.StartDate = trigger.StartDate.Add(start.TimeOfDay);

            if (trigger.AllowEndBoundary)
            {
                // Only the date part of EndBoundary is kept, and its time is replaced by the
                // parsed EndBoundaryTime. When AllowEndBoundary is false, the end values are left
                // as sent.
                var date = trigger.EndBoundary.Date;
                var end = DateTime.ParseExact(trigger.EndBoundaryTime, timeformat, cultureformat, timestyles);

                trigger.EndBoundary = date.Add(end.TimeOfDay);
            }
        }
    }
}
