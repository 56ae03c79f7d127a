/*
 * Ties a database transaction to the lifetime of a wrapped connection. The constructor opens the
 * connection and begins the transaction at once, Commit only sets a flag, and Dispose chooses
 * between commit and rollback. Disposing with the flag set commits and disposing without it rolls
 * back; after that the base class releases the ambient slot and closes the connection. Subclasses
 * change each step through the virtual hooks.
 */
using System;
using System.Data;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Transactions
{
    public abstract class DbConfigurableTransaction : DbWrappedTransactionBase
    {
        #region Properties

        private IDbTransaction _transaction;
        /// <summary>
        /// Set only by SetCommitFlag, which Commit in the base class calls; while it is false,
        /// disposal rolls back.
        /// </summary>
        private bool _transactionCompleted;
        public IDbTransaction Transaction => _transaction;

        #endregion Properties

        #region Constructor
        protected DbConfigurableTransaction(RepositoryDescriptor dbConfig,
            DbTransactionCoordinator txManager, ILogger logger,
            IsolationLevel isolationLevel) : base(dbConfig, txManager, logger)
        {
            // Runs after the base constructor has already built the connection through
            // ConstructNewConnection, so Connection is available here.
            CreateTransaction(isolationLevel);
        }

        #endregion Constructor


        protected virtual void CreateTransaction(IsolationLevel isolationLevel)
        {
            _transaction = BeginTransactionOnConnection(Connection, isolationLevel);
        }

        protected virtual IDbTransaction BeginTransactionOnConnection(IDbConnection connection,
            IsolationLevel isolationLevel)
        {
            // Opens the wrapped connection first, because BeginTransaction needs an open
            // connection.
            OpenConnection();

            return connection.BeginTransaction(isolationLevel);
        }

        protected override void SetCommitFlag()
        {
            _transactionCompleted = true;
        }


        #region DbWrappedConnectionBase Members

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Ends the transaction before base.Dispose closes the connection. In the reverse
                // order, the transaction would be left without its connection.
                CloseTransaction();
            }
            catch (Exception) when (!disposing)
            {
                // The finalizer must not throw; CloseTransaction has logged the failure.
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        protected virtual void CloseTransaction()
        {
            try
            {
                if (_transactionCompleted)
                {
                    CommitTransaction(_transaction);
                }
                else
                {
                    RollbackTransaction(_transaction);
                }
            }
            catch (Exception exc)
            {
                // Logged; a failed commit is also rethrown, and Dispose still goes on to close the connection.
                WriteError(exc);
                // A failed rollback is only logged, while a failed commit reaches the caller, so
                // the caller learns the work was not saved.
                if (_transactionCompleted)
                {
                    throw;
                }
            }
        }

        #endregion DbWrappedConnectionBase Members
        #region Methods

        internal void RollbackTransaction(IDbTransaction transaction)
        {
            RollbackTransactionCore(transaction);
        }

        internal void CommitTransaction(IDbTransaction transaction)
        {
            CommitTransactionCore(transaction);
        }

        protected virtual void RollbackTransactionCore(IDbTransaction transaction)
        {
            // A null transaction is skipped, such as one from a subclass whose
            // BeginTransactionOnConnection returns null.
            if (transaction != null)
            {
                transaction.Rollback();
            }
        }

        protected virtual void CommitTransactionCore(IDbTransaction transaction)
        {

            transaction.Commit();
        }

        #endregion Methods
    }
}
