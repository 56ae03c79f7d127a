namespace FenveTor.Hyperion.Business
{
    using FenveTor.EnterpriseService.Contracts.Discovery;
    using FenveTor.Hyperion.Supports;

    public static partial class ProxyFacade
    {
        /// <summary>
        /// A channel to the current ESP whose calls may take up to orderTimeout seconds, both to
        /// send the request and to receive the answer.
        /// </summary>
        public static ServiceClientWrapper<TServiceContract> GetServiceClientContract<TServiceContract>(int orderTimeout) where TServiceContract : class
        {
            var config = WebContextSupports.GetCurrentESPConfig();
            if (config == null)
                return null;
            return DiscoveryFactory.CreateChannel<TServiceContract>(config.MachineName, config.Port, config.UPN, null, orderTimeout, orderTimeout);
        }
    }
}
