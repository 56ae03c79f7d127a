/*
 * Wraps an invocation in BeforeInvoke, DoInvoke and AfterInvoke, and AfterInvoke also takes a
 * return value.
 */
namespace FenveTor.ExplorerServer.Business.Core.Proxy.Abstractions
{
    public delegate object InvocationHandler(InvocationInfo info);

    public interface IInvokeWrapper
    {
        void BeforeInvoke(InvocationInfo info);

        object DoInvoke(InvocationInfo info);

        void AfterInvoke(InvocationInfo info, object returnValue);
    }
}
