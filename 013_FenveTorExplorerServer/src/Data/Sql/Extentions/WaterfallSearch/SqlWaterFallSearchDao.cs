/*
 * Declares a subclass of DbWaterFallSearchDao that adds no members or behavior; it only supplies
 * the SqlUtil and SqlValidator types to the base class.
 */
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Documents;
using FenveTor.ExplorerServer.Data.Extentions.WaterfallSearch;
using FenveTor.ExplorerServer.Data.ObjectTags;
using FenveTor.ExplorerServer.Data.Sql.Common;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Sql.Extentions.WaterfallSearch
{
    public class SqlWaterFallSearchDao : DbWaterFallSearchDao
    {
        /// <summary>
        /// The arguments are passed to the base constructor unchanged and in the same order, and
        /// the body is empty, so all initialization happens in DbWaterFallSearchDao.
        /// </summary>
        public SqlWaterFallSearchDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, SqlUtil dbUtil,
            SqlValidator validator, IApplicationConfigurationDao configurationDao, IDocumentDao docDao, IObjectTagDao tagDao)
            : base(facade, logger, cacheProvider, dbUtil, validator, configurationDao, docDao, tagDao)
        {
        }
    }
}
