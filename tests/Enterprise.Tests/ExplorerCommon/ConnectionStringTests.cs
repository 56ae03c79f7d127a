/*
 * Checks that IsActiveConnectionString returns false and a non-empty error message for a SQL
 * Server address that cannot be reached. The short Connect Timeout limits how long the test waits.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.Explorer.Common.Supports;
using Xunit;

namespace Enterprise.Tests.ExplorerCommon
{
    public class ConnectionStringTests
    {
        [Fact]
        public void UnreachableServerIsNotActive()
        {
            string error;
            bool active = ExplorerCommonUtilities.IsActiveConnectionString(DbProviderCategory.SqlServer,
                "Data Source=127.0.0.1,1;Initial Catalog=x;User ID=u;Password=p;Connect Timeout=3", out error);

            Assert.False(active);
            // The out error is the only way the caller learns why the check failed.
            Assert.False(string.IsNullOrEmpty(error));
        }
    }
}
