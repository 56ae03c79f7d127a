/*
 * Oracle side of a configurable transaction: it builds ODP.NET connections from the repository's
 * connection string and, on opening one, switches that session to case-insensitive comparison and
 * sorting. Isolation level and coordination stay with the shared base, which calls these
 * overrides.
 */
using System;
using System.Data;

namespace FenveTor.ExplorerServer.Data.Oracle.Transactions
{
    using ExplorerServer.Data.Oracle.Common;
    using ExplorerServer.Data.Transactions;
    using Logging;
    using global::Oracle.DataAccess.Client;
    using EnterpriseService.Contracts.DataContracts.ExplorerSettings;

    public sealed class OracleConfigurableTransaction : DbConfigurableTransaction
    {
        public OracleConfigurableTransaction(RepositoryDescriptor dbConfig, DbTransactionCoordinator txCoordinator, ILogger logger, IsolationLevel isolationLevel)
            : base(dbConfig, txCoordinator, logger, isolationLevel)
        {
        }

        #region DbTransaction
        protected override void OpenConnectionCore(IDbConnection connection)
        {
            // The session settings are applied only when a closed connection is opened, so an
            // already open connection keeps whatever settings it has.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();


                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    // NLS_COMP=LINGUISTIC together with NLS_SORT=BINARY_CI makes comparisons and
                    // sorting in this session ignore case.
                    cmd.CommandText = @"begin 
 EXECUTE IMMEDIATE 'ALTER SESSION SET NLS_COMP=LINGUISTIC'; 
 EXECUTE IMMEDIATE 'ALTER SESSION SET NLS_SORT=BINARY_CI'; 
end; ";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        protected override void CloseConnectionCore(IDbConnection connection)
        {
            connection.Close();
        }
        #endregion

        #region AbstractDbTransaction
        protected override IDbConnection ConstructNewConnection(string connectionString)
        {
            // ODP.NET names the key "User Id", so a string such as "User=app;Password=x" is
            // rewritten to "User Id=app;Password=x" before the connection is created.
            return new OracleConnection(connectionString.Replace("User=", "User Id="));
        }
        #endregion

        /// <summary>
        /// Finalizes an instance of the <see cref="OracleConfigurableTransaction"/> class.
        /// </summary>
        ~OracleConfigurableTransaction()
        {
            Dispose(/*disposing*/false);
        }
    }
}
