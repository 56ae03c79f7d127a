using System;
using System.Threading;

using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.ServerUtility.Supports;

namespace FenveTor.EnterpriseService.ServerUtility
{
    /// <summary>
    /// Polls the registered site cache servers for their health on the primary Enterprise Server,
    /// at the interval of the stored <see cref="SiteCachePollingOptions"/>.
    /// </summary>
    public sealed class SiteCachePolling
    {
        private static readonly Lazy<SiteCachePolling> _instance = new Lazy<SiteCachePolling>(() => new SiteCachePolling());
        private readonly object _syncRoot = new object();
        private Timer _timer;
        private int _polling;

        private SiteCachePolling()
        {
        }

        public static SiteCachePolling Manager
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// Starts polling; a second call while polling runs does nothing.
        /// </summary>
        public void Start()
        {
            lock (_syncRoot)
            {
                if (_timer != null)
                    return;

                var interval = (long)AppConfigManager.GetConfigurationOrDefault<SiteCachePollingOptions>().GetPollingInterval();
                _timer = new Timer(OnTimer, null, 0, interval);
            }
        }

        public void Stop()
        {
            lock (_syncRoot)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        private void OnTimer(object state)
        {
            // A poll still running when the timer fires again is not overlapped.
            if (Interlocked.Exchange(ref _polling, 1) == 1)
                return;

            try
            {
                SiteCachePoller.UpdateSiteCacheHealthStatus(message => LogFacade.WriteInformation(message, Logging.LogCategory.ApplicationUtility));
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, Logging.LogCategory.ApplicationUtility);
            }
            finally
            {
                Interlocked.Exchange(ref _polling, 0);
            }
        }
    }
}
