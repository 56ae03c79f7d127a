/*
 * Defines the Windows service that hosts the enterprise services, along with its event log and its
 * installers. ProjectInstaller registers the service to run under NetworkService with automatic
 * start and adds event log installers for the fixed source name. At run time WinEnterpriseService
 * wires a ServiceHostingManager to that event log and starts or stops hosting from OnStart and
 * OnStop. Console mode reaches those through CmdStart and CmdStop.
 */
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Hosting;
using FenveTor.EnterpriseService.Properties;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.ServiceProcess;

namespace FenveTor.EnterpriseService
{
    internal class Constants
    {
    }

    /// <summary>
    /// Event log that writes under a fixed source name in the log of its base class.
    /// </summary>
    public class WinEnterpriseServiceEventLog : EnterpriseServerEventLog
    {
        private const string EventLogSourceName = "GarveTia Enterprise Server";

        public WinEnterpriseServiceEventLog()
            : base(EventLogSourceName)
        {
        }

        /// <summary>
        /// Creates the source in the base class's EventLogName only when it is not yet registered,
        /// so repeated calls do nothing.
        /// </summary>
        public static void EnsureExists()
        {
            if (!EventLog.SourceExists(EventLogSourceName))
            {
                EventLog.CreateEventSource(EventLogSourceName, EventLogName);
            }
        }

        /// <summary>
        /// Each read builds a new installer, so the project installer and the service installer
        /// each hold their own instance.
        /// </summary>
        internal static EventLogInstaller Installer
        {
            get
            {
                return new EnterpriseServerEventLogInstaller { Log = EventLogName, Source = EventLogSourceName };
            }
        }
    }


    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private readonly WinEnterpriseServiceInstaller _serviceInstaller;
        private IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller;

        /// <summary>
        /// Installers are added in this order: the NetworkService process installer from
        /// InitializeComponent, this event log, the event log installers from BCEvents, and last
        /// the service installer.
        /// </summary>
        public ProjectInstaller()
        {
            InitializeComponent();


            Installers.Add(WinEnterpriseServiceEventLog.Installer);

            //receive a collection of BC .NET eventLog installers and add to this installer
            foreach (Installer ins in FenveTor.Logging.BCEvents.LoadBCEventLogInstallers())
            {
                Installers.Add(ins);
            }

            _serviceInstaller = new WinEnterpriseServiceInstaller();
            Installers.Add(_serviceInstaller);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceProcessInstaller.Account = ServiceAccount.NetworkService;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            this.Installers.AddRange(new Installer[] { this.serviceProcessInstaller });
        }
    }


    public class WinEnterpriseServiceInstaller : System.ServiceProcess.ServiceInstaller
    {
        /// <summary>
        /// Used as service name, display name and start message text, and it is the name
        /// WinEnterpriseService sets at run time, so the running service matches the installed one.
        /// </summary>
        internal const string ServiceSystemName = "GarveTia Enterprise Server";

        public WinEnterpriseServiceInstaller()
            : base()
        {
            this.ServiceName = ServiceSystemName;
            this.DisplayName = ServiceSystemName;
            this.Description = Resources.WinServiceDescription;

            //Configuration concerns
            this.StartType = ServiceStartMode.Automatic;

            // The base ServiceInstaller may carry its own EventLogInstaller; only the first one
            // found is removed and replaced with the one writing to the server event log.
            EventLogInstaller oldEventLog = null;
            foreach (var o in this.Installers)
            {
                oldEventLog = o as EventLogInstaller;
                if (oldEventLog != null)
                {
                    break;
                }
            }
            if (oldEventLog != null)
            {
                this.Installers.Remove(oldEventLog);
            }

            this.Installers.Add(WinEnterpriseServiceEventLog.Installer);
        }


    }


    internal class WinEnterpriseService : ServiceBase, ICommandLineSupportedService
    {
        EventLog _eventLog;
        private IContainer components;
        #region member variables
        private readonly ServiceHostingManager _serviceHostingManager;
        #endregion

        #region constructor
        /// <summary>
        /// InitializeComponent sets a ServiceName that the constructor then overwrites with the
        /// installed name, so the order of these steps matters. The starting message is written
        /// when the object is built, before OnStart runs.
        /// </summary>
        public WinEnterpriseService()
        {
            InitializeComponent();
            _eventLog = new WinEnterpriseServiceEventLog();//.NET Event Log

            _eventLog.WriteEntry(Properties.Resources.MSG_STARTINGSERVICE + " " + WinEnterpriseServiceInstaller.ServiceSystemName);


            this.ServiceName = WinEnterpriseServiceInstaller.ServiceSystemName;

            _serviceHostingManager = new ServiceHostingManager(_eventLog);
        }
        /// <summary>
        /// Callers reading ServiceBase.EventLog get the log with the fixed source name.
        /// </summary>
        public override EventLog EventLog { get { return _eventLog; } }
        #endregion

        #region ICommandLineSupportedService
        protected override void OnStart(string[] args)
        {
            _serviceHostingManager.BeginHosting();
        }

        protected override void OnStop()
        {
            _serviceHostingManager.EndHosting();
        }

        /// <summary>
        /// Console mode goes through the same OnStart and OnStop as the service control manager, so
        /// hosting starts and ends the same way in both modes.
        /// </summary>
        public void CmdStart(string[] args)
        {
            OnStart(args);
        }

        public void CmdStop()
        {
            OnStop();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.ServiceName = "WinEnterpriseService";
        }
    }
}
