namespace FenveTor.Hyperion.Feeds
{
    using System;
    using System.Collections.Generic;

    using Microsoft.AspNet.SignalR;
    using Microsoft.AspNet.SignalR.Hubs;

    /// <summary>
    /// The hub the browser clients of the web application connect to. Each feed reaches them as
    /// "onFeed(feedType, data)", as the Enterprise Service's HyperionChannel sends its own.
    /// </summary>
    [HubName("StreamingConnection")]
    public class StreamingConnection : Hub
    {
        /// <summary>
        /// Sends the feed to the given users (by account name), or to every connected client when
        /// userNames is null.
        /// </summary>
        public static void SendToConnectedClients(Feed feed, IList<string> userNames)
        {
            var clients = GlobalHost.ConnectionManager.GetHubContext<StreamingConnection>().Clients;
            if (userNames == null)
                clients.All.onFeed((int)feed.Type, feed.FeedData);
            else
                clients.Users(userNames).onFeed((int)feed.Type, feed.FeedData);
        }

        /// <summary>
        /// Runs the send; a failure is logged, never thrown, so the request that caused the feed
        /// still succeeds.
        /// </summary>
        public static void SafeSendToStream(Action send)
        {
            try
            {
                send();
            }
            catch (Exception ex)
            {
                LogFacade.WriteWarning(ex, Logging.LogCategory.Web);
            }
        }
    }
}
