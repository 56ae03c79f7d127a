/*
 * Checks that each DAO registered by the SQL Server and Oracle facades has an embedded schema
 * script, and that a loaded script comes back as a list of commands. The tests reach non-public
 * members by reflection. GetDbProviderCategory gives the facade's category, _dataObjectCollection
 * holds its registered DAOs, and GetEmbeddedScriptResource takes a script name and that category
 * and returns the commands. The category has to be read from the facade before any script is
 * loaded, because the lookup needs it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FenveTor.EnterpriseService.Data;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Oracle;
using FenveTor.EnterpriseService.Data.Sql;
using Xunit;

namespace Enterprise.Tests.EnterpriseServiceData
{
    public class SchemaScriptTests
    {
        /// <summary>
        /// Broad enough to find the private, protected and internal instance members that the
        /// reflection calls below read.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// Gives one facade per provider, so the theory runs once for SQL Server and once for
        /// Oracle.
        /// </summary>
        public static IEnumerable<object[]> Facades()
        {
            yield return new object[] { new SqlDaoFacade("Data Source=127.0.0.1;Initial Catalog=BC;Integrated Security=True") };
            yield return new object[] { new OracleDaoFacade("Data Source=127.0.0.1/BC;User Id=bc;Password=bc") };
        }

        /// <summary>
        /// Every DAO a facade registers finds the script that EnsureTablesExistance loads for it,
        /// under the name of the facade's provider category.
        /// </summary>
        [Theory]
        [MemberData(nameof(Facades))]
        public void EveryRegisteredDaoHasItsSchemaScript(DaoFacade facade)
        {
            var category = typeof(DaoFacade).GetMethod("GetDbProviderCategory", Any).Invoke(facade, null);
            var daos = ((IEnumerable)typeof(DaoFacade).GetField("_dataObjectCollection", Any).GetValue(facade)).Cast<DbBaseDao>().ToList();
            var load = typeof(DbBaseDao).GetMethod("GetEmbeddedScriptResource", Any);

            // Each facade must register exactly 20 DAOs, so adding or removing a registration
            // means changing this number.
            Assert.Equal(20, daos.Count);
            foreach (var dao in daos)
            {
                // The script is requested under the DAO's class name.
                var commands = (List<string>)load.Invoke(dao, new[] { dao.GetType().Name, category });
                Assert.NotEmpty(commands);
            }
        }

        /// <summary>
        /// A script is split into commands at GO lines, with comment lines dropped.
        /// </summary>
        [Fact]
        public void ScriptIsSplitIntoCommandsAtGoLines()
        {
            var facade = new SqlDaoFacade("Data Source=127.0.0.1");
            var dao = facade.GetDao<FenveTor.EnterpriseService.Data.Settings.DbSettingsDao>();
            var category = typeof(DaoFacade).GetMethod("GetDbProviderCategory", Any).Invoke(facade, null);

            // The name passed here is "SqlSettingsDao" and not the class name of the DAO, so the
            // script is found by the name given and not by the DAO's type.
            var commands = (List<string>)typeof(DbBaseDao).GetMethod("GetEmbeddedScriptResource", Any).Invoke(dao, new[] { "SqlSettingsDao", category });

            // Six commands come back. The last one is blank once trimmed, so text after the final
            // GO still becomes an entry.
            Assert.Equal(6, commands.Count);
            Assert.StartsWith("IF OBJECT_ID(N'dbo.BCRepositories', N'U') IS NULL CREATE TABLE", commands[0]);
            // No command keeps "--" text, which shows comment lines are removed before the split.
            Assert.DoesNotContain(commands, c => c.Contains("--"));
            Assert.Equal(string.Empty, commands[5].Trim());
        }
    }
}
