/*
 * Holds one intercepted proxy call: the proxy, the method called, the stack trace, generic type
 * arguments and the argument array, which interceptors read and may change through SetArgument.
 */
namespace FenveTor.ExplorerServer.Business.Core.Proxy.Abstractions
{
    using System;
    using System.Diagnostics;
    using System.Reflection;

    /// <summary>
    /// One call made on a proxy: the proxy, the method called on it and the arguments.
    /// </summary>
    public class InvocationInfo
    {
        public InvocationInfo(object proxy, MethodInfo targetMethod, StackTrace trace, Type[] genericTypeArgs, object[] args)
        {
            Target = proxy;
            TargetMethod = targetMethod;
            StackTrace = trace;
            TypeArguments = genericTypeArgs;
            Arguments = args;
        }

        public object Target { get; private set; }

        public MethodInfo TargetMethod { get; private set; }

        public StackTrace StackTrace { get; private set; }

        public Type[] TypeArguments { get; private set; }

        public object[] Arguments { get; private set; }

        /// <summary>
        /// Writes into the array Arguments returns; ProxyFactory's adapter copies that array back
        /// after the call, so ref and out values reach the caller. An index outside the array
        /// throws IndexOutOfRangeException.
        /// </summary>
        public void SetArgument(int position, object arg)
        {
            Arguments[position] = arg;
        }
    }
}
