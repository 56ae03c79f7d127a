/*
 * Creates one WCF host for each contract of each discovered service type, at a local HTTP address.
 * It opens those hosts, starts the separate web hosting and reports the results to the console and
 * the event log. BeginHosting always calls EndHosting first, then clears the catalog cache, fills
 * the shared _allWcfHosts list and opens every entry. A fault in any opened host calls Restart,
 * which runs the whole BeginHosting sequence again. _allWcfHosts is the only record of which hosts
 * EndHosting must close.
 */
using FenveTor.EnterpriseService.Common.Hosting;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.ServerUtility.SignalR;
using FenveTor.EnterpriseService.ServerUtility.Supports;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Discovery;
using static FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Wcf;
using FenveTor.EnterpriseService.Supports;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Hosting
{
    /// <summary>
    /// Takes care of hosting WCF and other services handled by the service manager
    /// </summary>
    public sealed class ServiceHostingManager
    {
        #region private Fields
        private readonly EventLog _eventLog;
        /// <summary>
        /// Holds one host per service type and contract pair; EndHosting empties it and
        /// BeginHosting refills it.
        /// </summary>
        private readonly List<ServiceHostEx> _allWcfHosts = new List<ServiceHostEx>();

        #endregion

        #region Contructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventLog">EventLogger</param>
        public ServiceHostingManager(EventLog eventLog)
        {
            _eventLog = eventLog;
            // This limit applies to the whole process and affects every HTTP service point created
            // after construction, not only these hosts.
            ServicePointManager.DefaultConnectionLimit = 200;
        }

        #endregion

        #region Hosting Methods

        /// <summary>
        /// Needs no separate teardown because BeginHosting calls EndHosting before building
        /// anything.
        /// </summary>
        internal void Restart()
        {
            this.BeginHosting();
        }

        internal void BeginHosting()
        {
            // Closing and clearing first keeps a rerun from leaving old hosts open or adding
            // duplicates to _allWcfHosts.
            EndHosting();

            Catalog.CacheProvider.RemoveAll();
            Catalog.MarkDomainHostingWCFServices();

            // Only the first endpoint built sets this value; it stays empty if no type yields a
            // contract.
            string baseUrl = string.Empty;
            
            List<Type> services = ServiceDiscovery.Helper.DiscoverServices();
            foreach (Type type in services)
            {
                
                List<Type> contracts = ServiceDiscovery.Helper.GetEnterpriseServiceContracts(type);
                foreach (Type contract in contracts)
                {
                    string httpEndpointAddress = ServiceBindingHelper.CreateHttpEndpoint(contract, MachineName.GetLocalMachineName(true), AppSettingsReader.HttpPort);

                    Uri wcfHttpEndpointAddress = new Uri(httpEndpointAddress);

                    if (string.IsNullOrEmpty(baseUrl))
                    {
                        baseUrl = httpEndpointAddress;
                        if (wcfHttpEndpointAddress.Segments != null && wcfHttpEndpointAddress.Segments.Length >= 3)
                        {
                            baseUrl = baseUrl.Replace(wcfHttpEndpointAddress.Segments[wcfHttpEndpointAddress.Segments.Length - 1], string.Empty);
                        }
                    }
                    // A type with two contracts gets two separate hosts, each on its own address.
                    ServiceHostEx serviceHostInstance = new ServiceHostEx(type, new Uri[] { wcfHttpEndpointAddress });
                    serviceHostInstance.AddServiceEndpoint(contract, ServiceBindingHelper.GetServiceBinding(contract, null, null), wcfHttpEndpointAddress);

                    _allWcfHosts.Add(serviceHostInstance);
                }

                // Runs once per type, even when the type yields no contracts.
                Catalog.EnlistService(type);
            }
            Catalog.ServiceBaseURL = baseUrl;

            List<string> successHostedURL = new List<string>();
            List<string> failHostedURL = new List<string>();

            var logErrorHandler = new GenericLogErrorHandler(_eventLog);

            foreach (ServiceHostEx svr in _allWcfHosts)
            {
                try
                {
                    // The error handler is added before Open. Faulted is subscribed only after a
                    // successful Open, so a host that fails to open never triggers a restart.
                    svr.AddErrorHandler(logErrorHandler);
                    svr.Open();
                    svr.Faulted += OnServiceFaulted;
                    successHostedURL.Add(svr.Description.Name);
                }
                catch (AddressAccessDeniedException ex1)
                {
                    _eventLog.WriteEntry(string.Format("{1}\r\n{0} ", ex1.Message, FenveTor.EnterpriseService.Properties.Resources.ERR_REGISTER_WCFNAMESPACE));
                    Console.WriteLine(FenveTor.EnterpriseService.Properties.Resources.ERR_REGISTER_WCFNAMESPACE);
                    // Returning here skips the remaining hosts, the web hosting, OnHostingStarted
                    // and the summary, but hosts already opened stay open and stay in the list.
                    return;
                }
                catch (Exception ex)
                {
                    // Other failures are logged and recorded, and the loop goes on to the next
                    // host.
                    string err = "GarveTia Enterprise Server. ";
                    err += FenveTor.EnterpriseService.Properties.Resources.ERR_SERVICESFAILED + ": " + svr.Description.Name;
                    err += Environment.NewLine + ex.Message;
                    _eventLog.WriteEntry(err, EventLogEntryType.Error);

                    string failHost = svr.Description.Name;
                    failHostedURL.Add(failHost);
                }
            }

            //start web hosting
            HostingManager.BeginHosting(MachineName.GetLocalMachineName(true), FenveTor.EnterpriseService.Supports.AppSettingsReader.SignalRPort);

            Catalog.OnHostingStarted();
            // The reported count is the size of _allWcfHosts, so it includes hosts that failed to
            // open.
            string messages = string.Format("{0}\r\n\r\n{1} {2} (URL: {3})\r\n\r\n{4}\r\n\r\n",
                "GarveTia Enterprise Server",
                _allWcfHosts.Count.ToString(),
                FenveTor.EnterpriseService.Properties.Resources.MSG_SERVICESSTARTED,
                Catalog.ServiceBaseURL,
                string.Join(",", successHostedURL.ToArray()));

            foreach (string fail in failHostedURL)
            {
                messages += FenveTor.EnterpriseService.Properties.Resources.ERR_SERVICESFAILED + ": " + fail;
                messages += Environment.NewLine;
            }
            messages += Environment.NewLine;
            Console.WriteLine(messages);
            _eventLog.WriteEntry(messages);
        }

        /// <summary>
        /// Any faulted host tears down and rebuilds every host, on whichever thread raises the
        /// event.
        /// </summary>
        void OnServiceFaulted(object sender, EventArgs e)
        {
            this.Restart();
        }

        /// <summary>
        /// Closes every host in the list, empties it, then stops the web hosting.
        /// </summary>
        internal void EndHosting()
        {
            foreach (ServiceHostEx wcfHost in _allWcfHosts)
            {
                TerminateHostInstance(wcfHost);
            }

            _allWcfHosts.Clear();
            HostingManager.EndHosting();
        }

        /// <summary>
        /// Terminates a ServiceHost
        /// </summary>
        /// <param name="serviceHostInstance">ServiceHost instance</param>
        private void TerminateHostInstance(ServiceHost serviceHostInstance)
        {
            if (serviceHostInstance != null)
            {
                if (serviceHostInstance.State != CommunicationState.Closed)
                {
                    // A faulted host is aborted, because Close fails on a faulted communication
                    // object; other open hosts close gracefully, and hosts that are already closed
                    // are skipped.
                    if (serviceHostInstance.State == CommunicationState.Faulted)
                    {
                        serviceHostInstance.Abort();
                    }
                    else
                    {
                        serviceHostInstance.Close();
                    }
                }
                serviceHostInstance = null;
            }
        }
        #endregion
    }
}
