using System;

using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Packages.Services;

// The Enterprise Service's discovery hosts the services that this attribute names.
[assembly: AssemblyServiceComponent("Package import services", new Type[] { typeof(ImportPackageService) })]
