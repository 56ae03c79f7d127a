/*
 * Writes a one-record export data file to a temporary folder and imports it with an
 * ExplorerImporter whose SQL Server repository cannot be reached. The test expects a
 * PublishingException that wraps a SqlException. The folder is removed in Dispose.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Explorer;
using Xunit;

namespace Enterprise.Tests.MeridianToExplorer
{
    public class ExplorerImporterTests : IDisposable
    {
        /// <summary>
        /// A new GUID-named folder for each test instance keeps one test's data files apart from
        /// another's.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "m2e-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>
        /// An export data file is imported into a SQL Server repository: the importer builds its SQL Server
        /// tables and gets as far as opening the repository database, which is not on this machine.
        /// </summary>
        [Fact]
        public void ImportOfExportedDataFileReachesTheSqlServerRepository()
        {
            var vault = new MeridianSpecification { DataStore = "Vault_1", Server = "127.0.0.1" };
            // The file is numbered 0 of 1 total files, so this export consists of this file alone.
            var data = new ExplorerSyncData { ExportStartTime = 636000000000000000, FileNumber = 0, TotalNumberOfFiles = 1 };
            data.Settings.PublishJobName = "Sync job";
            data.Source.MeridianVault = vault;
            // A single AMID column with one record gives the importer exactly one document row.
            data.DocumentData.PropertiesPerDocument.SetColumns(new[] { new DColumn("AMID", DataType.String) });
            data.DocumentData.PropertiesPerDocument.AppendRecord(new DRecord(new object[] { "{D1}" }));
            data.WriteToFile(_folder);

            var importer = new ExplorerImporter(new MeridianDmsSettings())
            {
                ExplorerRepository = new RepositoryDescriptor
                {
                    Name = "Repo",
                    Provider = DbProviderCategory.SqlServer,
                    ConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=Explorer;User ID=u;Password=p;Connect Timeout=2"
                }
            };

            // Passes the same job name and ExportStartTime that were written into the file. Port 1
            // with a two-second Connect Timeout makes the connection fail quickly.
            var ex = Assert.Throws<PublishingException>(() => { importer.ImportDataFiles(Guid.Empty, _folder, "Sync job", vault, data.ExportStartTime, true); });
            // The SQL failure reaches the caller wrapped in a PublishingException, not thrown on
            // its own.
            Assert.IsType<SqlException>(ex.InnerException);
        }
    }
}
