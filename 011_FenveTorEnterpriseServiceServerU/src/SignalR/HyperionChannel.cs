using System;
using System.Collections.Generic;

using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;

namespace FenveTor.EnterpriseService.ServerUtility.SignalR
{
    /// <summary>
    /// The hub the web application connects to. Each feed reaches its clients as
    /// "onFeed(feedType, data)"; the feed types are those of the web application's FeedType.
    /// </summary>
    [HubName("HyperionChannel")]
    public class HyperionChannel : Hub
    {
        private static readonly Lazy<HyperionChannelConnector> _connector = new Lazy<HyperionChannelConnector>(() => new HyperionChannelConnector(GlobalHost.ConnectionManager.GetHubContext<HyperionChannel>()));

        /// <summary>
        /// Sends feeds from the server's services to the connected clients.
        /// </summary>
        public static HyperionChannelConnector Connector
        {
            get { return _connector.Value; }
        }
    }

    /// <summary>
    /// Pushes alerts and package states to the clients of <see cref="HyperionChannel"/>. A failure
    /// to send is logged, and thrown only when throwOnError is set.
    /// </summary>
    public sealed class HyperionChannelConnector
    {
        // Values of the web application's FeedType.
        private const int FeedAlert = 3;
        private const int FeedImportPackageUpdate = 6;
        private const int FeedExportPackageUpdate = 7;

        private readonly IHubContext _hubContext;

        internal HyperionChannelConnector(IHubContext hubContext)
        {
            _hubContext = hubContext;
        }

        /// <summary>
        /// Sends the alert to each recipient who is online.
        /// </summary>
        public void SendAlert(Alert alert, List<EnterpriseUser> recipients, bool throwOnError)
        {
            Send(() =>
            {
                if (recipients == null)
                    return;
                foreach (var recipient in recipients)
                {
                    if (recipient != null && !string.IsNullOrEmpty(recipient.Name))
                        _hubContext.Clients.User(recipient.Name).onFeed(FeedAlert, alert);
                }
            }, throwOnError);
        }

        public void SendImportPackageState(int packageID, ImportPackageState state, string message = null, bool throwOnError = false)
        {
            Send(() => _hubContext.Clients.All.onFeed(FeedImportPackageUpdate, new { PackageID = packageID, State = state, Message = message }), throwOnError);
        }

        public void SendExportPackageState(string repositoryName, int packageID, int state, bool throwOnError)
        {
            Send(() => _hubContext.Clients.All.onFeed(FeedExportPackageUpdate, new { RepositoryName = repositoryName, PackageID = packageID, State = state }), throwOnError);
        }

        private static void Send(Action send, bool throwOnError)
        {
            try
            {
                send();
            }
            catch (Exception ex)
            {
                LogFacade.WriteWarning(ex, Logging.LogCategory.ApplicationUtility);
                if (throwOnError)
                    throw;
            }
        }
    }
}
