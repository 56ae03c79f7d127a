/*
 * Hands out the explorer server's service agents and configures the server on demand from the
 * application's database connection settings. Every agent property goes through Resolve, which
 * runs EnsureServerRunning before asking Application for the agent, so reading any property can
 * trigger configuration. A shared lock around the running check lets only one caller configure,
 * and Restart only acts on a server that is already running.
 */
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.ExplorerServer;
using static FenveTor.ExplorerServer.DaldeVik;
using FenveTor.ExplorerServer.Services.Administration;
using FenveTor.ExplorerServer.Services.Collections;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.ExplorerServer.Services.Import;
using FenveTor.ExplorerServer.Services.MasterManagement;
using FenveTor.ExplorerServer.Services.Personalization;
using FenveTor.ExplorerServer.Services.Security;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem
{
    internal sealed class ExplorerServerHelper
    {
        /// <summary>
        /// This lock is taken around the running check and configuration, so only one caller
        /// configures the server.
        /// </summary>
        private static readonly object syncInstance = new object();

        #region Service Agents

        /// <summary>
        /// Each property resolves on every read rather than caching, so the first read of any of
        /// them may configure the server.
        /// </summary>
        public static IPublishService PublishService => Resolve<IPublishService>();

        public static IMasterManagementService MasterManagementService => Resolve<IMasterManagementService>();

        public static IExplorerConfigurationService ConfigurationService => Resolve<IExplorerConfigurationService>();

        public static ICollectionsService CollectionsService => Resolve<ICollectionsService>();

        public static IPreferenceService PreferenceService => Resolve<IPreferenceService>();

        public static IExplorerClientService ExplorerService => Resolve<IExplorerClientService>();

        public static ISecurityService SecurityService => Resolve<ISecurityService>();

        public static IServerAdministrationService ServerAdministrationService => Resolve<IServerAdministrationService>();

        public static IRepositoryAdministrationService RepositoryService => Resolve<IRepositoryAdministrationService>();

        #endregion

        internal static void EnsureServerRunning()
        {
            // Reading the property forces BCEvents' static initialization before any configuration
            // runs; the value itself is discarded.
            _ = BCEvents.Log;

            lock (syncInstance)
            {
                // The check sits inside the lock so two concurrent first callers cannot both
                // configure the server.
                if (!Application.IsRunning)
                {
                    // Connection string and provider are read only when the server is not yet
                    // running.
                    DbConnectionConfig dbConnectionConfig = AppConfigManager.GetConfiguration<DbConnectionConfig>(null);
                    Application.Configure(new DatabaseDescriptor
                    {
                        ConnectionString = dbConnectionConfig.ConnectionString,
                        Provider = dbConnectionConfig.Provider
                    });
                }
            }
        }

        internal static void Restart()
        {
            // A server that was never configured is left alone; the next Resolve configures it
            // instead.
            if (Application.IsRunning)
            {
                Application.Restart(true);
            }
        }

        private static TServiceAgentInterface Resolve<TServiceAgentInterface>() where TServiceAgentInterface : class
        {
            // Guarantees the server is configured before Application.Resolve is asked for the
            // agent.
            EnsureServerRunning();
            return Application.Resolve<TServiceAgentInterface>();
        }
    }
}
