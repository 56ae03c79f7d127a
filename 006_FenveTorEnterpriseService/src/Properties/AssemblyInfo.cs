using System;

using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Services.Configuration;
using FenveTor.EnterpriseService.Services.DmsManagement;
using FenveTor.EnterpriseService.Services.Licensing;
using FenveTor.EnterpriseService.Services.MicrosoftDirectory;
using FenveTor.EnterpriseService.Services.Publishing;
using FenveTor.EnterpriseService.Services.Renditions;

// The program's own services, hosted by its discovery like those of the service parts.
[assembly: AssemblyServiceComponent("Enterprise services", new Type[]
{
    typeof(ConfigurationService),
    typeof(UserManagementService),
    typeof(ScalabilityService),
    typeof(UserSyncConfigurationService),
    typeof(AzureAdSyncConfigurationService),
    typeof(MicrosoftDirectoryService),
    typeof(MicrosoftAzureDirectoryService),
    typeof(LicensingService),
    typeof(DmsManagementService),
    typeof(PublishingConfigurationService),
    typeof(PublishingQueueService),
    typeof(RenditionService),
})]
