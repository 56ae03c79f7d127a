/*
 * Marks proxies as carrying a settable IInterceptor.
 */
namespace FenveTor.ExplorerServer.Business.Core.Proxy.Abstractions
{
    public interface IProxy
    {
        IInterceptor Interceptor { get; set; }
    }
}
