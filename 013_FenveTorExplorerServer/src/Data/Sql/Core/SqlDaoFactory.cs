/*
 * Supplies the SQL Server set of data access objects for a facade, together with the validator and
 * transaction coordinator the base factory asks for. Every DAO gets the facade, the logger, the
 * facade's cache, a SqlUtil made for this factory and the same validator instance. Some DAOs take
 * other DAOs in their constructors, so those dependencies must be built first. Because
 * GetDataAccessObjects is an iterator, nothing is built until its result is enumerated, and each
 * enumeration builds a fresh set.
 */
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.Sql.Areas;
using FenveTor.ExplorerServer.Data.Sql.Comments;
using FenveTor.ExplorerServer.Data.Sql.Common;
using FenveTor.ExplorerServer.Data.Sql.Configurations;
using FenveTor.ExplorerServer.Data.Sql.Content;
using FenveTor.ExplorerServer.Data.Sql.Documents;
using FenveTor.ExplorerServer.Data.Sql.Extentions.WaterfallSearch;
using FenveTor.ExplorerServer.Data.Sql.Import;
using FenveTor.ExplorerServer.Data.Sql.ObjectTags;
using FenveTor.ExplorerServer.Data.Sql.ProcessingLists;
using FenveTor.ExplorerServer.Data.Sql.Statistics;
using FenveTor.ExplorerServer.Data.Sql.Transactions;
using FenveTor.ExplorerServer.Data.Sql.UserManagement;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.Logging;
using System.Collections.Generic;
using System.Web;

namespace FenveTor.ExplorerServer.Data.Sql.Core
{
    public sealed class SqlDaoFactory : DaoFactory
    {
        /// <summary>
        /// Created once per factory. Every DAO receives this instance, and GetValidatorCore returns
        /// it, so DAOs and callers of the base validator all share one object.
        /// </summary>
        private SqlValidator sqlValidator;
        public SqlDaoFactory(ILogger logger) : base(EnterpriseService.Contracts.DataContracts.Configurations.DbProviderCategory.Sql, logger)
        {
            sqlValidator = new SqlValidator();
        }
        protected override IEnumerable<object> GetDataAccessObjects(IDaoFacade facade)
        {
            // One SqlUtil and the facade's cache are shared by all DAOs made in this enumeration.
            var cache = facade.Cache;
            var util = new SqlUtil(this);

            // The order follows the dependencies: configuration and content come first because the
            // document, object tag and area DAOs take them; processing lists need user management,
            // and areas need processing lists and security.
            var cfgDao = new SqlConfigurationDao(facade, Logger, cache, util, sqlValidator);
            var contentDao = new SqlContentDao(facade, Logger, cache, util, sqlValidator);
            var documentDao = new SqlDocumentDao(facade, Logger, cache, util, sqlValidator, cfgDao, contentDao);
            var objectTagDao = new SqlObjectTagDao(facade, Logger, cache, util, sqlValidator, cfgDao);
            var userMgtDao = new SqlUserManagementDao(facade, Logger, cache, util, sqlValidator);
            var securityDao = new SqlSecurityDao(facade, Logger, cache, util, sqlValidator);
            var procListDao = new SqlProcessingListDao(facade, Logger, cache, util, sqlValidator, userMgtDao);
            var areaDao = new SqlAreaDao(facade, Logger, cache, util, sqlValidator, cfgDao, procListDao, securityDao);

            // The yield order differs from the build order. The eight DAOs above already exist at
            // the first yield, while the import, statistics, waterfall search and comment DAOs are
            // only constructed when enumeration reaches them.
            yield return cfgDao;
            yield return contentDao;
            yield return documentDao;
            yield return new SqlImportDao(facade, Logger, cache, util, sqlValidator, cfgDao, areaDao, documentDao, objectTagDao);
            yield return objectTagDao;
            yield return procListDao;
            yield return new SqlStatisticsDao(facade, Logger, cache, util, sqlValidator);
            yield return userMgtDao;
            yield return securityDao;
            yield return areaDao;
            yield return new SqlWaterFallSearchDao(facade, Logger, cache, util, sqlValidator, cfgDao, documentDao, objectTagDao);
            yield return new SqlCommentDao(facade, Logger, cache, util, sqlValidator);
        }

        protected override DbTransactionCoordinator ConstructTransactionManager(IDaoFacade facade)
        {
            // A new coordinator is made on every call and given only the factory's logger.
            return new SqlTransactionCoordinator(Logger);
        }

        protected override DbValidator GetValidatorCore()
        {
            return sqlValidator;
        }
    }
}
