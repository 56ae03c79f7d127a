/*
 * Builds the Oracle-backed data access objects that the base DaoFactory asks for, along with the
 * Oracle transaction coordinator and validator. One OracleValidator is created per factory and
 * handed to every DAO. Each call to GetDataAccessObjects also shares the facade's cache and one
 * new OracleUtil among the DAOs it builds. DAOs that depend on others are constructed after those
 * others and receive the same instances that are later yielded, so cross-DAO calls reach the
 * objects the caller enumerates.
 */
namespace FenveTor.ExplorerServer.Data.Oracle.Core
{
    using System.Collections.Generic;

    using global::FenveTor.ExplorerServer.Data.Common;
    using global::FenveTor.ExplorerServer.Data.Core;
    using global::FenveTor.ExplorerServer.Data.Oracle.Areas;
    using global::FenveTor.ExplorerServer.Data.Oracle.Common;
    using global::FenveTor.ExplorerServer.Data.Oracle.Configurations;
    using global::FenveTor.ExplorerServer.Data.Oracle.Content;
    using global::FenveTor.ExplorerServer.Data.Oracle.Documents;
    using global::FenveTor.ExplorerServer.Data.Oracle.Extentions.WaterfallSearch;
    using global::FenveTor.ExplorerServer.Data.Oracle.Import;
    using global::FenveTor.ExplorerServer.Data.Oracle.ObjectTags;
    using global::FenveTor.ExplorerServer.Data.Oracle.ProcessingLists;
    using global::FenveTor.ExplorerServer.Data.Oracle.Statistics;
    using global::FenveTor.ExplorerServer.Data.Oracle.Transactions;
    using global::FenveTor.ExplorerServer.Data.Transactions;
    using global::FenveTor.ExplorerServer.Data.Oracle.Comments;

    /// <summary>
    /// Defines the <see cref="OracleDaoFactory" />.
    /// </summary>
    public sealed class OracleDaoFactory : DaoFactory
    {
        /// <summary>
        /// Defines the oracleValidator.
        /// </summary>
        private readonly OracleValidator oracleValidator;

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleDaoFactory"/> class.
        /// </summary>
        /// <param name="logger">The logger used for logging error.</param>
        public OracleDaoFactory(Logging.ILogger logger)
          : base(EnterpriseService.Contracts.DataContracts.Configurations.DbProviderCategory.Oracle, logger)
        {
            // Created once per factory; the same instance goes to every DAO built in
            // GetDataAccessObjects and is returned by GetValidatorCore.
            this.oracleValidator = new OracleValidator();
        }

        /// <summary>
        /// The GetDataAccessObjects.
        /// </summary>
        /// <param name="facade">The facade<see cref="IDaoFacade"/>.</param>
        /// <returns>The <see cref="IEnumerable{object}"/>.</returns>
        protected override IEnumerable<object> GetDataAccessObjects(IDaoFacade facade)
        {
            // The cache and the OracleUtil below are created once per call and passed to every DAO
            // built in that call, so those DAOs share them.
            var cache = facade.Cache;
            var oracleUtil = new OracleUtil(this);

            // Built first because the document, object tag, area, import and waterfall search DAOs
            // take it as a constructor argument.
            var oracleConfigurationDao = new OracleConfigurationDao(
              facade,
              Logger,
              cache,
              oracleUtil,
              this.oracleValidator);
            var oracleContentDao = new OracleContentDao(
              facade,
              Logger,
              cache,
              oracleUtil,
              this.oracleValidator);
            // Must follow the configuration and content DAOs, which it receives directly.
            var oracleDocumentDao = new OracleDocumentDao(
              facade,
              Logger,
              cache,
              oracleUtil,
              this.oracleValidator,
              oracleConfigurationDao,
              oracleContentDao);
            var oracleObjectTagDao = new OracleObjectTagDao(
              facade,
              Logger,
              cache,
              oracleUtil,
              this.oracleValidator,
              oracleConfigurationDao);
            var oracleUserManagementDao = new UserManagement.OracleUserManagementDao(
              facade,
              Logger,
              cache,
              oracleUtil,
              this.oracleValidator);
            var oracleSecurityDao = new UserManagement.OracleSecurityDao(
              facade,
              Logger,
              cache,
              oracleUtil,
              this.oracleValidator);
            // Takes the user management DAO built just above, so that one must exist first.
            var oracleProcessingListDao = new OraProcessingListDao(
              facade,
              Logger,
              cache,
              oracleUtil,
              this.oracleValidator,
              oracleUserManagementDao);

            // Built last among the shared DAOs because it needs the configuration, processing list
            // and security DAOs.
            var oracleAreaDao = new OracleAreaDao(
              facade,
              Logger,
              cache,
              oracleUtil,
              this.oracleValidator,
              oracleConfigurationDao,
              oracleProcessingListDao,
              oracleSecurityDao);

            // As an iterator, none of the code in this method runs until enumeration starts. On
            // the first MoveNext all eight DAOs above are constructed; the import, statistics,
            // waterfall search and comment DAOs are constructed only when enumeration reaches
            // their yield.
            yield return oracleConfigurationDao;
            yield return oracleContentDao;
            yield return oracleDocumentDao;
            // Receives the same configuration, area, document and object tag instances that this
            // sequence also yields.
            yield return new OracleImportDao(
              facade,
              Logger,
              cache,
              oracleUtil,
              this.oracleValidator,
              oracleConfigurationDao,
              oracleAreaDao,
              oracleDocumentDao,
              oracleObjectTagDao);
            yield return oracleObjectTagDao;
            yield return oracleProcessingListDao;
            yield return new OracleStatisticsDao(facade, Logger, cache, oracleUtil, this.oracleValidator);
            yield return oracleUserManagementDao;
            yield return oracleSecurityDao;
            yield return oracleAreaDao;
            // Wired to the configuration, document and object tag DAOs that are yielded earlier in
            // this sequence.
            yield return new OracleWaterFallSearchDao(
              facade,
              Logger,
              cache,
              oracleUtil,
              this.oracleValidator,
              oracleConfigurationDao,
              oracleDocumentDao,
              oracleObjectTagDao);
            yield return new OracleCommentDao(facade, Logger, cache, oracleUtil, this.oracleValidator);
        }

        /// <summary>
        /// The ConstructTransactionManager.
        /// </summary>
        /// <param name="facade">The facade<see cref="IDaoFacade"/>.</param>
        /// <returns>The <see cref="DbTransactionCoordinator"/>.</returns>
        protected override DbTransactionCoordinator ConstructTransactionManager(IDaoFacade facade)
        {
            // Builds a new coordinator on every call, given only the factory's logger.
            return new OracleTransactionCoordinator(this.Logger);
        }

        /// <summary>
        /// The GetValidatorCore.
        /// </summary>
        /// <returns>The <see cref="DbValidator"/>.</returns>
        protected override DbValidator GetValidatorCore()
        {
            // Returns the validator instance that the DAOs were given, so validation through the
            // factory and through the DAOs uses one object.
            return this.oracleValidator;
        }
    }
}
