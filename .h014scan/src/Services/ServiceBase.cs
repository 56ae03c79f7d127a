using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Services
{
    public class ServiceBase<TServiceContractInterface>
        where TServiceContractInterface : class
    {
        
        protected ServiceClientWrapper<TServiceContractInterface> GetClientContract()
        {
            return GetServiceClientContractCore();
        }

        private ServiceClientWrapper<TServiceContractInterface> GetServiceClientContractCore(object callbackImpl = null)
        {
            // The configuration is read on each call rather than cached, so each request reaches
            // the machine configured for that request.
            var config = WebContextSupports.GetCurrentESPConfig();
            if (config != null)
            {
                return GetServiceClientContractCore(config.MachineName, config.Port, config.UPN, callbackImpl);
            }
            else
            {
                // Callers receive null rather than an exception when the request carries no
                // configuration.
                return null;
            }
        }

        private ServiceClientWrapper<TServiceContractInterface> GetServiceClientContractCore(string machineName, int port, string upn, object callbackImpl = null)
        {
            return DiscoveryFactory.CreateChannel<TServiceContractInterface>
                (machineName, port, upn, null, 20, null, null, callbackImpl);
        }
    }
}
