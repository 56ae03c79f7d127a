using System;

using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseServer.SiteCache.Services;

// The Enterprise Service's discovery hosts the services that this attribute names.
[assembly: AssemblyServiceComponent("Site cache services", new Type[] { typeof(BCSiteCacheService) })]
