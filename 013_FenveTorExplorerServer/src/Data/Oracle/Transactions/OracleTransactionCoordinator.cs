/*
 * Oracle coordinator whose one override decides which transaction type the shared coordinator
 * starts.
 */
using System.Data;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;

namespace FenveTor.ExplorerServer.Data.Oracle.Transactions
{
    public sealed class OracleTransactionCoordinator : DbTransactionCoordinator
    {

        public OracleTransactionCoordinator(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Each transaction begun here is an OracleConfigurableTransaction tied back to this
        /// coordinator and its logger, carrying the requested isolation level.
        /// </summary>
        protected override DbConfigurableTransaction BeginTransactionCore(RepositoryDescriptor dbConfig, IsolationLevel il)
        {
            return new OracleConfigurableTransaction(dbConfig, this, this.Logger, il);
        }
    }
}
