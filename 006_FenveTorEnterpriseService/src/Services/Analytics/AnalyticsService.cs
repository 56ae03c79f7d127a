/*
 * Records usage events from the clients and posts each one as JSON to the analytics backend, but
 * only when a backend domain is configured and the installation has opted in. The public Track
 * methods all go through the private Track, which checks OptInConfirmed, builds an AnalyticsEvent
 * stamped with the tenant, the installation id and the UTC time, and posts it. The Nebula settings
 * are cached in a static field that all per-call instances share, guarded by SyncRoot. The same
 * lock also serializes the read-modify-write of AnalyticsConfiguration in GetInstallationId and
 * UpdateOptIn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Services.Analytics
{
    /// <summary>
    /// Usage tracking of the clients (vault client, web client, Explorer): each event goes to the
    /// analytics backend at the setting AnalyticsDomain (<see cref="Common.Supports.Nebula"/>), posted to its
    /// /events, only after the installation opted in. Tracking is off (OptInConfirmed null) while
    /// no backend is set. The backend and tenant are read once and again after
    /// RefreshConfiguration.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class AnalyticsService : EnterpriseServiceBase, IAnalyticsService
    {
        /// <summary>
        /// A single lock shared by every per-call instance; it guards both the cached settings and
        /// updates to the stored AnalyticsConfiguration.
        /// </summary>
        private static readonly object SyncRoot = new object();
        private static Common.Supports.Nebula _settings;

        /// <summary>
        /// Loads Nebula.Custom lazily on first access under the lock, so concurrent calls load it
        /// once; after RefreshConfiguration clears the field, the next access loads it again.
        /// </summary>
        private static Common.Supports.Nebula Settings
        {
            get
            {
                lock (SyncRoot)
                {
                    return _settings ?? (_settings = Common.Supports.Nebula.Custom);
                }
            }
        }

        public void TrackUserLogon(int userBcid, Application application)
        {
            Track(userBcid, "UserLogon", application, null);
        }

        public void TrackUserLogoff(int userBcid, Application application)
        {
            Track(userBcid, "UserLogoff", application, null);
        }

        /// <summary>
        /// The view name goes into the event's Properties dictionary under ViewName; a null
        /// viewName is stored as a null value.
        /// </summary>
        public void TrackChangeNavigationView(int userBcid, Application application, string viewName)
        {
            Track(userBcid, "ChangeNavigationView", application, new Dictionary<string, string> { { "ViewName", viewName } });
        }

        public void TrackChangeScope(int userBcid, Application application, string scopeName)
        {
            Track(userBcid, "ChangeScope", application, new Dictionary<string, string> { { "ScopeName", scopeName } });
        }

        public void TrackChangeExplorerView(int userBcid, Application application, string viewId)
        {
            Track(userBcid, "ChangeExplorerView", application, new Dictionary<string, string> { { "ViewId", viewId } });
        }

        /// <summary>
        /// Passes caller-defined events through unchanged; a null properties dictionary is sent as
        /// an empty object by Track.
        /// </summary>
        public void TrackEvent(int userBcid, string eventName, Application application, Dictionary<string, string> properties)
        {
            Track(userBcid, eventName, application, properties);
        }

        public string GetTenantId()
        {
            return Settings.TenantId;
        }

        /// <summary>
        /// The installation's id, made and kept on first use.
        /// </summary>
        public string GetInstallationId()
        {
            lock (SyncRoot)
            {
                // The lock keeps two concurrent first calls from each generating and saving a
                // different GUID.
                var configuration = AppConfigManager.GetConfigurationOrDefault<AnalyticsConfiguration>();
                if (string.IsNullOrEmpty(configuration.InstallationId))
                {
                    // The "D" format gives the hyphenated 36-character form, such as 8-4-4-4-12
                    // hex digits.
                    configuration.InstallationId = Guid.NewGuid().ToString("D");
                    AppConfigManager.SetConfiguration(configuration);
                }
                return configuration.InstallationId;
            }
        }

        public void UpdateOptIn(bool enable, EnterpriseUser user)
        {
            lock (SyncRoot)
            {
                // Loads the whole stored configuration and writes it back, so InstallationId is
                // kept; the lock stops a concurrent GetInstallationId from overwriting this change
                // with a stale copy.
                var configuration = AppConfigManager.GetConfigurationOrDefault<AnalyticsConfiguration>();
                configuration.OptIn = enable;
                // A null user records the change with no name, but the time is still set.
                configuration.OptInChangedBy = user == null ? null : user.Name;
                configuration.OptInChangedAt = DateTime.UtcNow;
                AppConfigManager.SetConfiguration(configuration);
            }
        }

        /// <summary>
        /// Null while tracking is off (no analytics backend set); otherwise whether the
        /// installation opted in.
        /// </summary>
        public bool? OptInConfirmed()
        {
            // An empty or whitespace domain yields null rather than false, so callers can tell
            // "tracking unavailable" apart from "not opted in".
            if (string.IsNullOrWhiteSpace(Settings.AnalyticsDomain))
                return null;
            // A stored OptIn of null, meaning no decision yet, counts as false here.
            return AppConfigManager.GetConfigurationOrDefault<AnalyticsConfiguration>().OptIn == true;
        }

        public void RefreshConfiguration()
        {
            lock (SyncRoot)
            {
                // Clearing only the cache is enough: the next Settings access reloads from
                // Nebula.Custom, so a changed domain or tenant takes effect without a restart.
                _settings = null;
            }
        }

        /// <summary>
        /// Posts the event to the backend when tracking is on and opted in. Usage tracking never
        /// fails the client's action: a backend that cannot be reached is logged.
        /// </summary>
        private void Track(int userBcid, string eventName, Application application, Dictionary<string, string> properties)
        {
            // Both null (no backend) and false (not opted in) return before any network work or
            // installation-id creation.
            if (OptInConfirmed() != true)
                return;

            // GetInstallationId may create and persist the id on the first event tracked.
            var analyticsEvent = new AnalyticsEvent
            {
                Name = eventName,
                Application = application.ToString(),
                UserBcid = userBcid,
                TenantId = GetTenantId(),
                InstallationId = GetInstallationId(),
                Time = DateTime.UtcNow.ToString("o"),
                Properties = properties ?? new Dictionary<string, string>(),
            };

            try
            {
                // A domain given with a trailing slash becomes domain plus /events rather than
                // domain//events; several trailing slashes are all trimmed.
                var request = (HttpWebRequest)WebRequest.Create(Settings.AnalyticsDomain.TrimEnd('/') + "/events");
                request.Method = "POST";
                request.ContentType = "application/json";
                // 10000 ms caps how long a client call can wait on an unresponsive backend.
                request.Timeout = 10000;
                using (Stream body = request.GetRequestStream())
                {
                    // UseSimpleDictionaryFormat writes Properties as a plain JSON object such as
                    // {"ViewName":"x"} instead of an array of Key/Value pairs.
                    new DataContractJsonSerializer(typeof(AnalyticsEvent), new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true })
                        .WriteObject(body, analyticsEvent);
                }
                // The response is only closed, so that the connection is released; its content and
                // status are not checked.
                request.GetResponse().Close();
            }
            catch (WebException ex)
            {
                // Only WebException is caught here; timeouts and HTTP error statuses from
                // GetResponse arrive as WebException.
                LogFacade.WriteError(string.Format("Usage event '{0}' not sent to {1}: {2}", eventName, Settings.AnalyticsDomain, ex.Message), LogCategory.System);
            }
        }

        /// <summary>
        /// The data-member Order values fix the order of the JSON fields, from Name through
        /// Properties.
        /// </summary>
        [DataContract]
        private sealed class AnalyticsEvent
        {
            [DataMember(Order = 0)]
            public string Name { get; set; }

            [DataMember(Order = 1)]
            public string Application { get; set; }

            [DataMember(Order = 2)]
            public int UserBcid { get; set; }

            [DataMember(Order = 3)]
            public string TenantId { get; set; }

            [DataMember(Order = 4)]
            public string InstallationId { get; set; }

            [DataMember(Order = 5)]
            public string Time { get; set; }

            [DataMember(Order = 6)]
            public Dictionary<string, string> Properties { get; set; }
        }
    }
}
