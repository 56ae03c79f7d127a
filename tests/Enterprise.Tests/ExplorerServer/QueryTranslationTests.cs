/*
 * Tests how ExplorerServer turns expression trees into SQL. Definitions maps the property name
 * Title to the column DocumentRevision.Title. SqlUtil.CreateWhereCommand uses such definitions to
 * resolve names. It writes the column into the WHERE text and adds values to the collection from
 * CreateDbParameters. Other tests cover DbUtil's system-property lookup and how
 * OracleUtil.FormatFullTextSearchKey builds full-text keys.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Sql.Common;
using FenveTor.ExplorerServer.Data.Sql.Core;
using Xunit;

namespace Enterprise.Tests.ExplorerServer
{
    public class QueryTranslationTests
    {
        private static DbPropertyDefinitionCollection Definitions()
        {
            var definitions = new DbPropertyDefinitionCollection();
            // Name is what a filter refers to, and ColumnName is what appears in the SQL.
            definitions.Add(new DbPropertyDefinition { Name = "Title", ID = "7", DataType = DataType.String, PropertyType = PropertyType.Custom, ColumnName = "DocumentRevision.Title", PropertyItemType = BusinessObjectCategory.Document });
            return definitions;
        }

        [Fact]
        public void FilterBecomesParameterisedWhereClause()
        {
            var util = new SqlUtil(new SqlDaoFactory(FenveTor.Logging.BCEvents.Log));
            var parameters = util.CreateDbParameters();
            // The value contains % and _, which LIKE would otherwise treat as wildcards.
            var filter = Expression.Contains(Expression.Parameter("Title"), Expression.Constant("5%_a"));

            string where = util.CreateWhereCommand(Definitions(), filter, parameters);

            Assert.Contains("DocumentRevision.Title", where);
            Assert.Contains("LIKE", where.ToUpperInvariant());
            // The value goes into one parameter and not into the SQL text.
            Assert.Equal(1, parameters.Count);
            // Literal wildcards are escaped, the pattern ones added around the value.
            Assert.Equal("%5[%][_]a%", parameters[0].Value);
        }

        [Fact]
        public void SystemPropertyNamesIncludeEveryAliasOnce()
        {
            // The names table is built from the enums, whose aliases (Id = ID, GlobalID =
            // DOCUMENTGLOBALID) share a value and a ToString.
            Assert.True(FenveTor.ExplorerServer.Data.Common.DbUtil.IsSystemPropertyName("id"));
            // Both names of an alias pair are found. The lowercase "id" above shows the lookup
            // ignores case.
            Assert.True(FenveTor.ExplorerServer.Data.Common.DbUtil.IsSystemPropertyName("GlobalID"));
            Assert.True(FenveTor.ExplorerServer.Data.Common.DbUtil.IsSystemPropertyName("DOCUMENTGLOBALID"));
            // A name not found among the enum values is not a system property.
            Assert.False(FenveTor.ExplorerServer.Data.Common.DbUtil.IsSystemPropertyName("Discipline"));
        }

        [Fact]
        public void DateEqualityBecomesOneDayRange()
        {
            var util = new SqlUtil(new SqlDaoFactory(FenveTor.Logging.BCEvents.Log));
            var definitions = Definitions();
            definitions.Add(new DbPropertyDefinition { Name = "Issued", ID = "8", DataType = DataType.DateTime, PropertyType = PropertyType.Custom, ColumnName = "DocumentRevision.Issued", PropertyItemType = BusinessObjectCategory.Document });
            // Midnight UTC, so the range below covers exactly this day.
            var day = new System.DateTime(2020, 5, 4, 0, 0, 0, System.DateTimeKind.Utc);

            foreach (var filter in new[] { Expression.Equal(Expression.Parameter("Issued"), Expression.Constant(day)), Expression.NotEqual(Expression.Parameter("Issued"), Expression.Constant(day)) })
            {
                var parameters = util.CreateDbParameters();
                string where = util.CreateWhereCommand(definitions, filter, parameters);

                Assert.Contains("DocumentRevision.Issued", where);
                // A date comparison binds two bounds: the day itself and one day later. Equal and
                // NotEqual both use the same two values.
                Assert.Equal(2, parameters.Count);
                Assert.Equal(day, parameters[0].Value);
                Assert.Equal(day.AddDays(1), parameters[1].Value);
            }
        }

        [Fact]
        public void AkzSearchSplitsNumberAtUserStars()
        {
            var util = new FenveTor.ExplorerServer.Data.Oracle.Common.OracleUtil(new FenveTor.ExplorerServer.Data.Oracle.Core.OracleDaoFactory(FenveTor.Logging.BCEvents.Log));

            // With this prefix the number comes back twice, joined with "or": once with the star
            // removed and once with a space in its place.
            Assert.Equal("1234 or 12 34", util.FormatFullTextSearchKey("akz:12*34"));
            // Without the prefix, a trailing star becomes the % wildcard.
            Assert.Equal("ab%", util.FormatFullTextSearchKey("ab*"));
        }
    }
}
