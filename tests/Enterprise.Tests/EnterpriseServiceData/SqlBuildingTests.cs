using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Packages;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.Data.Sql;
using FenveTor.EnterpriseService.Data.UserPreferences;
using Xunit;

namespace Enterprise.Tests.EnterpriseServiceData
{
    public class SqlBuildingTests
    {
        private static string Where(PropertyFilter filter, SqlCommand command)
        {
            var dao = new SqlDaoFacade("Data Source=127.0.0.1").GetDao<DbImportPackageDao>();
            var build = typeof(DbGenericDao<FenveTor.EnterpriseService.Contracts.DataContracts.Packages.ImportPackage>)
                .GetMethod("BuildFilterString", BindingFlags.Instance | BindingFlags.NonPublic);
            return (string)build.Invoke(dao, new object[] { filter, command });
        }

        /// <summary>
        /// Filter values become parameters; Contain wraps the value for LIKE; the DAO's property
        /// names map to its column names.
        /// </summary>
        [Fact]
        public void FilterValuesAreBoundAsParameters()
        {
            var command = new SqlCommand();
            var filter = new PropertyFilter("Name", "x'; DROP", OperatorKind.Contain);
            filter.AddFilter("ContentFolderOrFile", "c:\\in", OperatorKind.EqualsTo);

            Assert.Equal("WHERE Name LIKE @CP1 AND ContentSourceAddress=@CP2", Where(filter, command));
            Assert.Equal("%x'; DROP%", command.Parameters["@CP1"].Value);
            Assert.Equal("c:\\in", command.Parameters["@CP2"].Value);
        }

        /// <summary>
        /// An empty IN list matches nothing instead of producing invalid SQL or matching all rows.
        /// </summary>
        [Fact]
        public void EmptyInListMatchesNothing()
        {
            var filter = new PropertyFilter("ID", new List<int>(), OperatorKind.In);
            filter.AddFilter("ProfileID", new List<int> { 3, 4 }, OperatorKind.In);

            Assert.Equal("WHERE 1=0 AND ProfileID IN (3,4)", Where(filter, new SqlCommand()));
        }

        /// <summary>
        /// A queue search's OR group of source filters, as a context gives, goes into the query
        /// with the Like pattern bound as a parameter.
        /// </summary>
        [Fact]
        public void QueueLikeFilterOfAnOrGroupIsBoundAsParameter()
        {
            var dao = new SqlDaoFacade("Data Source=127.0.0.1").GetDao<DbPublishingQueueDao>();
            var columns = new List<QueueColumn> { new QueueColumn { Name = "SourceSystemId" } };
            var filters = new List<QueueFilterItem> { new QueueFilterItem { ChildFilterWithOr = new List<QueueFilterItem> {
                new QueueFilterItem { Name = "SourceSystemId", Operator = QueueFilterOperatorKind.Equal, Value = "" },
                new QueueFilterItem { Name = "SourceSystemId", Operator = QueueFilterOperatorKind.Like, Value = "Vault@%" } } } };
            var command = new SqlCommand();
            var build = typeof(DbPublishingQueueDao).GetMethod("BuildWhereClause", BindingFlags.Instance | BindingFlags.NonPublic);

            Assert.Equal(" ( [SourceSystemId]  =  @pSourceSystemId2  OR [SourceSystemId]  like  @pSourceSystemId3  ) ", build.Invoke(dao, new object[] { null, columns, columns, filters, command }));
            Assert.Equal("Vault@%", command.Parameters["@pSourceSystemId3"].Value);
        }

        /// <summary>
        /// An upload that cannot be read fails before the stored setting is removed, so the old
        /// setting is kept (the database is never reached).
        /// </summary>
        [Fact]
        public void UnreadableUploadKeepsTheStoredSetting()
        {
            var dao = new SqlDaoFacade("Data Source=127.0.0.1,1;Connect Timeout=1").GetDao<DbUserPreferencesDao>();
            var upload = new GZipStream(new MemoryStream(), CompressionMode.Decompress);

            Assert.Throws<NotSupportedException>(() => dao.SaveFileAsUserSetting("Layout", new EnterpriseUser { BCID = 5 }, upload));
        }

        /// <summary>
        /// Removing a global setting deletes only the global rows of that name, not the users' own
        /// settings of the same name. The statement is built on a command with no connection, so
        /// it stops at execution.
        /// </summary>
        [Fact]
        public void RemovingAGlobalSettingKeepsUserSettingsOfThatName()
        {
            var dao = new SqlDaoFacade("Data Source=127.0.0.1").GetDao<DbUserPreferencesDao>();
            var body = typeof(DbUserPreferencesDao).GetNestedTypes(BindingFlags.NonPublic).SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
                .Single(m => m.Name.StartsWith("<RemoveGlobalSettings>"));
            var closure = body.DeclaringType.MakeGenericType(typeof(string));
            var state = Activator.CreateInstance(closure);
            closure.GetField("<>4__this").SetValue(state, dao);
            closure.GetField("settingName").SetValue(state, "Layout");
            var command = new SqlCommand();

            Assert.Throws<TargetInvocationException>(() => closure.GetMethod(body.Name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(state, new object[] { command }));
            Assert.Equal(" DELETE FROM BCUserSettings WHERE SettingsName = @SettingsName AND GlobalConfig = @GlobalFlag ", command.CommandText);
            Assert.Equal(true, command.Parameters["@GlobalFlag"].Value);
        }

        /// <summary>
        /// Distinct values asked for in descending order are numbered in that order, so a later
        /// page holds the next values down, not a reversed ascending page.
        /// </summary>
        [Fact]
        public void DescendingDistinctValuesArePagedInThatOrder()
        {
            var dao = new SqlDaoFacade("Data Source=127.0.0.1").GetDao<DbPublishingQueueDao>();
            var format = typeof(DbPublishingQueueDao).GetMethod("FormatLoadDistinctQuery", BindingFlags.Instance | BindingFlags.NonPublic);

            var sql = (string)format.Invoke(dao, new object[] { new QueueColumn { Name = "Status" }, "1=1", 25, 50, QueueItemOrderDirection.Descending });

            Assert.Contains("ROW_NUMBER() OVER(ORDER BY [Status] DESC)", sql);
        }
    }
}
