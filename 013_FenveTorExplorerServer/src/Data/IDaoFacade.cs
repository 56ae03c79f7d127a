/*
 * Declares the data-access entry point. DAOs are resolved by repository name or from the current
 * transaction, transactions begin with an isolation level and specifications, and a shared
 * CacheProvider can be read or fully invalidated.
 */
using System.Data;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.ExplorerServer.Services;

namespace FenveTor.ExplorerServer.Data
{
    public interface IDaoFacade
    {
        /// <summary>
        /// Both resolvers constrain TInterface to reference types.
        /// </summary>
        TInterface Resolve<TInterface>(string repositoryName) where TInterface : class;
        TInterface ResolveDaoFromTransaction<TInterface>() where TInterface : class;
        DbWrappedTransactionBase BeginTransaction(string repositoryName, IsolationLevel il, TransactionSpecifications ts);
        void InvalidateAllCache();
        CacheProvider Cache { get; }
        DbWrappedConnectionBase GetAmbientTransactionProperties();
    }
}
