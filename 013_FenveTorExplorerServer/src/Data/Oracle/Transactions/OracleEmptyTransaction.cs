/*
 * Opens and closes plain Oracle connections for the empty transaction variant through
 * System.Data.OracleClient. Unlike the configurable transaction, it sets no session options and
 * passes the connection string through unchanged.
 */
using System.Data;
using System.Data.OracleClient;

namespace FenveTor.ExplorerServer.Data.Oracle.Transactions
{
    using EnterpriseService.Contracts.DataContracts.ExplorerSettings;
    using ExplorerServer.Data.Transactions;
    using Logging;
    using ExplorerServer.Data.Oracle.Common;

    public sealed class OracleEmptyTransaction : DbEmptyTransaction
    {
        public OracleEmptyTransaction(RepositoryDescriptor dbConfig, DbTransactionCoordinator txCoordinator, ILogger logger)
            : base(dbConfig, txCoordinator, logger)
        {
        }

        #region DbTransaction
        protected override void OpenConnectionCore(IDbConnection connection)
        {
            // Opening is skipped when the connection is already open, so repeated calls from the
            // base class do not fail on a second Open.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
        }

        protected override void CloseConnectionCore(IDbConnection connection)
        {
            // Likewise, closing is only attempted on a connection that is not already closed.
            if (connection.State != ConnectionState.Closed)
            {
                connection.Close();
            }
        }
        #endregion

        #region AbstractDbTransaction
        protected override IDbConnection ConstructNewConnection(string connectionString)
        {
            return new OracleConnection(connectionString);
        }
        #endregion

        /// <summary>
        /// Finalizes an instance of the <see cref="OracleEmptyTransaction"/> class.
        /// </summary>
        ~OracleEmptyTransaction()
        {
            Dispose(/*disposing*/false);
        }
    }
}
