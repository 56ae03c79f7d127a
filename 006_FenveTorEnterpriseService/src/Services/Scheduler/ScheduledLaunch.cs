using System;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Scheduler;
using FenveTor.EnterpriseService.Supports;

namespace FenveTor.EnterpriseService.Services.Scheduler
{
    /// <summary>
    /// What a schedule's Windows task runs when its trigger fires: the program with "/schedule"
    /// and the schedule's id, which asks the running service on this machine to launch it.
    /// </summary>
    internal static class ScheduledLaunch
    {
        internal const string Switch = "/schedule";

        /// <summary>
        /// Launches the schedule named after the switch; false when the arguments have none.
        /// </summary>
        internal static bool TryRun(string[] args)
        {
            int index = Array.FindIndex(args, p => p.Equals(Switch, StringComparison.OrdinalIgnoreCase));
            if (index < 0 || index + 1 >= args.Length)
                return false;

            using (var scheduler = DiscoveryFactory.CreateChannel<ITaskSchedulerService>(MachineName.GetLocalMachineName(true), AppSettingsReader.HttpPort))
            {
                scheduler.Client.LaunchNow(new ScheduleSpecDto { UniqueID = args[index + 1] });
            }
            return true;
        }
    }
}
