/*
 * Exposes a WCF contract that saves and reads back the Azure AD synchronisation configuration.
 * GetConfiguration takes no key, so it returns one configuration object.
 */
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
	[ServiceContract(Namespace = "http://ecm-vendor.example/enterpriseservices", Name = "AzureAdSyncConfigurationService")]
	[EnterpriseService("AzureAdSyncConfigurationService")]
	public interface IAzureAdSyncConfigurationService
	{
		[OperationContract]
		void SaveConfiguration(AzureAdSyncConfiguration configuration);

		[OperationContract]
		AzureAdSyncConfiguration GetConfiguration();
	}
}
