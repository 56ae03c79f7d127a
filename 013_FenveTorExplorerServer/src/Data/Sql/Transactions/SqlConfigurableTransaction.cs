using System.Data;
using System.Data.SqlClient;

using FenveTor.Logging;

using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.ExplorerServer.Data.Transactions;

namespace FenveTor.ExplorerServer.Data.Sql.Transactions
{
    /// <summary>
    /// Sub-typed DB transaction class which voids the ambiguity of base <see cref="DbConfigurableTransaction"/> and takes a nexessary measure to ensure integrity of the SQL transaction mechanism.
    /// </summary>
    public sealed  class SqlConfigurableTransaction : DbConfigurableTransaction
    {
        /// <summary>
        /// Overloaded constructor which take a <see cref="RepositoryDescriptor">DbConfiguration</see> as the parameter  to construct a transaction.
        /// </summary>
        public SqlConfigurableTransaction(RepositoryDescriptor dbConfig, DbTransactionCoordinator txCoordinator, ILogger logger, IsolationLevel isolationLevel)
            : base(dbConfig, txCoordinator, logger, isolationLevel)
        {
        }

        /// <summary>
        /// Opens only when not already open, since opening an open connection throws.
        /// </summary>
        protected override void OpenConnectionCore(IDbConnection connection)
        {
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
        }

        /// <summary>
        /// Closes without a state check; Close on a closed SqlConnection has no effect.
        /// </summary>
        protected override void CloseConnectionCore(IDbConnection connection)
        {
            connection.Close();
        }

        protected override IDbConnection ConstructNewConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Finalizer path: disposes only unmanaged state, as managed objects may already be
        /// finalized.
        /// </summary>
        ~SqlConfigurableTransaction()
        {
            this.Dispose(false);
        }
    }
}
