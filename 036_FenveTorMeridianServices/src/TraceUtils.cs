/*
 * Wraps COM objects for tracing unless they already are transparent proxies.
 */
namespace FenveTor.MeridianServices
{
    using FenveTor.IxvoRa.Meridian;
    using System;
    using System.Runtime.Remoting;

    internal static class TraceUtils
    {
        public static object getTracedComInstance(object targetObject, Type targetType, IComTracer objectTracer, bool trace)
        {
            object tracedObject = targetObject;
            // A transparent proxy is returned unchanged; anything else goes through
            // ComInterceptor.GetWrapper.
            if (!RemotingServices.IsTransparentProxy(tracedObject))
            {
                tracedObject = ComInterceptor.GetWrapper(targetObject, targetType, objectTracer, trace);
            }

            return tracedObject;
        }
    }
}
