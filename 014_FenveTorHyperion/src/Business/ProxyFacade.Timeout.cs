namespace FenveTor.Hyperion.Business
{
    using FenveTor.EnterpriseService.Contracts.Discovery;
    using FenveTor.Hyperion.Supports;

    public static partial class ProxyFacade
    {
        /// <summary>
        /// A channel to the service of the current ESP configuration that waits orderTimeout
        /// seconds for each answer (the other overloads wait 20).
        /// </summary>
        public static ServiceClientWrapper<TServiceContract> GetServiceClientContract<TServiceContract>(int orderTimeout) where TServiceContract : class
        {
            var config = WebContextSupports.GetCurrentESPConfig();
            if (config == null)
                return null;
            return DiscoveryFactory.CreateChannel<TServiceContract>(config.MachineName, config.Port, config.UPN, null, orderTimeout);
        }
    }
}
