/*
 * Provides the Oracle form of the waterfall search data access by deriving from the shared
 * database version and giving it Oracle utility and validator objects; the class adds no members
 * of its own.
 */
using FenveTor.Explorer.Common;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Documents;
using FenveTor.ExplorerServer.Data.Extentions.WaterfallSearch;
using FenveTor.ExplorerServer.Data.ObjectTags;
using FenveTor.ExplorerServer.Data.Oracle.Common;
using Oracle.DataAccess.Client;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Oracle.Extentions.WaterfallSearch
{
    public class OracleWaterFallSearchDao : DbWaterFallSearchDao
    {
        /// <summary>
        /// Hands every dependency to the base constructor unchanged and in the same order, so only
        /// the Oracle-typed dbUtil and validator set this class apart.
        /// </summary>
        public OracleWaterFallSearchDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, OracleUtil dbUtil, OracleValidator validator, IApplicationConfigurationDao configurationDao, IDocumentDao docDao, IObjectTagDao tagDao) : base(facade, logger, cacheProvider, dbUtil, validator, configurationDao, docDao, tagDao) { }
    }
}
