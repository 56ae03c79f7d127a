/*
 * Binds the relational statistics data access to SQL Server types; it adds no behaviour and only
 * passes the facade, logger, cache provider, SQL utility and validator to the base class.
 */
using FenveTor.Logging;
using FenveTor.Afx.Extensions.Caching.GarveTia;

using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Statistics;

using FenveTor.Explorer.Common.BusinessObjects.Dashboard;

namespace FenveTor.ExplorerServer.Data.Sql.Statistics
{
    public class SqlStatisticsDao : DbStatisticsDao
    {

        public SqlStatisticsDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, Sql.Common.SqlUtil dbUtil, Sql.Common.SqlValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {

        }
    }
}
