using System;
using System.IO;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseServer.SiteCache.Services;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.SiteCache.Models.Administration;
using Xunit;

namespace Enterprise.Tests.SiteCache
{
    public class SiteCacheServiceTests
    {
        [Fact]
        public void RegisteringAndListingServersGoToTheConfigurationDatabase()
        {
            // As 006 hosts it: a new instance per call, over the configuration database the host
            // registered. SQL Server is not here, so the database at 127.0.0.1 does not answer.
            string previousDataPath = AppConfigManager.DataPath;
            AppConfigManager.DataPath = Path.Combine(Path.GetTempPath(), "sitecache-" + Guid.NewGuid().ToString("N"));
            PersistanceHelper.RegisterDatabase("Data Source=127.0.0.1,1;Initial Catalog=es;Connect Timeout=1", DbProviderCategory.Sql);
            try
            {
                var server = new RegisteredSiteCacheServer { Address = "http://127.0.0.1:9000/" };
                var register = Assert.Throws<Exception>(() => new BCSiteCacheService().RegisterSiteCacheServer(server, null));
                Assert.Equal("Failed to update sitecache settings.", register.Message);
                // The settings DAO was made and asked the database (its SQL error, or the open breaker
                // of the SQL policy once earlier tests failed there).
                Assert.IsNotType<NullReferenceException>(register.InnerException);

                var read = Assert.Throws<Exception>(() => new BCSiteCacheService().GetRegisteredSiteCacheServers(false));
                Assert.Equal("Failed to load sitecache settings.", read.Message);

                Assert.Throws<ArgumentNullException>(() => new BCSiteCacheService().RegisterSiteCacheServer(null, null));
            }
            finally
            {
                try { Directory.Delete(AppConfigManager.DataPath, true); } catch { }
                AppConfigManager.DataPath = previousDataPath;
                PersistanceHelper.Reset();
            }
        }
    }
}
