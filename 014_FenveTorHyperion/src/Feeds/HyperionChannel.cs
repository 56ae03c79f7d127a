namespace FenveTor.Hyperion.Feeds
{
    using System;
    using System.Threading.Tasks;

    using FenveTor.Hyperion.Supports;

    /// <summary>
    /// The notification channel from the Enterprise Service to this web application: which ESP
    /// it listens to and since when.
    /// </summary>
    public sealed class HyperionChannel
    {
        public static readonly HyperionChannel Connection = new HyperionChannel();

        private readonly object _sync = new object();

        public string Server { get; private set; }

        public DateTime? ConnectedSince { get; private set; }

        public bool IsConnected => ConnectedSince.HasValue;

        /// <summary>
        /// (Re)opens the channel to the current ESP when it is not open, or when the ESP changed.
        /// </summary>
        public Task EnsureConnectedAsync(Action<object> onNotification)
        {
            var esp = WebContextSupports.GetCurrentESPConfig();
            lock (_sync)
            {
                var server = esp == null ? null : string.Format("{0}:{1}", esp.MachineName, esp.Port);
                if (!IsConnected || !string.Equals(Server, server, StringComparison.OrdinalIgnoreCase))
                {
                    Server = server;
                    ConnectedSince = server == null ? (DateTime?)null : DateTime.UtcNow;
                }
            }
            return Task.FromResult(0);
        }
    }
}
