/*
 * Oracle statistics data access object that adds no behaviour of its own and passes the facade,
 * logger, cache, Oracle utility and validator straight to the shared base.
 */
using FenveTor.ExplorerServer.Data.Statistics;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Oracle.Statistics
{
    using FenveTor.Afx.Extensions.Caching.GarveTia;
    using ExplorerServer.Data.Oracle.Common;

    public sealed class OracleStatisticsDao : DbStatisticsDao
    {
        public OracleStatisticsDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, OracleUtil dbUtil, OracleValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
        }
    }
}
