using System;

using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Data;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Data.Oracle;
using FenveTor.EnterpriseService.Data.Sql;

namespace FenveTor.EnterpriseService.ServerUtility.Persistance
{
    /// <summary>
    /// Entry to the configuration database: one DAO facade per process, made from the
    /// <see cref="DbConnectionConfig"/> that the application configuration holds.
    /// </summary>
    public static class PersistanceHelper
    {
        private static readonly object _syncRoot = new object();
        private static DaoFacade _facade;

        /// <summary>
        /// True when a valid configuration database is registered.
        /// </summary>
        public static bool IsReady
        {
            get { return GetFacade() != null; }
        }

        /// <summary>
        /// Gets the DAO of the given type, or null while no configuration database is registered.
        /// </summary>
        public static TDao GetDao<TDao>() where TDao : DbBaseDao
        {
            var facade = GetFacade();
            return facade == null ? null : facade.GetDao<TDao>();
        }

        /// <summary>
        /// Gets the audit trail store of the configuration database.
        /// </summary>
        public static IAuditTrail GetAuditTrail()
        {
            return GetDao<DbAuditTrailDao>();
        }

        /// <summary>
        /// Gets the registered configuration database, or null when there is none.
        /// </summary>
        public static DbConnectionConfig GetCurrentConfigDBSpec()
        {
            if (!AppConfigManager.HasConfiguration<DbConnectionConfig>())
                return null;

            var config = AppConfigManager.GetConfiguration<DbConnectionConfig>();
            return config.IsValidDatabaseConfig ? config : null;
        }

        /// <summary>
        /// Registers the given database as the configuration database; the next access makes its
        /// facade and tables.
        /// </summary>
        public static void RegisterDatabase(string connectionString, DbProviderCategory provider)
        {
            lock (_syncRoot)
            {
                var config = AppConfigManager.GetConfigurationOrDefault<DbConnectionConfig>();
                config.ConnectionString = connectionString;
                config.Provider = provider;
                config.IsValidDatabaseConfig = true;
                AppConfigManager.SetConfiguration(config);

                _facade = null;
            }
        }

        /// <summary>
        /// Drops the facade, so the configuration is read again on the next access.
        /// </summary>
        public static void Reset()
        {
            lock (_syncRoot)
            {
                _facade = null;
            }
        }

        /// <summary>
        /// Opens and closes a connection to the given database.
        /// </summary>
        public static bool CheckConnectionAccess(DbProviderCategory provider, string connectionString, out string errorMessage)
        {
            return DaoFacade.CheckConnectionAccess(provider, connectionString, out errorMessage);
        }

        private static DaoFacade GetFacade()
        {
            if (_facade != null)
                return _facade;

            lock (_syncRoot)
            {
                if (_facade == null)
                {
                    var config = GetCurrentConfigDBSpec();
                    if (config == null || string.IsNullOrEmpty(config.ConnectionString))
                        return null;

                    var facade = CreateDaoFacade(config);
                    try
                    {
                        facade.EnsureTablesAreUpdated();
                    }
                    catch (Exception)
                    {
                        // The facade has logged the failure; the DAOs report their own errors
                        // when they are used.
                    }
                    _facade = facade;
                }
                return _facade;
            }
        }

        private static DaoFacade CreateDaoFacade(DbConnectionConfig config)
        {
            if (config.Provider == DbProviderCategory.Oracle)
                return new OracleDaoFacade(config.ConnectionString);

            return new SqlDaoFacade(config.ConnectionString);
        }
    }
}
