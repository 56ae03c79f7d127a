using System;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Clusters;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Logging;
using IScalabilityService = FenveTor.EnterpriseService.Contracts.Configurations.IScalabilityService;
using ServiceClientWrapper = FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<
    FenveTor.EnterpriseService.Contracts.Configurations.IScalabilityService>;

namespace FenveTor.Hyperion.Business.WebApi
{
    public sealed class ClusterApi : JsonServiceBase
    {
        [JsonMethod("UnregisterCluster", new EnterprisePermission[] { EnterprisePermission.Administrator })]
        public object UnRegisterCluster(ClusterConfig cluster)
        {
            // Exceptions from the proxy are not caught here and reach the caller, so this always
            // reports success when it returns.
            using (ServiceClientWrapper proxy = ProxyFacade.GetScalabilityClientContract())
                proxy.Client.UnregisterClusterConfig(cluster);

            return new
            {
                success = true,
                detail = string.Empty
            };
        }

        [JsonMethod("RegisterCluster", new EnterprisePermission[] { EnterprisePermission.Administrator })]
        public object RegisterCluster(string MachineName, int PortNumber, string UPN)
        {
            bool result = false;
            string message = string.Empty;

            try
            {
                using (ServiceClientWrapper proxy = ProxyFacade.GetScalabilityClientContract())
                    result = proxy.Client.RegisterClusterConfig(new ClusterConfig()
                    {
                        Server = MachineName,
                        Port = PortNumber,
                        UPN = UPN
                    });
            }
            catch (Exception ex)
            {
                // Dispose can throw after RegisterClusterConfig has already returned true, so the
                // flag is cleared to report failure.
                result = false;
                message = ex.Message;
                LogFacade.WriteError(ex, LogCategory.Error);
            }

            // A false result from the service yields success false with an empty detail; only
            // exceptions fill detail.
            return new
            {
                success = result,
                detail = message
            };
        }
    }
}
