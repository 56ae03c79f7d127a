using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using AnalyticsBackend;
using FenveTor.Afx.Extensions.AppConfiguration;
using NebulaSettings = FenveTor.EnterpriseService.Common.Supports.Nebula;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Services.Analytics;
using Xunit;

namespace Enterprise.Tests.EnterpriseService
{
    /// <summary>
    /// The Enterprise Service's analytics service as its clients call it, in process (Mono's WCF
    /// cannot carry the message-secured call of 036's component): the analytics backend is the
    /// stand-in on 127.0.0.1, set as the installation's AnalyticsDomain.
    /// </summary>
    public class AnalyticsServiceTests : IDisposable
    {
        private readonly string _previousDataPath = AppConfigManager.DataPath;
        private readonly AnalyticsBackendServer _backend;
        private readonly IAnalyticsService _service = new AnalyticsService();

        public AnalyticsServiceTests()
        {
            AppConfigManager.DataPath = Path.Combine(Path.GetTempPath(), "analytics-" + Guid.NewGuid().ToString("N"));
            _backend = new AnalyticsBackendServer(FreePort());
            var settings = NebulaSettings.Default;
            settings.AnalyticsDomain = _backend.Url;
            settings.TenantId = "tenant-1";
            AppConfigManager.SetConfiguration(settings);
            _service.RefreshConfiguration();
        }

        public void Dispose()
        {
            _backend.Dispose();
            try { Directory.Delete(AppConfigManager.DataPath, true); } catch { }
            AppConfigManager.DataPath = _previousDataPath;
            _service.RefreshConfiguration();
        }

        /// <summary>
        /// 036's component: an administrator opts in, the vault client's logon is tracked and the
        /// opt-in is read back; the logon reaches the backend with the user, tenant and installation.
        /// </summary>
        [Fact]
        public void VaultClientLogonIsTrackedAfterOptIn()
        {
            _service.UpdateOptIn(true, new EnterpriseUser { BCID = 1, Name = "admin" });
            _service.TrackUserLogon(7, Application.Meridian);

            Assert.True(_service.OptInConfirmed());
            string logon = Assert.Single(_backend.Events);
            Assert.Contains("\"Name\":\"UserLogon\"", logon);
            Assert.Contains("\"UserBcid\":7", logon);
            Assert.Contains("\"TenantId\":\"tenant-1\"", logon);
            Assert.Contains("\"InstallationId\":\"" + _service.GetInstallationId() + "\"", logon);
        }

        /// <summary>
        /// Nothing is sent before the installation opts in or after it declines; with no backend
        /// set tracking is off, which the opt-in reads as null.
        /// </summary>
        [Fact]
        public void NothingIsSentWithoutOptInAndNoBackendMeansTrackingOff()
        {
            _service.TrackEvent(7, "Search", Application.PowerWeb, null);
            Assert.False(_service.OptInConfirmed());

            _service.UpdateOptIn(false, null);
            _service.TrackChangeExplorerView(7, Application.Explorer, "view-1");
            Assert.False(_service.OptInConfirmed());
            Assert.Empty(_backend.Events);

            AppConfigManager.SetConfiguration(new NebulaSettings { AnalyticsDomain = "" });
            _service.RefreshConfiguration();
            Assert.Null(_service.OptInConfirmed());
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
