namespace FenveTor.Hyperion.Business
{
    using FenveTor.EnterpriseService.Contracts.Discovery;
    using FenveTor.EnterpriseService.Contracts.Dms;

    public static partial class ProxyFacade
    {
        /// <summary>Channel to the Enterprise Service's BCMeridian360Service (portal, packages, projects).</summary>
        public static ServiceClientWrapper<IBCMeridian360Service> GetMeridian360ClientContract() => GetServiceClientContract<IBCMeridian360Service>();

        /// <summary>Channel to the BCMeridian360ConfigurationService (registered tenancies and their settings).</summary>
        public static ServiceClientWrapper<IMeridian360ConfigurationService> GetMeridian360ConfigurationContract() => GetServiceClientContract<IMeridian360ConfigurationService>();
    }
}
