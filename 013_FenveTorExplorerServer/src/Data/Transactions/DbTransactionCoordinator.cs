/*
 * Tracks the current transaction of the executing call in a CallContext slot and hands out
 * transaction wrappers. BeginTransaction either reuses the transaction already in the slot through
 * a proxy that does nothing, or asks the subclass for a new one. A new one records the previous
 * occupant as its ParentAmbient and goes into the slot. When a new transaction's connection
 * closes, RemoveAmbientTransaction puts the parent back, so nested transactions form a stack that
 * must be disposed in reverse order of creation.
 */
using System;
using System.Data;
using System.Runtime.Remoting.Messaging;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Transactions
{
    public abstract class DbTransactionCoordinator
    {
        private ILogger _logger;
        protected ILogger Logger => _logger;

        #region private constants

        /// <summary>
        /// One constant slot name read through static calls, so the ambient transaction belongs to
        /// the call and not to a coordinator instance.
        /// </summary>
        private const string AMBIENT_TX_CONN_PAIR_SLOT_NAME = "FenveTor.Explorer.BusinessTransaction_Slot";

        #endregion private constants
        #region Constructors

        protected DbTransactionCoordinator(ILogger logger)
        {
            _logger = logger;
        }
        #endregion Constructors
        #region Ambient Transaction Management
        /// <summary>
        /// determines whether an ambient transaction by this coordinator contex is available
        /// </summary>
        public bool HasTransactionContext => AmbientTransactionProperties != null;

        /// <summary>
        /// Throws InvalidOperationException instead of returning null when no transaction was begun
        /// on this call.
        /// </summary>
        public RepositoryDescriptor AmbientDbConfiguration
        {
            get
            {
                if (!HasTransactionContext)
                    throw new InvalidOperationException("No Transaction was initiated for the current execution!");
                return AmbientTransactionProperties.RepositoryConfig;
            }
        }

        public DbWrappedConnectionBase AmbientTransactionProperties => GetAmbientTransactionProperties();

        public DbConfigurableTransaction BeginTransaction(RepositoryDescriptor dbConfig, IsolationLevel isolationLevel, TransactionSpecifications txSpecification)
        {
            // Read before branching, because a new transaction keeps it as its parent.
            var ambient = CallContext.GetData(AMBIENT_TX_CONN_PAIR_SLOT_NAME) as DbWrappedConnectionBase;

            //check if it's a propagation
            if (txSpecification == TransactionSpecifications.Propagate && ambient != null)
            {
                //just create a proxy to propagate on the original connection & transaction
                return new ParentPropagatedTransactionProxy(ambient, this, _logger);
            }
            else //create a new transaction
            {
                // Example: A is in the slot and a non-propagating call begins B. B.ParentAmbient
                // becomes A, and the slot holds B until B closes its connection, when the slot
                // returns to A. With an empty slot, even Propagate reaches this branch, and
                // ParentAmbient is null.
                var tx = BeginTransactionCore(dbConfig, isolationLevel);
                tx.ParentAmbient = ambient;

                CallContext.SetData(AMBIENT_TX_CONN_PAIR_SLOT_NAME, tx);
                return tx;
            }
        }

        internal void RemoveAmbientTransaction(DbWrappedConnectionBase connection)
        {
            // Restores the parent of the connection passed in, not of whatever is in the slot now.
            // Closing an outer transaction before an inner one therefore puts the outer's parent
            // back while the inner is still open.
            CallContext.SetData(AMBIENT_TX_CONN_PAIR_SLOT_NAME, connection.ParentAmbient);
        }

        #endregion Ambient Transaction Management
        #region Helper Methods
        internal static DbWrappedConnectionBase GetAmbientTransactionProperties()
        {
            return CallContext.GetData(AMBIENT_TX_CONN_PAIR_SLOT_NAME) as DbWrappedConnectionBase;
        }

        protected abstract DbConfigurableTransaction BeginTransactionCore(RepositoryDescriptor dbConfig, IsolationLevel il);

        #endregion Helper Methods

        #region Nested Classes
        /// <summary>
        /// Stands in for the ambient transaction on a propagated call. Every connection and
        /// transaction hook is a no-op, so its Connection and Transaction stay null. Its Dispose
        /// never reaches RemoveAmbientTransaction, so the slot keeps the original, whose owner
        /// still commits or rolls back.
        /// </summary>
        internal class ParentPropagatedTransactionProxy : DbConfigurableTransaction
        {
            /// <summary>
            /// The base constructors call the overridden ConstructNewConnection and
            /// CreateTransaction before this body runs; both are no-ops here, so nothing is opened.
            /// </summary>
            internal ParentPropagatedTransactionProxy(DbWrappedConnectionBase original, DbTransactionCoordinator txManager, ILogger logger)
                    : base(original.RepositoryConfig, txManager, logger, IsolationLevel.Unspecified)
            {
                _currentTxPair = original;
            }

            #region virtual methods overrides
            private DbWrappedConnectionBase _currentTxPair;
            protected override IDbTransaction BeginTransactionOnConnection(IDbConnection connection,
                IsolationLevel isolationLevel)
            {
                return null;
            }

            protected override void OpenConnectionCore(IDbConnection connection)
            {
                // do nothing
            }

            protected override void CloseConnectionCore(IDbConnection connection)
            {
                // do nothing
            }

            protected override IDbConnection ConstructNewConnection(string connectionString)
            {
                // NOTICE: NO NEW CONNECTION - PROPAGATION!!!
                return null;
            }

            protected override void CloseConnection(IDbConnection connection)
            {
                // do nothing
            }

            protected override void CloseTransaction()
            {
                // do nothing here
            }

            protected override void CommitTransactionCore(IDbTransaction transaction)
            {
                // do nothing here
            }

            protected override void CreateTransaction(IsolationLevel isolationLevel)
            {
                // NOTICE: NO NEW TX - PROPAGATION!!!
            }

            protected override void RollbackTransactionCore(IDbTransaction transaction)
            {
                // do nothing here
            }

            protected override void Dispose(bool disposing)
            {
                // do nothing here
            }
            #endregion virtual methods overrides
        }
        #endregion Nested Classes
    }
}
