using System.Data;
using System.Data.SqlClient;

using FenveTor.Logging;

using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.ExplorerServer.Data.Transactions;
using System.Data.Common;

namespace FenveTor.ExplorerServer.Data.Sql.Transactions
{
    /// <summary>
    /// Sub-typed DB transaction class which voids the ambiguity of base <see cref="DbEmptyTransaction"/> and takes a nexessary measure to ensure integrity of the SQL transaction mechanism.
    /// </summary>
    public sealed  class SqlEmptyTransaction : DbEmptyTransaction
    {
        /// <summary>
        /// Overloaded constructor which take a <see cref="RepositoryDescriptor">DbConfiguration</see> as the parameter  to construct a transaction.
        /// </summary>
        public SqlEmptyTransaction(RepositoryDescriptor dbConfig, DbTransactionCoordinator txCoordinator, ILogger logger)
            : base(dbConfig, txCoordinator, logger)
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

        protected override void CloseConnectionCore(IDbConnection connection)
        {
            // Skips the call when the connection is already closed.
            if (connection.State != ConnectionState.Closed)
            {
                    connection.Close();
            }
        }

        protected override IDbConnection ConstructNewConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Finalizer path: disposes only unmanaged state, as managed objects may already be
        /// finalized.
        /// </summary>
        ~SqlEmptyTransaction()
        {
            this.Dispose(false);
        }
    }
}
