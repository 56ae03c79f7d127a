/*
 * Checks the Explorer database upgrade commands for SQL Server and Oracle. Given a folder, the SQL
 * command writes each listed update as a file. Given null, it checks each update against the
 * database and fails with a message that names the update. The Oracle test reads the upgrade list
 * by reflection and loads each update's embedded script. Both providers must produce one CREATE
 * TABLE for ImportJob with every column in ImportJobColumns. The update counts are fixed numbers,
 * so adding an update means changing them.
 */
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
    public class DatabaseScriptTests
    {
        /// <summary>The import state that the sync import reads and writes, whose table both providers' scripts create.</summary>
        private static readonly string[] ImportJobColumns =
            { "JobName", "ImportSourceID", "LastCompleted", "CurrentImport", "CurrentFileCount", "CurrentFilesImported" };

        /// <summary>
        /// Exactly one statement may contain the CREATE TABLE text. Columns are looked for only
        /// inside that statement, so a column named in some other script does not count.
        /// </summary>
        private static void AssertCreatesImportJob(IEnumerable<string> statements, string createTable)
        {
            string table = Assert.Single(statements, s => s.Contains(createTable));
            foreach (var column in ImportJobColumns)
                Assert.Contains(column, table);
        }

        [Fact]
        public void SqlUpgradeCommandWritesEveryScriptItLists()
        {
            // A unique folder keeps files from other runs out of the counts.
            string folder = Path.Combine(Path.GetTempPath(), "explorer-sql-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var command = new SqlUpgradeDatabaseCommand(new DbConnectionSpecification { ServerName = "127.0.0.1", DatabaseName = "Explorer" });

            // With a folder the command writes the scripts instead of running them.
            command.Execute(folder);

            var names = SqlUpgradeDatabaseCommandNames();
            // The SQL list has 98 entries.
            Assert.Equal(98, names.Count);
            // Entries that share a name each keep their own file.
            Assert.Equal(names.Count, Directory.GetFiles(folder).Length);
            foreach (var name in names.Distinct())
            {
                // The middle part of the file name differs per entry, so a wildcard matches it.
                Assert.NotEmpty(Directory.GetFiles(folder, "CreateExplorerDb_*_" + name + ".sql"));
            }
            Assert.Contains("CREATE TABLE", File.ReadAllText(Path.Combine(folder, "CreateExplorerDb_0_1_CreateDocumentTables.sql")));
            // Files are split at lines holding only GO, so the helper sees single statements. SQL
            // Server scripts write the table name in brackets.
            AssertCreatesImportJob(Directory.GetFiles(folder).SelectMany(f => Regex.Split(File.ReadAllText(f), @"^GO\s*$", RegexOptions.Multiline)), "CREATE TABLE [ImportJob]");
            Directory.Delete(folder, true);
        }

        [Fact]
        public void UpgradeStopsWhenTheDataVersionCannotBeRead()
        {
            var command = new SqlUpgradeDatabaseCommand(new DbConnectionSpecification
            {
                ConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=Explorer;User ID=u;Password=p;Connect Timeout=2"
            });

            // Without a folder every update first asks the database whether it has run.
            var ex = Assert.Throws<System.InvalidOperationException>(() => command.Execute(null));
            // The message names the failed read and the update it was checking, so the failing
            // step can be found.
            Assert.Contains("Failed to read data version", ex.Message);
            Assert.Contains("CreateDataVersionTable", ex.Message);
        }

        [Fact]
        public void OracleUpgradeListFindsEveryScript()
        {
            var command = new OracleUpgradeDatabaseCommand("XE", "explorer", "secret");
            var updates = (IEnumerable)typeof(OracleUpgradeDatabaseCommand).GetMethod("GetUpgradeList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(command, null);
            int count = 0;
            var all = new List<string>();
            foreach (var update in updates)
            {
                var read = update.GetType().GetMethod("GetEmbeddedScriptResource", BindingFlags.Instance | BindingFlags.NonPublic);
                // Each update is given "Explorer" as the argument to its script loader.
                var statements = (List<string>)read.Invoke(update, new object[] { "Explorer" });
                Assert.NotNull(statements);
                all.AddRange(statements);
                count++;
            }
            // Oracle lists 99 updates against 98 for SQL Server; each list has its own count.
            Assert.Equal(99, count);
            // Oracle scripts write the table name without brackets.
            AssertCreatesImportJob(all, "CREATE TABLE ImportJob");
        }

        private static List<string> SqlUpgradeDatabaseCommandNames()
        {
            // GetUpgradeList is static on the SQL command but an instance method on the Oracle
            // one, so the binding flags and Invoke target differ.
            var list = (IEnumerable<SqlDataModelUpdate>)typeof(SqlUpgradeDatabaseCommand).GetMethod("GetUpgradeList", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            return list.Select(u => u.Name).ToList();
        }
    }
}
