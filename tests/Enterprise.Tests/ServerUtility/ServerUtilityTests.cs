/*
 * Checks pieces of the enterprise server utility in-process: service discovery, the account check
 * of BCProtectedServiceBehavior run in a separate AppDomain, one SiteCachePoller pass against a
 * local HttpListener and a port nobody listens on, and PersistanceHelper's switch to the SQL DAOs.
 * The poller tests touch only the settings objects they build. The persistence test swaps the
 * process-wide AppConfigManager.DataPath and resets the PersistanceHelper facade before and after,
 * and relies on its finally block to put both back. FreePort picks the ports by binding port 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;

using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseServer.SiteCache.Services;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Data.Sql.Settings;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.Supports;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Discovery;
using FenveTor.SiteCache.Models.Services;
using Xunit;

namespace Enterprise.Tests.ServerUtility
{
    public class ServerUtilityTests
    {
        /// <summary>
        /// The host's discovery finds the site cache service assembly (005) beside 011 and the
        /// contract its service implements.
        /// </summary>
        [Fact]
        public void ServiceDiscovery_FindsTheSiteCacheServiceAndItsContract()
        {
            // DiscoverServices yields types; Contains compares by Type identity, so the concrete
            // BCSiteCacheService type itself must be among those found.
            List<Type> services = ServiceDiscovery.Helper.DiscoverServices();

            Assert.Contains(typeof(BCSiteCacheService), services);
            // Comparing with a one-element array means the lookup returns exactly
            // IBCSiteCacheService and no other interface.
            Assert.Equal(new[] { typeof(IBCSiteCacheService) }, ServiceDiscovery.Helper.GetEnterpriseServiceContracts(typeof(BCSiteCacheService)));
        }

        [Fact]
        public void BCProtectedServiceBehavior_LetsTrustedAccountsThroughAndRefusesOthers()
        {
            // In a domain of its own, on the tests' App.config: tests that make an HttpContext
            // switch this domain to System.Web's configuration.
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile
            };
            // Null evidence makes the new domain take the current one's; the setup gives it the
            // same base directory so the test assembly loads there.
            var domain = AppDomain.CreateDomain("TrustedClientAccounts", null, setup);
            try
            {
                // The delegate runs inside the other domain, so it points at a static method that
                // carries no state over from this one.
                domain.DoCallBack(CheckTrustedAccounts);
            }
            finally
            {
                // Unloading in finally releases the domain even when the callback fails.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// CheckAccess accepts by returning and refuses by throwing FaultException; corp\CLUSTER
        /// passing against the configured CORP\cluster shows the match ignores case.
        /// </summary>
        private static void CheckTrustedAccounts()
        {
            // App.config of the tests sets TrustedClientAccounts to "CORP\web-app;CORP\cluster".
            BCProtectedServiceBehavior.CheckAccess(@"corp\CLUSTER");
            // The name of the Windows identity running the tests is also expected to pass without
            // a FaultException.
            BCProtectedServiceBehavior.CheckAccess(System.Security.Principal.WindowsIdentity.GetCurrent().Name);

            // The refusal message carries the refused account, checked below by its user part.
            var refused = Assert.Throws<FaultException>(() => BCProtectedServiceBehavior.CheckAccess(@"CORP\stranger"));
            Assert.Contains("stranger", refused.Message);
            // A null name is refused with a FaultException itself, not a different exception type.
            Assert.Throws<FaultException>(() => BCProtectedServiceBehavior.CheckAccess(null));
        }

        /// <summary>
        /// One poll against a site cache server's stand-in on 127.0.0.1 and a closed port: the
        /// first becomes available with its users, the second unavailable, and both are logged.
        /// </summary>
        [Fact]
        public void SiteCachePoller_UpdatesHealthFromLocalSiteCacheServer()
        {
            // Only the first port gets a listener, so the poll of closedPort is expected to fail.
            int port = FreePort();
            int closedPort = FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
                listener.Start();
                string requested = null;
                // Serves exactly one request and ends, recording the path asked for and answering
                // with a JSON array of two user names.
                var server = new Thread(() =>
                {
                    // GetContext blocks until the poller's request arrives.
                    var context = listener.GetContext();
                    requested = context.Request.Url.AbsolutePath;
                    var body = Encoding.UTF8.GetBytes("[\"alice\",\"bob\"]");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                server.Start();

                // The first server starts marked unavailable so its recovery is a change; the
                // second starts with Unavailable at its default false, so its failure is a change
                // too.
                var settings = new DbSiteCacheSettingsDto
                {
                    PollingEnabled = true,
                    SiteCacheServers = new List<DbSiteCacheDto>
                    {
                        new DbSiteCacheDto { Address = string.Format("http://127.0.0.1:{0}/", port), Unavailable = true },
                        new DbSiteCacheDto { Address = string.Format("http://127.0.0.1:{0}/", closedPort) },
                    }
                };
                var log = new List<string>();

                // Returns whether any server entry changed; log.Add receives the poller's
                // messages.
                bool dirty = SiteCachePoller.UpdateSiteCacheServers(settings, false, log.Add, false);
                // Join is bounded to five seconds so a poller that never called makes the path
                // assertion fail instead of hanging the test.
                server.Join(5000);

                Assert.True(dirty);
                // The poller asks each server this path for its users.
                Assert.Equal("/api/healthy/users", requested);
                Assert.False(settings.SiteCacheServers[0].Unavailable);
                Assert.Equal(new[] { "alice", "bob" }, settings.SiteCacheServers[0].ActiveUsers);
                Assert.True(settings.SiteCacheServers[1].Unavailable);
                Assert.Null(settings.SiteCacheServers[1].ActiveUsers);
                // Exactly two lines, one per server whose state flipped, in list order.
                Assert.Equal(2, log.Count);
                Assert.Contains("is now available", log[0]);
                Assert.Contains("is unavailable due to the reason", log[1]);
            }
        }

        [Fact]
        public void SiteCachePoller_WithPollingDisabledResetsServersWithoutPolling()
        {
            // PollingEnabled stays at its default, and the only server starts unavailable with one
            // user.
            var settings = new DbSiteCacheSettingsDto
            {
                SiteCacheServers = new List<DbSiteCacheDto>
                {
                    new DbSiteCacheDto { Address = "http://127.0.0.1:1/", Unavailable = true, ActiveUsers = new List<string> { "alice" } },
                }
            };
            var log = new List<string>();

            // The reset counts as a change yet writes nothing to the log.
            Assert.True(SiteCachePoller.UpdateSiteCacheServers(settings, false, log.Add, true));
            Assert.False(settings.SiteCacheServers[0].Unavailable);
            Assert.Null(settings.SiteCacheServers[0].ActiveUsers);
            Assert.Empty(log);
        }

        [Fact]
        public void PersistanceHelper_GivesTheSqlDaosOnceASqlDatabaseIsRegistered()
        {
            // Saved so the finally block can restore the setting the rest of the process shares.
            string previousDataPath = AppConfigManager.DataPath;
            // A new directory under the temp path, unique by a GUID, so settings from another run
            // are not read.
            AppConfigManager.DataPath = Path.Combine(Path.GetTempPath(), "011-" + Guid.NewGuid().ToString("N"));
            // The facade is process-wide: one an earlier test left would be taken as it is.
            PersistanceHelper.Reset();
            try
            {
                // Before a database is registered the facade reports not ready and hands out null
                // rather than throwing.
                Assert.False(PersistanceHelper.IsReady);
                Assert.Null(PersistanceHelper.GetDao<DbSettingsDao>());

                // Port 1 with a one-second connect timeout: registering needs no reachable server,
                // and any connection attempt fails fast.
                PersistanceHelper.RegisterDatabase("Data Source=127.0.0.1,1;Initial Catalog=es;Connect Timeout=1", DbProviderCategory.Sql);
                Assert.True(PersistanceHelper.IsReady);
                // With the SQL category, a request for DbSettingsDao resolves to SqlSettingsDao.
                Assert.IsType<SqlSettingsDao>(PersistanceHelper.GetDao<DbSettingsDao>());

                // The current configuration database spec records the provider that was
                // registered.
                Assert.Equal(DbProviderCategory.Sql, PersistanceHelper.GetCurrentConfigDBSpec().Provider);
                // The Oracle facade is not made here: under Mono a finalizer of System.Data.OracleClient's
                // connection pool throws once an Oracle connection was tried, and ends the test run.
            }
            finally
            {
                // Delete errors are swallowed so cleanup cannot mask the test's own outcome, for
                // instance when the directory was never created.
                try { Directory.Delete(AppConfigManager.DataPath, true); } catch { }
                AppConfigManager.DataPath = previousDataPath;
                // Reset again so later tests start from an empty facade.
                PersistanceHelper.Reset();
            }
        }

        /// <summary>
        /// Binding port 0 lets the OS choose a free loopback port, which is read and then released;
        /// the port is only known to be free at that moment.
        /// </summary>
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
