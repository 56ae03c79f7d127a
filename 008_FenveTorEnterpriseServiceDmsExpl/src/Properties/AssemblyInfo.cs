using System;

using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Dms.DataPackage.Services;
using FenveTor.EnterpriseService.Dms.Explorer.Services;

// The Enterprise Service's discovery hosts the services that this attribute names.
[assembly: AssemblyServiceComponent("Explorer DMS services", new Type[] {
    typeof(DaldeVikConfigurationService),
    typeof(DaldeVikApplicationService),
    typeof(BCCollectionService),
    typeof(BCSiteCacheContentService),
    typeof(BCDataPackageService) })]

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Enterprise.Tests")]
