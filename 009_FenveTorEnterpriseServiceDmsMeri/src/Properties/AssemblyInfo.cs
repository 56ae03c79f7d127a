using System;

using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Services;
using FenveTor.EnterpriseService.Dms.Meridian.Services;

// The Enterprise Service's discovery hosts the services that this attribute names.
[assembly: AssemblyServiceComponent("Vault DMS services", new Type[] {
    typeof(BCMeridianConfigurationService),
    typeof(MeridianApplicationService),
    typeof(ContractorPortalService),
    typeof(ContractorPortalFolderService) })]
