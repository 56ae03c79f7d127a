using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Transactions;

namespace FenveTor.ExplorerServer.Data.Core
{
    /// <summary>
    /// Abstract class which acts as a base for all data access implementation (DAO) factories.
    /// </summary>
    public abstract class DaoFactory
    {
        /// <summary>
        /// Gets the platform specific database validator.
        /// </summary>
        protected abstract DbValidator GetValidatorCore();

        /// <summary>
        /// May be null; the private WriteLog then drops messages.
        /// </summary>
        private ILogger _logger;


        /// <summary>
        /// Remains null until PopulateFactory runs, so TransactionManager returns null before
        /// BuildFactoryObjects is called.
        /// </summary>
        private DbTransactionCoordinator _platformTransactionManager;

        private DbProviderCategory _category = DbProviderCategory.Unknown;

        /// <summary>
        /// Set only by PopulateFactory; Resolve before that has no list to search.
        /// </summary>
        private List<object> DataAccessObjects { get; set; }

        /// <summary>
        /// Creates a static instance of a database transaction manager.
        /// </summary>
        /// <returns></returns>
        protected abstract DbTransactionCoordinator ConstructTransactionManager(IDaoFacade facade);

        /// <summary>
        /// Gets a list of all Dao objects implemented by this factory.
        /// </summary>
        /// <param name="facade">The dao facade object available to the Dao classes.</param>
        /// <returns></returns>
        protected abstract IEnumerable<Object> GetDataAccessObjects(IDaoFacade facade);

        /// <summary>
        /// Creates and instance of a <see cref="DaoFactory"/> for the platform category type.
        /// </summary>
        /// <param name="category">The <see cref="DbProviderCategory"/> for which this implementation has been instantiated.</param>
        /// <param name="logger">The <see cref="ILogger"/> object to use for data access logging.</param>
        [System.Diagnostics.DebuggerStepThrough()]
        protected DaoFactory(DbProviderCategory category, ILogger logger)
        {
            _category = category;
            _logger = logger;
        }

        /// <summary>
        /// Gets an instance implementation of the <see cref="DbValidator"/> object for the given platform category.
        /// </summary>
        /// <returns>A database validation instance.</returns>
        public DbValidator GetValidator()
        {
            return GetValidatorCore();
        }

        /// <summary>
        /// Gets a static instance of the <see cref="DbTransactionCoordinator"/> object for this factory.
        /// </summary>
        public DbTransactionCoordinator TransactionManager
        {
            // Returns the coordinator created during population and the same instance on each call
            // afterwards.
            get { return _platformTransactionManager; }
        }  
      
        /// <summary>
        /// Gets the category (such as Sql Server) for which this  <see cref="DaoFactory"/> supports.
        /// </summary>
        public DbProviderCategory Category
        {
            get { return _category; }
        }

        /// <summary>
        /// Populates and builds the database data access objects for the enclosed implementation.
        /// </summary>
        /// <param name="facade">The <see cref="IDaoFacade"/> to assign to each static instance of an Dao object.</param>
        public void BuildFactoryObjects(IDaoFacade facade)
        {
            PopulateFactory(facade);
        }

        /// <summary>
        /// Populates the factory object.
        /// </summary>
        /// <param name="facade">The facade object which to assign to all data access objects.</param>
        protected virtual void PopulateFactory(IDaoFacade facade)
        {
            // A fresh list is created each time, so rebuilding replaces the earlier DAO instances
            // instead of adding to them.
            DataAccessObjects = new List<object>();

            foreach (Object dao in GetDataAccessObjects(facade))
            {
                DataAccessObjects.Add(dao);
            }

            // The transaction manager is built after the DAOs, with the same facade that was given
            // to them.
            _platformTransactionManager = ConstructTransactionManager(facade);
        }

        /// <summary>
        /// Resolves the correct implementation for the given data access object interace.
        /// </summary>
        /// <typeparam name="TInterface">The requested interface (such as IFolderDao).</typeparam>
        [System.Diagnostics.DebuggerStepThrough()]
        public virtual TInterface Resolve<TInterface>() where TInterface : class
        {
            // Returns the first registered object that can be cast to TInterface, so when several
            // implement it the order from GetDataAccessObjects decides which one wins.
            TInterface retVal = null;

            foreach (object dataAccessObject in DataAccessObjects)
            {
                if (dataAccessObject is TInterface)
                {
                    retVal = dataAccessObject as TInterface;
                    break;
                }
            }

            // An interface with no registered implementation fails at once with the type's full
            // name instead of returning null.
            if (null == retVal) throw new InvalidOperationException(String.Format("Data access interface or class '{0}' is unknown.", typeof(TInterface).FullName));

            return retVal;
        }

        /// <summary>
        /// Gets a reference to the <see cref="ILogger"/> object used by this implementation instance.
        /// </summary>
        public ILogger Logger
        {
            get { return _logger; }
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void WriteLog(object message, LogCategory category, LogPriority priority)
        {
            // A missing logger makes logging a silent no-op rather than an error.
            if (null != Logger)
            {
                Logger.WriteLog(message, category, priority);
            }
        }

        /// <summary>
        /// Writes a log message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="priority"></param>
        [System.Diagnostics.DebuggerStepThrough()]
        protected void WriteLog(object message, LogPriority priority)
        {
            this.WriteLog(message, LogCategory.Generic, priority);
        }

        /// <summary>
        /// Writes an informational log message.
        /// </summary>
        /// <param name="message"></param>
        [System.Diagnostics.DebuggerStepThrough()]
        protected void WriteInfo(object message)
        {
            // Informational messages are logged at Low priority, warnings at Medium and errors at
            // High, all in the Generic category.
            this.WriteLog(message, LogCategory.Generic, LogPriority.Low);
        }

        /// <summary>
        /// Writes a warning log message.
        /// </summary>
        /// <param name="message"></param>
        [System.Diagnostics.DebuggerStepThrough()]
        protected void WriteWarning(object message)
        {
            this.WriteLog(message, LogCategory.Generic, LogPriority.Medium);
        }

        /// <summary>
        /// Writes an error log message.
        /// </summary>
        /// <param name="message"></param>
        [System.Diagnostics.DebuggerStepThrough()]
        protected void WriteError(object message)
        {
            this.WriteLog(message, LogCategory.Generic, LogPriority.High);
        }
    }
}
