/*
 * Owns one provider connection built from a repository descriptor and ends it through IDisposable
 * or the finalizer. Subclasses supply how a connection is created, opened and closed. Closing also
 * tells the transaction coordinator to hand the ambient slot back to ParentAmbient. The
 * configuration properties read through to the descriptor, and the log helpers send messages to an
 * optional logger under the Core category.
 */
using System;
using System.Data;
using System.Diagnostics;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Transactions
{
    /// <summary>
    /// Wraps a native database connection. Can participate in propagated transactions.
    /// </summary>
    public abstract class DbWrappedConnectionBase : IDisposable
    {
        #region Fields

        private IDbConnection _databaseConnection;
        private ILogger _logger;
        private DbTransactionCoordinator _transactionCoordinator;
        private RepositoryDescriptor _dbConfig;
        private bool _disposed;

        #endregion Fields

        /// <summary>
        /// Gives each instance a distinct label for log messages: "[CONN - " followed by 32 hex
        /// digits and "]", since format "N" drops the hyphens.
        /// </summary>
        private string _instanceID = Guid.NewGuid().ToString("N");
        protected string InstanceName
        {
            get { return string.Format("[CONN - {0}]", _instanceID); }
        }

        /// <summary>
        /// DbTransactionCoordinator sets this to the transaction that was ambient when this one
        /// began, or to null. It is used to restore the slot when this connection closes.
        /// </summary>
        public DbWrappedConnectionBase ParentAmbient { get; set; }

        public RepositoryDescriptor RepositoryConfig
        {
            get
            {
                return _dbConfig;
            }
        }

        public string ConnectionString
        {
            get
            {
                return _dbConfig.ConnectionString;
            }
        }

        public DbProviderCategory Category
        {
            get
            {
                return _dbConfig.Provider;
            }
        }

        public string RepositoryName { get { return _dbConfig.Name; } }
        public IDbConnection Connection { get { return _databaseConnection; } }

        #region Constructor
        protected DbWrappedConnectionBase(RepositoryDescriptor dbConfig, DbTransactionCoordinator txCoordinator, ILogger logger)
        {
            _dbConfig = dbConfig;
            _transactionCoordinator = txCoordinator;
            _logger = logger;
            // Calls the abstract factory from the constructor, so a subclass override runs before
            // that subclass's own constructor body and must not depend on fields the body sets.
            _databaseConnection = ConstructNewConnection(_dbConfig.ConnectionString);
            _disposed = false;
        }
        protected abstract IDbConnection ConstructNewConnection(string connectionString);
        #endregion Constructor

        #region Connection Management
        public void OpenConnection()
        {
            OpenConnectionCore(_databaseConnection);
        }
        protected abstract void OpenConnectionCore(IDbConnection connection);

        protected virtual void CloseConnection(IDbConnection connection)
        {
            // The slot is released before the provider close. Even if CloseConnectionCore throws,
            // later code on this call no longer sees this connection as ambient.
            _transactionCoordinator.RemoveAmbientTransaction(this);

            CloseConnectionCore(connection);
        }

        protected abstract void CloseConnectionCore(IDbConnection connection);

        #endregion Connection Management


        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Reached only when Dispose(true) returns normally. A commit failure rethrown by a
            // derived Dispose skips this line and leaves the finalizer registered.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // _disposed becomes true only after CloseConnection succeeds. A failed close is
            // logged, and a later Dispose or the finalizer tries again.
            if (_disposed) return;

            if (disposing)
            {
                // do not touch unmenaged resources, later, for performance reasons, it can be changed to non deterministic finalization
                try
                {
                    CloseConnection(_databaseConnection);
                    _disposed = true;
                }
                catch (Exception exc)
                {
                    WriteError(exc);
                }
            }

            // Runs the same close as the disposing branch; the finalizer path reaches it when
            // GC.SuppressFinalize was not called.
            if (!disposing)
            {
                /// beacuse this code will run 
                /// On specific occasions, the finalizer can run much later. If garbage collection does not occur, 
                /// the CLR can later hit an Out of Memory exception and try to free up resources with 
                /// a last-minute garbage collection. That's when the finalizer gets called.
                try
                {
                    CloseConnection(_databaseConnection);
                    _disposed = true;
                }
                catch (Exception exc)
                {
                    WriteError(exc);
                }
            }
        }

        ~DbWrappedConnectionBase()
        {
            Dispose(false);
        }

        #endregion IDisposable Members

        public ILogger Logger { get { return _logger; } }

        #region Write Log

        [DebuggerStepThrough]
        private void WriteLog(object message, LogCategory category, LogPriority priority)
        {
            // A null logger drops the message, so the log helpers work without a logger.
            if (Logger != null)
            {
                Logger.WriteLog(message, category, priority);
            }
        }

        [DebuggerStepThrough]
        protected void WriteLog(object message, LogPriority priority)
        {
            WriteLog(message, LogCategory.Core, priority);
        }

        [DebuggerStepThrough]
        protected void WriteInfo(object message)
        {
            WriteLog(message, LogCategory.Core, LogPriority.Information);
        }

        [DebuggerStepThrough]
        protected void WriteWarning(object message)
        {
            WriteLog(message, LogCategory.Core, LogPriority.Warning);
        }

        [DebuggerStepThrough]
        protected void WriteError(object message)
        {
            WriteLog(message, LogCategory.Core, LogPriority.Error);
        }

        #endregion
    }
}
