using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.Services.Configuration;
using FenveTor.EnterpriseService.Services.LayerTranslation;
using FenveTor.EnterpriseService.Services.Meridian360;
using Xunit;

namespace Enterprise.Tests.EnterpriseService
{
    /// <summary>
    /// Services on the configuration database, which needs SQL Server: a database is registered at
    /// a closed port on 127.0.0.1, so each job is followed up to its first database command.
    /// </summary>
    public class ConfigurationDatabaseServiceTests : IDisposable
    {
        private readonly string _previousDataPath = AppConfigManager.DataPath;

        public ConfigurationDatabaseServiceTests()
        {
            AppConfigManager.DataPath = Path.Combine(Path.GetTempPath(), "configdb-" + Guid.NewGuid().ToString("N"));
            PersistanceHelper.RegisterDatabase("Data Source=127.0.0.1,1;Initial Catalog=es;Connect Timeout=1", DbProviderCategory.Sql);
        }

        public void Dispose()
        {
            try { Directory.Delete(AppConfigManager.DataPath, true); } catch { }
            AppConfigManager.DataPath = _previousDataPath;
            PersistanceHelper.Reset();
        }

        /// <summary>
        /// 014's layer translation page looks a table's name up (before it saves the table) and
        /// lists the tables; both go to the layer translation tables.
        /// </summary>
        [Fact]
        public void LayerTranslationTableLookupAndListReachTheDatabase()
        {
            var service = new LayerTranslationService();

            Assert.Throws<SqlException>(() => service.GetLayerTranslationTableByName("Plant"));
            Assert.Throws<SqlException>(() => service.GetLayerTranslationTables());
        }

        /// <summary>
        /// The import of uploaded layer translations is queued as a task in the configuration
        /// database's request queue.
        /// </summary>
        [Fact]
        public void LayerTranslationImportIsQueuedInTheDatabase()
        {
            var input = new LayerTranslationsImportInput
            {
                List = new LayerTranslationsList { new LayerTranslationData { Table = new LayerTranslationTable { Name = "Plant" }, Rules = new List<LayerTranslationRule>() } },
                ReplaceExistingWithSameName = true,
                Description = "import",
            };

            Assert.Throws<SqlException>(() => new ConfigurationService().ImportLayerTranslations(input));
        }

        /// <summary>
        /// 014's Meridian 360 page registers the tenancy and saves its settings.
        /// </summary>
        [Fact]
        public void Meridian360TenancyRegistrationAndSettingsSaveReachTheDatabase()
        {
            var service = new Meridian360ConfigurationService();
            var spec = new Meridian360Specification { TenancySubDomain = "acme", UserName = "svc" };

            Assert.Throws<SqlException>(() => service.RegisterTenancy(spec, 1));
            Assert.Throws<SqlException>(() => service.SaveRegisteredVaultSettings("acme", new FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings.Meridian360Settings()));
        }
    }
}
