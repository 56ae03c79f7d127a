/*
 * Creates WCF channels to the Enterprise Service for the web client. The generic overloads locate
 * the target from the current ESP configuration, a named machine or a cluster entry, and hand it
 * to DiscoveryFactory.CreateChannel. The named getters are one-line shorthands for the
 * parameterless overload, so they share its configuration lookup, its null result and its wait of
 * 20. The channels come wrapped in ServiceClientWrapper, and callers open them in a using block
 * and call through its Client property.
 */
namespace FenveTor.Hyperion.Business
{
    using FenveTor.EnterpriseService.Contracts;
    using FenveTor.EnterpriseService.Contracts.Configurations;
    using FenveTor.EnterpriseService.Contracts.Discovery;
    using FenveTor.EnterpriseService.Contracts.Dms;
    using FenveTor.EnterpriseService.Contracts.Publishing;
    using FenveTor.EnterpriseService.Contracts.Scheduler;
    using FenveTor.Hyperion.Supports;

    /// <summary>
    /// WCF channels to the Enterprise Service's back-end contracts, at the machine and port of
    /// the current ESP configuration (see <see cref="WebContextSupports.GetCurrentESPConfig"/>).
    /// </summary>
    public static partial class ProxyFacade
    {
        /// <summary>
        /// Builds a channel from the current ESP configuration's machine, port and UPN. The Timeout
        /// partial's overload does the same but lets the caller choose the wait.
        /// </summary>
        public static ServiceClientWrapper<TServiceContract> GetServiceClientContract<TServiceContract>() where TServiceContract : class
        {
            var config = WebContextSupports.GetCurrentESPConfig();
            // With no current ESP configuration, no channel is built and the caller gets null
            // instead of a wrapper.
            if (config == null)
                return null;
            // The fourth argument is always null here, and 20 is the same wait that the machine
            // and cluster overloads pass.
            return DiscoveryFactory.CreateChannel<TServiceContract>(config.MachineName, config.Port, config.UPN, null, 20);
        }

        /// <summary>
        /// A channel to the same service on another machine of the cluster (the configured port).
        /// </summary>
        public static ServiceClientWrapper<TServiceContract> GetServiceClientContract<TServiceContract>(string machineName) where TServiceContract : class
        {
            // Only the configuration's port is used, so the named machine must listen on the same
            // port as the configured one.
            var config = WebContextSupports.GetCurrentESPConfig();
            // Without a current configuration this still builds a channel, using
            // BCESLocDto.DEFAULT_PORT. The UPN passed is null in either case, unlike the
            // parameterless overload, which passes the configuration's UPN.
            return DiscoveryFactory.CreateChannel<TServiceContract>(machineName, config != null ? config.Port : LocalDtos.BCESLocDto.DEFAULT_PORT, null, null, 20);
        }

        /// <summary>
        /// A channel to the service on a registered cluster machine.
        /// </summary>
        public static ServiceClientWrapper<TServiceContract> GetServiceClientContract<TServiceContract>(EnterpriseService.Contracts.DataContracts.Clusters.ClusterConfig cluster) where TServiceContract : class
        {
            // Takes the server, port and UPN from the cluster entry and ignores the current ESP
            // configuration, so it works even when that configuration is missing.
            return DiscoveryFactory.CreateChannel<TServiceContract>(cluster.Server, cluster.Port, cluster.UPN, null, 20);
        }

        /// <summary>
        /// Each of these getters forwards to the parameterless overload with its own contract type.
        /// They all return null when no ESP configuration is current, and the channel itself comes
        /// from DiscoveryFactory.
        /// </summary>
        public static ServiceClientWrapper<IUserManagementService> GetUserManagementClientContract() => GetServiceClientContract<IUserManagementService>();
        public static ServiceClientWrapper<IMeridianConfiguration> GetBCMeridianConfigClientContract() => GetServiceClientContract<IMeridianConfiguration>();
        public static ServiceClientWrapper<IConfigurationService> GetConfigurationClientContract() => GetServiceClientContract<IConfigurationService>();
        public static ServiceClientWrapper<ITaskSchedulerService> GetTaskSchedulerClientContract() => GetServiceClientContract<ITaskSchedulerService>();
        public static ServiceClientWrapper<IPublishingQueueService> GetPublishingQueueClientContract() => GetServiceClientContract<IPublishingQueueService>();
        public static ServiceClientWrapper<IPublishingConfigurationService> GetPublishClientContract() => GetServiceClientContract<IPublishingConfigurationService>();
        public static ServiceClientWrapper<IScalabilityService> GetScalabilityClientContract() => GetServiceClientContract<IScalabilityService>();
        public static ServiceClientWrapper<IDaldeVikConfiguration> GetDaldeVikConfigClientContract() => GetServiceClientContract<IDaldeVikConfiguration>();
        public static ServiceClientWrapper<ILayerTranslationService> GetLayerTranslationClientContract() => GetServiceClientContract<ILayerTranslationService>();
        public static ServiceClientWrapper<IFileSystemService> GetFileSystemClientContract() => GetServiceClientContract<IFileSystemService>();
        public static ServiceClientWrapper<IDaldeVikApplication> GetDaldeVikApplicationClientContract() => GetServiceClientContract<IDaldeVikApplication>();
        public static ServiceClientWrapper<IBCDataPackageService> GetBCDataPackageClientContract() => GetServiceClientContract<IBCDataPackageService>();
        public static ServiceClientWrapper<IAzureAdSyncConfigurationService> GetAzureAdConfigurationClientContract() => GetServiceClientContract<IAzureAdSyncConfigurationService>();
        public static ServiceClientWrapper<ISharePointService> GetBCSharePointClientContract() => GetServiceClientContract<ISharePointService>();
        public static ServiceClientWrapper<IAnalyticsService> GetAnalyticsClientContract() => GetServiceClientContract<IAnalyticsService>();
        public static ServiceClientWrapper<IImportPackageService> GetPackageImportClientContract() => GetServiceClientContract<IImportPackageService>();
        public static ServiceClientWrapper<IDocumentumService> GetDocumentumClientContract() => GetServiceClientContract<IDocumentumService>();
        public static ServiceClientWrapper<IDmsManagementService> GetDmsManagementClientContract() => GetServiceClientContract<IDmsManagementService>();
        public static ServiceClientWrapper<IBCProjectPortalService> GetBCPorjectPortalClientContract() => GetServiceClientContract<IBCProjectPortalService>();
    }
}
