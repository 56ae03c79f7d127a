/*
 * Creates the provider-specific repository DAO for a repository descriptor and opens a transaction
 * on it. The caller receives the open DAO and becomes responsible for it.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.MeridianToExplorer.Oracle;
using FenveTor.MeridianToExplorer.Sql;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.ExplorerServer.Facade;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess {
    public abstract class DaoHelper {
        /// <summary>
        /// SqlServer and Oracle map to their DAO classes, each built from the connection string.
        /// Any other provider throws NotSupportedException naming that provider.
        /// </summary>
        private static IRepositoryDao CreateInstance(RepositoryDescriptor repository){
            switch(repository.Provider) {
                case DbProviderCategory.SqlServer:
                    return new SqlRepositoryDao(repository.ConnectionString);
                case DbProviderCategory.Oracle:
                    return new OracleRepositoryDao(repository.ConnectionString);
            }
            throw new System.NotSupportedException($"{repository.Provider}");
        }
        
        public static IRepositoryDao StartTransaction(RepositoryDescriptor repository, bool withImportLock) {
            var dao = CreateInstance(repository);
            // If starting the transaction fails, the DAO is disposed when it implements
            // IDisposable, and the original exception is rethrown. A half-opened DAO is never
            // returned.
            try {
                dao.StartTransaction(withImportLock);
            } catch {
                (dao as System.IDisposable)?.Dispose();
                throw;
            }
            return dao;
        }
    }
}
