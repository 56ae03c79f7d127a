namespace FenveTor.ExplorerServer.Business.Core.Proxy
{
    using System;
    using FenveTor.ExplorerServer.Business.Core.Proxy.Abstractions;

    /// <summary>
    /// Creates proxy objects whose every virtual member goes through an interceptor, or through an
    /// invoke wrapper's BeforeInvoke, DoInvoke and AfterInvoke. The proxy types are emitted by
    /// LinFu.DynamicProxy.
    /// </summary>
    public class ProxyFactory
    {
        private static readonly LinFu.DynamicProxy.ProxyFactory factory = new LinFu.DynamicProxy.ProxyFactory();

        public T CreateProxy<T>(IInvokeWrapper wrapper, params Type[] baseInterfaces)
        {
            return (T)CreateProxy(typeof(T), wrapper, baseInterfaces);
        }

        public T CreateProxy<T>(IInterceptor interceptor, params Type[] baseInterfaces)
        {
            return (T)CreateProxy(typeof(T), interceptor, baseInterfaces);
        }

        public object CreateProxy(Type instanceType, IInvokeWrapper wrapper, params Type[] baseInterfaces)
        {
            return CreateProxy(instanceType, new CallAdapter(wrapper), baseInterfaces);
        }

        public object CreateProxy(Type instanceType, IInterceptor interceptor, params Type[] baseInterfaces)
        {
            lock (factory)
            {
                return factory.CreateProxy(instanceType, new InterceptorAdapter(interceptor), baseInterfaces);
            }
        }

        /// <summary>
        /// Runs a call through the wrapper's three steps.
        /// </summary>
        private class CallAdapter : IInterceptor
        {
            private readonly IInvokeWrapper wrapper;

            public CallAdapter(IInvokeWrapper wrapper)
            {
                this.wrapper = wrapper;
            }

            public object Intercept(InvocationInfo info)
            {
                wrapper.BeforeInvoke(info);
                object result = wrapper.DoInvoke(info);
                wrapper.AfterInvoke(info, result);
                return result;
            }
        }

        /// <summary>
        /// Hands the calls the emitted proxy receives to this project's interceptor.
        /// </summary>
        private class InterceptorAdapter : LinFu.DynamicProxy.IInterceptor
        {
            private readonly IInterceptor interceptor;

            public InterceptorAdapter(IInterceptor interceptor)
            {
                this.interceptor = interceptor;
            }

            public object Intercept(LinFu.DynamicProxy.InvocationInfo info)
            {
                var call = new InvocationInfo(info.Target, info.TargetMethod, info.StackTrace, info.TypeArguments, info.Arguments);
                object result = interceptor.Intercept(call);
                // ref and out arguments set by the call go back to the caller.
                for (int i = 0; i < call.Arguments.Length; i++)
                {
                    info.SetArgument(i, call.Arguments[i]);
                }
                return result;
            }
        }
    }
}
