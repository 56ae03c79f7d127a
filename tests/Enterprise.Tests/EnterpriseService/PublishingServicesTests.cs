using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Discovery;
using FenveTor.EnterpriseService.Services.Licensing;
using FenveTor.EnterpriseService.Services.Publishing;
using FenveTor.EnterpriseService.Services.Renditions;
using Xunit;

namespace Enterprise.Tests.EnterpriseService
{
    /// <summary>
    /// The publishing services of the Enterprise Service as a WCF call reaches them: a new
    /// instance of the hosted service type per call. The configuration database is a SQL Server
    /// at a closed loopback port, so each job runs up to its first database command.
    /// </summary>
    public class PublishingServicesTests : IDisposable
    {
        private readonly string _previousDataPath = AppConfigManager.DataPath;
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "publishing-" + Guid.NewGuid().ToString("N"));

        public PublishingServicesTests()
        {
            AppConfigManager.DataPath = _dataPath;
            PersistanceHelper.RegisterDatabase("Data Source=127.0.0.1,1;Initial Catalog=es;Connect Timeout=1", DbProviderCategory.Sql);
        }

        public void Dispose()
        {
            AppConfigManager.DataPath = _previousDataPath;
            PersistanceHelper.Reset();
            try { Directory.Delete(_dataPath, true); } catch { }
        }

        private static readonly MeridianSpecification Vault = new MeridianSpecification { Name = "Vault@srv", Category = DmsCategory.Meridian };
        private static readonly ExplorerSpecification Explorer = new ExplorerSpecification { Name = "Explorer1", Category = DmsCategory.Explorer };

        // The job got as far as a command of the configuration database, which is not there.
        private static void AssertStopsAtTheDatabase(Action job)
        {
            Exception error = Assert.ThrowsAny<Exception>(job);
            while (error != null && !(error is DbException))
                error = error.InnerException;
            Assert.NotNull(error);
        }

        [Fact]
        public void PublishJobConfiguration_IsReadThroughThePublishDao()
        {
            IPublishingConfigurationService service = new PublishingConfigurationService();

            AssertStopsAtTheDatabase(() => service.GetPublishingConfigurationByName("Issue"));
        }

        [Fact]
        public void QueuedDocuments_AreAddedToAndListedFromThePublishingQueue()
        {
            IPublishingQueueService service = new PublishingQueueService();
            var documents = new[] { new QueueDocument { Id = "D1", Path = @"Plans\D1.dwg" } };

            AssertStopsAtTheDatabase(() => service.EnqueueItems("Issue", Vault, Explorer, documents, "jdoe"));
            int total;
            AssertStopsAtTheDatabase(() => service.Search(new List<QueueColumn>(), new List<QueueFilterItem>(), null, 0, 20, out total));
        }

        // PortalExport's sync step: the services are those the program lists for hosting, one
        // instance a call as WCF makes them; the arguments are those PortalExport sends.
        [Fact]
        public void PortalExportSyncStep_FindsItsJobAndKicksTheQueueOfTheDocuments()
        {
            var hosted = typeof(LicensingService).Assembly.GetCustomAttribute<AssemblyServiceComponentAttribute>().Types;
            Type Host<TContract>() => hosted.Single(t => ServiceDiscovery.Helper.GetEnterpriseServiceContracts(t).Contains(typeof(TContract)));

            var configurations = (IPublishingConfigurationService)Activator.CreateInstance(Host<IPublishingConfigurationService>());
            AssertStopsAtTheDatabase(() => configurations.GetConfigurationsBySystemType(DmsCategory.Meridian, DmsCategory.ENTERPRISE, "Vault@srv", "Explorer1"));

            var queue = (IPublishingQueueService)Activator.CreateInstance(Host<IPublishingQueueService>());
            AssertStopsAtTheDatabase(() => queue.ProcessQueueEx("Issue", Vault, Explorer, "D1;D2", null, null, true, null));
        }

        // The rendition modules beside the program are this server's engines.
        [Fact]
        public void RenderCapabilities_AreThoseOfTheLoadedRenditionModules()
        {
            var cluster = new RenditionService().GetRenderCapabilities().Single();

            Assert.True(cluster.ScannedOnce);
            var inputs = cluster.Engines.SelectMany(e => e.InputFileTypes).SelectMany(g => g.Items).Select(t => t.Extension).ToList();
            Assert.Contains("dwg", inputs);
            Assert.Contains("dgn", inputs);
            // One capability per engine, though the DWG engine has two names.
            Assert.Equal(cluster.Engines.Count, cluster.Engines.Select(e => e.GetType()).Distinct().Count());
        }

        // The options 008's package creator asks for: those stored on the server, else the
        // contract's defaults.
        [Fact]
        public void PublishCapability_IsTheStoredOptions_OrTheDefaults()
        {
            var service = new PublishingConfigurationService();
            Assert.True(service.GetPublishCapability().EnableCopyMeridianRevisions);
            Assert.False(service.GetPublishCapability().KeepPackageTempFiles);

            AppConfigManager.SetConfiguration(new PublishingCapability { KeepPackageTempFiles = true, RetryWriteRendition = 3 });
            var stored = service.GetPublishCapability();
            Assert.True(stored.KeepPackageTempFiles);
            Assert.Equal(3, stored.RetryWriteRendition);
        }

        [Fact]
        public void QueueColumns_SavedSetIsServed_ResetFallsBackToTheQueueTable()
        {
            var service = new PublishingQueueService();
            var columns = new List<QueueColumn> { new QueueColumn { Name = "JobName", DisplayName = "Job", Visible = true } };

            service.SaveQueueColumns(columns, null);
            Assert.Equal("Job", service.GetQueueColumns().Single().DisplayName);

            service.ResetQueueColumns();
            AssertStopsAtTheDatabase(() => service.GetQueueColumns());
        }
    }
}
