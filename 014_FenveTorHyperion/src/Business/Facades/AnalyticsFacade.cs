namespace FenveTor.Hyperion.Business.Facades
{
    using System.Collections.Generic;

    using FenveTor.EnterpriseService.Contracts;
    using FenveTor.Hyperion.Supports;

    /// <summary>
    /// Usage tracking of the web client, forwarded to the Enterprise Service's analytics service
    /// for the signed-in user.
    /// </summary>
    public static class AnalyticsFacade
    {
        public static void TrackExplorerChangeView(string viewId)
        {
            using (var client = ProxyFacade.GetAnalyticsClientContract())
            {
                client.Client.TrackChangeExplorerView(SecurityUtils.UserID, Application.Explorer, viewId);
            }
        }

        /// <summary>
        /// Null when usage tracking is off; otherwise whether the user is still to be asked.
        /// </summary>
        public static bool? OptInConfirmed()
        {
            using (var client = ProxyFacade.GetAnalyticsClientContract())
            {
                return client.Client.OptInConfirmed();
            }
        }

        public static void TrackPowerWebEvent(string accountName, string eventName)
        {
            using (var client = ProxyFacade.GetAnalyticsClientContract())
            {
                client.Client.TrackEvent(SecurityUtils.UserID, eventName, Application.PowerWeb, new Dictionary<string, string> { { "AccountName", accountName } });
            }
        }

        public static void UpdateOptIn(bool optIn)
        {
            using (var client = ProxyFacade.GetAnalyticsClientContract())
            {
                client.Client.UpdateOptIn(optIn, SecurityUtils.User);
            }
        }
    }
}
