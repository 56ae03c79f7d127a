using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.ExplorerServer.Database.Oracle;
using FenveTor.ExplorerServer.Database.Sql;
using Xunit;

namespace Enterprise.Tests.ExplorerServer
{
    public class ImportJobSchemaTests
    {
        private static readonly string[] ImportJobColumns =
            { "JobName", "ImportSourceID", "LastCompleted", "CurrentImport", "CurrentFileCount", "CurrentFilesImported" };

        /// <summary>The import state that the sync import reads and writes has its table in both providers' schema scripts.</summary>
        [Fact]
        public void SchemaScriptsCreateTheImportJobTable()
        {
            string folder = Path.Combine(Path.GetTempPath(), "explorer-sql-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                new SqlUpgradeDatabaseCommand(new DbConnectionSpecification { ServerName = "127.0.0.1", DatabaseName = "Explorer" }).Execute(folder);
                var sql = Directory.GetFiles(folder).SelectMany(f => Regex.Split(File.ReadAllText(f), @"^GO\s*$", RegexOptions.Multiline));
                AssertCreatesImportJob(sql, "CREATE TABLE [ImportJob]");
            }
            finally
            {
                Directory.Delete(folder, true);
            }

            var command = new OracleUpgradeDatabaseCommand("XE", "explorer", "secret");
            var oracle = new List<string>();
            foreach (var update in (IEnumerable)typeof(OracleUpgradeDatabaseCommand).GetMethod("GetUpgradeList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(command, null))
            {
                var read = update.GetType().GetMethod("GetEmbeddedScriptResource", BindingFlags.Instance | BindingFlags.NonPublic);
                oracle.AddRange((List<string>)read.Invoke(update, new object[] { "Explorer" }));
            }
            AssertCreatesImportJob(oracle, "CREATE TABLE ImportJob");
        }

        private static void AssertCreatesImportJob(IEnumerable<string> statements, string createTable)
        {
            string table = Assert.Single(statements, s => s.Contains(createTable));
            foreach (var column in ImportJobColumns)
                Assert.Contains(column, table);
        }
    }
}
