/*
 * Wraps a ServiceBase-derived service in a ProxyFactory proxy of the same type, so callers keep
 * its members while the IInvokeWrapper hooks are available.
 */
using FenveTor.ExplorerServer.Business.Core.Proxy;

namespace FenveTor.ExplorerServer.Services.Core
{
    internal static class SecureServiceExtensions
    {
        public static TServiceType ToSecureService<TServiceType>( this TServiceType insecureService ) where TServiceType : ServiceBase
        {
            var pf = new ProxyFactory();

            return pf.CreateProxy< TServiceType >( insecureService );
        }
    }
}
