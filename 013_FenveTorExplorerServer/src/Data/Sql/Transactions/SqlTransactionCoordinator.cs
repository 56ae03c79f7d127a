/*
 * Supplies SQL Server transactions to the base coordinator. Whenever the base asks for a new
 * transaction, it builds a SqlConfigurableTransaction that points back to this coordinator and
 * shares its logger and isolation level.
 */
using System.Data;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.ExplorerServer.Data.Transactions;

namespace FenveTor.ExplorerServer.Data.Sql.Transactions
{
    public sealed class SqlTransactionCoordinator : DbTransactionCoordinator
    {
        public SqlTransactionCoordinator(ILogger logger)
            : base(logger)
        {

        }

        protected override DbConfigurableTransaction BeginTransactionCore(RepositoryDescriptor dbConfig, IsolationLevel il)
        {
            return new SqlConfigurableTransaction(dbConfig, this, this.Logger, il);
        }
    }
}
