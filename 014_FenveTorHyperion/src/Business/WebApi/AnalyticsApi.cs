/*
 * Exposes analytics tracking and the usage-tracking opt-in as JSON service methods, each passing
 * straight through to AnalyticsFacade. A client can read the opt-in state with TrackEventGetStatus
 * and change it with TrackEventUpdateStatus, which needs the usage-tracking permission.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using FenveTor.Hyperion.Business.Facades;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.Logging;

namespace FenveTor.Hyperion.Business.WebApi
{
    public sealed class AnalyticsApi : JsonServiceBase
    {
        [JsonMethod("TrackExplorerChangeView")]
        public void TrackExplorerChangeView(string viewId)
        {
            AnalyticsFacade.TrackExplorerChangeView(viewId);
        }

        [JsonMethod("TrackEventGetStatus")]
        public object TrackEventGetStatus()
        {
            // A null value means the user has not yet decided. It also stays null if the facade
            // throws, so a lookup failure is reported to the client as an undecided user.
            bool? optInToUsageTracking=null;
            try
            {
                optInToUsageTracking = AnalyticsFacade.OptInConfirmed();
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, LogCategory.Common);
            }

            // Example: null gives UserDecisionRequested true and UsageTrackingEnabled false; false
            // gives false and false; true gives false and true.
            return new { UserDecisionRequested = !optInToUsageTracking.HasValue, UsageTrackingEnabled = optInToUsageTracking == true };
        }

        [JsonMethod("TrackPowerWebEvent")]
        public void TrackPowerWebEvent(string accountName, string eventName)
        {
            AnalyticsFacade.TrackPowerWebEvent(accountName, eventName);
        }

        [JsonMethod("TrackEventUpdateStatus", EnterprisePermission.SetUsageTrackingOptInRequired)]
        public void TrackEventUpdateStatus(bool optIn)
        {
            AnalyticsFacade.UpdateOptIn(optIn);
        }

    }

}
