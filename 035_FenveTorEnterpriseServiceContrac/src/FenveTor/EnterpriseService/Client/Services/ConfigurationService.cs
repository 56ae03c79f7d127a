using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.Discovery;

namespace FenveTor.EnterpriseService.Client.Services
{
    /// <summary>
    /// Provides the client methods for calling ConfigurationService service
    /// </summary>
    public class ConfigurationService : ServiceProxyBase<IConfigurationService>
    {
        /// <summary>
        /// Each proxy passes its own service name to the base, which joins it to the server
        /// address; the name must match the endpoint the server exposes.
        /// </summary>
        internal ConfigurationService(Uri serverAddress, string userName, string password, LocalBces localBces = null)
            : base(serverAddress, "ConfigurationService", userName, password, localBces)
        {
        }

        #region Server

        /// <summary>
        /// Pings the Server
        /// </summary>
        /// <param name="token"></param>
        /// <returns>PingResponse</returns>
        public PingResponse Ping(string token)
        {
            // A new channel is opened for every call and disposed when the using block exits, so
            // no channel outlives a single request.
            using (ServiceClientWrapper<IConfigurationService> channel = CreateChannel())
            {
                return channel.Client.Ping(token);
            }
        }

        #endregion Server

        #region Notifications

        /// <summary>
        /// Gets the work item logs
        /// </summary>
        /// <param name="token"></param>
        public WorkItemStatistics GetWorkItemLogs(string token)
        {
            // A null or empty token skips the round trip and returns null, so callers must handle
            // a null result.
            if (!string.IsNullOrEmpty(token))
            {
                using (ServiceClientWrapper<IConfigurationService> channel = CreateChannel())
                {
                    // Apart from the token, the server gets fixed arguments: null, false, 0 and
                    // -1, which the server interprets.
                    return channel.Client.GetWorkItemLogs(token, null, false, 0, -1);
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the current task status
        /// </summary>
        /// <param name="token"></param>
        public TaskProgressInfo GetTaskNotification(string token)
        {
            using (ServiceClientWrapper<IConfigurationService> channel = CreateChannel())
            {
                // The string token is wrapped as the execution ID of a TaskToken, so it must be
                // the ExecutionID returned by an earlier task call.
                return channel.Client.GetTaskNotification(new TaskToken { ExecutionID = token });
            }
        }

        #endregion Notifications

        #region Registered Application Info

        /// <summary>
        /// Gets the Url to the Enterprise Services web site as configured during install. If this is the local CYDETOR instance then
        /// this Url is the exact Url but if this is not the local instance then the host name will map to the registered host
        /// name of that associated CYDETOR instance.
        /// </summary>
        public string GetEnterpriseServiceWebRootURL(bool config)
        {
            using (ServiceClientWrapper<IConfigurationService> channel = CreateChannel())
            {
                // Only the first registered location of type Hyperion is used; any others of that
                // type are ignored.
                AppLocation hyperionLocation = channel.Client.GetRegisteredAppLocations().FirstOrDefault(p => p.AppType == ApplicationType.Hyperion);
                if (hyperionLocation != null)
                {
                    string serverHostUrl = hyperionLocation.URL.TrimEnd('/');
                    return string.Format("{0}/{1}.aspx", serverHostUrl, (config) ? "config" : "home");
                }
            }
            // An empty string, not null, means no Hyperion location is registered; the channel is
            // already disposed at this point.
            return string.Empty;
        }
        #endregion

        #region PublisherQueue
        /// <summary>
        /// Gets the Url to the Publisher Queue configuration page as configured during install. If this is the local CYDETOR instance then
        /// this Url is the exact Url but if this is not the local instance then the host name will map to the registered host
        /// name of that associated CYDETOR instance.
        /// </summary>
        public string GetPublisherQueueURL(string vaultName)
        {
            string pubQRootUrl = GetEnterpriseServiceWebRootURL(true);
            // If no root URL is available the empty result is passed on and no query string is
            // added.
            if (String.IsNullOrEmpty(pubQRootUrl))
                return string.Empty;

            pubQRootUrl += "?MOD=PUBQ";

            // The vault name is appended without URL encoding, so characters such as '&' or spaces
            // reach the query string unchanged.
            if (!string.IsNullOrEmpty(vaultName))
                pubQRootUrl += "&context="+ vaultName;

            return pubQRootUrl;

        }
        #endregion

        #region Lookup Tables

        /// <summary>
        /// List configured lookup tables
        /// </summary>
        /// <returns></returns>
        public List<string> GetLookupTables()
        {
            using (ServiceClientWrapper<IConfigurationService> channel = CreateChannel())
            {
                return channel.Client.GetLookupTables();
            }
        }

        #endregion

        #region Toggles
        /// <summary>
        /// Return toggles
        /// </summary>
        /// <param name="toggleNames">Toggles to return</param>
        /// <returns>List of toggles and their corresponding values</returns>
        public List<ToggleData> GetToggles(List<string> toggleNames)
        {
            using (ServiceClientWrapper<IConfigurationService> channel = CreateChannel())
            {
                return channel.Client.GetToggles(toggleNames);
            }
        }
        #endregion

        #region Web Access Management

        /// <summary>
        /// Return all registered Web Access servers.
        /// </summary>
        /// <returns>List of URIs of the registered servers</returns>
        public List<string> GetWebAccessServers()
        {
            using (ServiceClientWrapper<IConfigurationService> channel = CreateChannel())
            {
                return channel.Client.GetWebAccessServers();
            }
        }

        /// <summary>
        /// Register a Web Access server.
        /// </summary>
        /// <param name="serverUrl">The base URI of the Web Access server</param>
        /// <param name="serverDesc">A short description of the Web Access server</param>
        public void RegisterWebAccessServer(string serverUrl, string serverDesc)
        {
            using (ServiceClientWrapper<IConfigurationService> channel = CreateChannel())
            {
                channel.Client.RegisterWebAccessServer(serverUrl, serverDesc);
            }
        }

        /// <summary>
        /// Unregister a Web Access server.
        /// </summary>
        /// <param name="serverUrl">The base URI of the Web Access server</param>
        public void UnregisterWebAccessServer(string serverUrl)
        {
            using (ServiceClientWrapper<IConfigurationService> channel = CreateChannel())
            {
                channel.Client.UnregisterWebAccessServer(serverUrl);
            }
        }
        #endregion
    }
}
