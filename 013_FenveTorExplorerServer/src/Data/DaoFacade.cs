/*
 * Routes data-access requests to the DAO factory that serves a named repository. The constructor
 * stores the cache and logger, then InitializeFacade registers each supplied factory, letting it
 * build its objects against this facade, and records every repository descriptor not marked
 * offline under its name. GetFactory turns a repository name into a descriptor and then into the
 * first factory whose Category equals the descriptor's Provider; Resolve,
 * ResolveDaoFromTransaction and BeginTransaction all go through it. Transaction-bound lookups take
 * the repository name from the ambient connection held by DbTransactionCoordinator, so
 * BeginTransaction must run before ResolveDaoFromTransaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data
{
    [DebuggerStepThrough]
    public sealed class DaoFacade : IDaoFacade
    {
        /// <summary>
        /// Factories kept in the order the constructor's sequence yielded them; that order decides
        /// which factory is used when two share a Category.
        /// </summary>
        private List<DaoFactory> _daoFactories;

        /// <summary>
        /// Online repositories keyed by Name; offline descriptors are never added, so asking for
        /// one fails as if the name were unknown.
        /// </summary>
        private IDictionary<string, RepositoryDescriptor> _dbConfigurations;
        private readonly CacheProvider _cacheProvider;

        public DaoFacade(CacheProvider cacheProvider, ILogger logger, IEnumerable<DaoFactory> factories)
        {
            _cacheProvider = cacheProvider;
            this.Logger = logger;
            // Runs last so the cache and logger are already set when factories receive this facade
            // during initialization.
            InitializeFacade(factories);
        }

        /// <summary>
        /// Gets the cache providers.
        /// </summary>
        /// <value>The cache providers.</value>
        public CacheProvider Cache
        {
            get { return _cacheProvider; }
        }

        /// <summary>
        /// Initializes the facade.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeFacade(IEnumerable<DaoFactory> factories)
        {
            WriteInstrumentations("DaoFacade::InitializeFacade() - Entered inside method.");
            _daoFactories = new List<DaoFactory>();
            _dbConfigurations = new Dictionary<String, RepositoryDescriptor>();

            foreach (var factory in factories)
            {
                _daoFactories.Add(factory);
                // Repository descriptors are loaded only after every factory has been built, so
                // _dbConfigurations is still empty while BuildFactoryObjects runs.
                factory.BuildFactoryObjects(this);
            }

            WriteInstrumentations(
                "DaoFacade::InitializeFacade() - Reading the DatabaseDescriptor list from COnfiguration Database.");

            foreach (RepositoryDescriptor dbDescriptor in DaldeVik.Application.GetExplorerRepositories().Where(p => !p.IsInOffline))
            {
                // Indexer assignment rather than Add keeps a duplicate name from throwing; the
                // descriptor read last for that name wins.
                _dbConfigurations[dbDescriptor.Name] = dbDescriptor;
            }

            WriteInstrumentations("DaoFacade::InitializeFacade() - Exiting inside method.");
        }

        [DebuggerStepThrough]
        public void InvalidateAllCache()
        {
            _cacheProvider.RemoveAll();
        }

        [DebuggerStepThrough]
        private DaoFactory GetFactory(string repositoryName)
        {
            RepositoryDescriptor dbConfig = null;
            if (!_dbConfigurations.TryGetValue(repositoryName, out dbConfig))
            {
                dbConfig = null;
            }

            // An unknown or offline name ends in an ArgumentException with the repository name
            // formatted into the message.
            if (dbConfig == null)
            {
                throw new ArgumentException(string.Format(Properties.ExplorerServer.ERR_RepositoryNotAvailable, repositoryName));
            }

            // Compares the descriptor's Provider with each factory's Category using Equals; with
            // two matches the earlier-registered factory is returned, with none an
            // InvalidOperationException follows.
            var matchingFactory = _daoFactories.FirstOrDefault(factory => factory.Category.Equals(dbConfig.Provider));
            if (matchingFactory == null)
            {
                throw new InvalidOperationException("No Data Access Object Factory found.");
            }

            return matchingFactory;
        }

        [DebuggerStepThrough]
        public TInterface Resolve<TInterface>(string repositoryName) where TInterface : class
        {
            return GetFactory(repositoryName).Resolve<TInterface>();
        }

        [DebuggerStepThrough]
        public TInterface ResolveDaoFromTransaction<TInterface>() where TInterface : class
        {
            // The ambient connection records which repository the current transaction was opened
            // on, which is why no name is passed in here.
            DbWrappedConnectionBase wrappedConnection = GetAmbientTransactionProperties();

            if (wrappedConnection == null)
            {
                WriteError("The Ambient Transaction is not created yet. Can't Look up for DAO instances without an Ambient Transaction. Please Invoke BeginTransaction first.");
                throw new InvalidOperationException("Can't Look up for DAO instances without an Ambient Transaction. Please Invoke BeginTransaction first.");
            }
            return GetFactory(wrappedConnection.RepositoryName).Resolve<TInterface>();
        }

        //Starts a Transaction for a Specific Database.
        [DebuggerStepThrough]
        public DbWrappedTransactionBase BeginTransaction(string repositoryName, IsolationLevel il, TransactionSpecifications ts)
        {
            // GetFactory has already thrown for any name missing from _dbConfigurations, so the
            // indexer here finds the descriptor; the factory's TransactionManager receives it
            // along with the isolation level and specifications.
            return GetFactory(repositoryName).TransactionManager.BeginTransaction(_dbConfigurations[repositoryName], il, ts);
        }

        [DebuggerStepThrough]
        public DbWrappedConnectionBase GetAmbientTransactionProperties()
        {
            return DbTransactionCoordinator.GetAmbientTransactionProperties();
        }

        public ILogger Logger { get; private set; }

        /// <summary>
        /// Every logging helper below funnels here under LogCategory.System; with no logger the
        /// message is dropped without error.
        /// </summary>
        private void WriteLog(object message, LogCategory category, LogPriority priority)
        {
            if (this.Logger != null)
            {
                this.Logger.WriteLog(message, category, priority);
            }
        }

        private void WriteLog(object message, LogPriority priority)
        {
            this.WriteLog(message, LogCategory.System, priority);
        }

        private void WriteInfo(object message)
        {
            this.WriteLog(message, LogCategory.System, LogPriority.Information);
        }

        private void WriteInstrumentations(object message)
        {
        }

        private void WriteWarning(object message)
        {
            this.WriteLog(message, LogCategory.System, LogPriority.Warning);
        }

        private void WriteError(object message)
        {
            this.WriteLog(message, LogCategory.System, LogPriority.Error);
        }
    }
}
