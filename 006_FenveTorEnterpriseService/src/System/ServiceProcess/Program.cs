/*
 * Starts the process for a scheduled run, as a Windows service, or as a console host when "/c" or
 * "/command" is passed.
 */
using System;
using FenveTor.EnterpriseService;

namespace System.ServiceProcess
{
    public static class Program
    {
        internal const string SERVICE_NAME = "Config";

        public static void Main(string[] args)
        {
            // A schedule's Windows task starts the program with "/schedule <id>".
            if (FenveTor.EnterpriseService.Services.Scheduler.ScheduledLaunch.TryRun(args))
                return;

            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new WinEnterpriseService() };
            ProgHelper.DoWork(ServicesToRun, args);
        }
    }

    public static class ProgHelper
    {
        /// <summary>
        /// The switch is matched case-insensitively anywhere in args. In console mode, each service
        /// implementing ICommandLineSupportedService is started, the process waits for a key press,
        /// and then the same services are stopped. Otherwise ServiceBase.Run hands control to the
        /// service control manager.
        /// </summary>
        public static void DoWork(ServiceBase[] ServicesToRun, string[] args)
        {
            bool isCommandLine = false;

            foreach (string s in args)
            {
                if ((s.ToLower() == "/c") || (s.ToLower() == "/command"))
                {
                    isCommandLine = true;
                    break;
                }
            }

            if (isCommandLine)
            {
                // The event source is created only for an interactive session, before any service
                // writes to it.
                if (System.Environment.UserInteractive)
                {
                    WinEnterpriseServiceEventLog.EnsureExists();
                }

                foreach (ServiceBase serviceBase in ServicesToRun)
                {
                    if (serviceBase is ICommandLineSupportedService)
                    {
                        (serviceBase as ICommandLineSupportedService).CmdStart(args);
                    }
                }
                // Blocks until a key is pressed, keeping the hosted services running.
                Console.ReadKey();
            }
            else
            {
                ServiceBase.Run(ServicesToRun);
            }


            if (isCommandLine)
            {
                foreach (ServiceBase serviceBase in ServicesToRun)
                {
                    if (serviceBase is ICommandLineSupportedService)
                    {
                        (serviceBase as ICommandLineSupportedService).CmdStop();
                    }
                }
            }
        }
    }
}
