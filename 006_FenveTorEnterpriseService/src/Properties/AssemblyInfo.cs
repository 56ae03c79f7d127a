using System;
using System.Runtime.CompilerServices;

using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Services.Analytics;
using FenveTor.EnterpriseService.Services.Configuration;
using FenveTor.EnterpriseService.Services.DmsManagement;
using FenveTor.EnterpriseService.Services.LayerTranslation;
using FenveTor.EnterpriseService.Services.Licensing;
using FenveTor.EnterpriseService.Services.Meridian360;
using FenveTor.EnterpriseService.Services.MicrosoftDirectory;
using FenveTor.EnterpriseService.Services.Scanning;
using FenveTor.EnterpriseService.Services.Scheduler;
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
    typeof(AnalyticsService),
    typeof(LayerTranslationService),
    typeof(Meridian360ConfigurationService),
    typeof(ScanningService),
    typeof(TaskSchedulerService),
    typeof(PublishingConfigurationService),
    typeof(PublishingQueueService),
    typeof(RenditionService),
})]

[assembly: InternalsVisibleTo("Enterprise.Tests")]
