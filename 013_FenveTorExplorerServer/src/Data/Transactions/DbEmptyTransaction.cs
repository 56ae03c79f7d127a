/*
 * Base for transactions that add nothing to the wrapped connection. No database transaction is
 * begun here, and unless a subclass overrides SetCommitFlag, Commit changes nothing.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Transactions
{
    public abstract class DbEmptyTransaction : DbWrappedTransactionBase
    {
        #region Constructor

        protected DbEmptyTransaction(RepositoryDescriptor dbConfig, DbTransactionCoordinator txCoordinator, ILogger logger) : base(dbConfig, txCoordinator, logger)
        {
        }
        #endregion Constructor
    }
}
