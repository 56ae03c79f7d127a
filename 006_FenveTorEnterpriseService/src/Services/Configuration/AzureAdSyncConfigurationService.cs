/*
 * Reads and stores the Azure AD sync settings through the application configuration store. Each
 * call runs on a fresh service instance, and no state is kept between calls. Saving and loading
 * both go through AppConfigManager, keyed on the AzureAdSyncConfiguration type, so a value saved
 * here is what a later GetConfiguration returns.
 */
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.Services;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using System.ServiceModel;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts;

namespace FenveTor.EnterpriseService.Services.Configuration
{
    /// <summary>
    /// PerCall creates a new instance for every request. With IncludeExceptionDetailInFaults off,
    /// exception details stay out of the faults that clients receive.
    /// </summary>
    [BCProtectedServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, IncludeExceptionDetailInFaults = false)]
    public class AzureAdSyncConfigurationService : EnterpriseServiceBase, IAzureAdSyncConfigurationService
    {

        /// <summary>
        /// Save Configuration
        /// </summary>
        /// <param name="configuration"></param>
        public void SaveConfiguration(AzureAdSyncConfiguration configuration)
        {
            // The whole object is stored under its type, so each save replaces the earlier
            // settings instead of merging with them.
            AppConfigManager.SetConfiguration<AzureAdSyncConfiguration>(configuration);
        }
        /// <summary>
        /// Getting Configuration
        /// </summary>
        public AzureAdSyncConfiguration GetConfiguration()
        {
            // If nothing has been saved yet, this gets the store's default instead of failing.
            return AppConfigManager.GetConfigurationOrDefault<AzureAdSyncConfiguration>();
        }
    }
}
