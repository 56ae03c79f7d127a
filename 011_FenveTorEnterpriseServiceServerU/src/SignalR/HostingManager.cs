using System;

using Microsoft.Owin.Hosting;
using Owin;

namespace FenveTor.EnterpriseService.ServerUtility.SignalR
{
    /// <summary>
    /// Self-hosts the SignalR hubs (<see cref="HyperionChannel"/>) that the web application
    /// connects to for alerts and states.
    /// </summary>
    public static class HostingManager
    {
        private static readonly object _syncRoot = new object();
        private static IDisposable _webApp;

        /// <summary>
        /// Gets the URL the hubs are hosted at on the given machine and port.
        /// </summary>
        public static string GetHostingUrl(string machineName, int port)
        {
            return string.Format("http://{0}:{1}/", machineName, port);
        }

        /// <summary>
        /// Starts hosting; a failure is logged and leaves the WCF services running without
        /// notifications.
        /// </summary>
        public static void BeginHosting(string machineName, int port)
        {
            lock (_syncRoot)
            {
                EndHosting();

                string url = GetHostingUrl(machineName, port);
                try
                {
                    _webApp = WebApp.Start(url, app => app.MapSignalR());
                    LogFacade.WriteInformation("SignalR hosting started at " + url, Logging.LogCategory.ApplicationUtility);
                }
                catch (Exception ex)
                {
                    LogFacade.WriteError("SignalR hosting failed at " + url + ": " + ex.Message, Logging.LogCategory.ApplicationUtility);
                }
            }
        }

        public static void EndHosting()
        {
            lock (_syncRoot)
            {
                if (_webApp != null)
                {
                    _webApp.Dispose();
                    _webApp = null;
                }
            }
        }
    }
}
