/*
 * Interceptor contract that takes an InvocationInfo and returns an object, plus a delegate that
 * takes the call's parts separately.
 */
namespace FenveTor.ExplorerServer.Business.Core.Proxy.Abstractions
{
    public delegate object InterceptorHandler(object proxy, System.Reflection.MethodInfo targetMethod, System.Diagnostics.StackTrace trace, System.Type[] genericTypeArgs, object[] args);

    public interface IInterceptor
    {
        object Intercept(InvocationInfo info);
    }
}
