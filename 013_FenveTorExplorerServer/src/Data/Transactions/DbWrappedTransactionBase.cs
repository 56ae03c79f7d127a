/*
 * Adds a Commit that only calls the SetCommitFlag hook. The base hook is empty;
 * DbConfigurableTransaction overrides it so that disposal commits instead of rolling back.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Transactions
{
    public abstract class DbWrappedTransactionBase : DbWrappedConnectionBase
    {
        #region Constructors
        protected DbWrappedTransactionBase(RepositoryDescriptor dbConfig,
            DbTransactionCoordinator txCoordinator, ILogger logger)
            : base(dbConfig, txCoordinator, logger)
        {
        }
        #endregion Constructors

        public void Commit()
        {
            SetCommitFlag();
        }

        protected virtual void SetCommitFlag()
        {

        }
    }
}
