/*
 * Reads the EnterpriseServiceAttribute declared directly on a service contract type and turns it
 * into WCF settings: a binding and endpoint addresses. GetServiceBinding asks the two flag readers
 * whether callbacks are needed and whether message security is off. It then builds either a duplex
 * WSDualHttpBinding or a WSHttpBinding, both with enlarged message sizes and reader quotas. The
 * three endpoint builders share a private attribute lookup and a fixed path segment, and differ
 * only in scheme and a trailing segment.
 */
namespace FenveTor.EnterpriseService.Contracts.Discovery
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    public static class ServiceBindingHelper
    {
        /// <summary>
        /// Only the first matching attribute is read, and inherited attributes are ignored; a type
        /// without the attribute gets false.
        /// </summary>
        public static bool RequiredCallbackSupport(Type contractType)
        {
            object[] attributes = contractType.GetCustomAttributes(typeof(EnterpriseServiceAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                return (attributes[0] as EnterpriseServiceAttribute).HasCallback;
            }
            return false;
        }

        /// <summary>
        /// Uses the same lookup as RequiredCallbackSupport; without the attribute, security stays
        /// at the binding's default.
        /// </summary>
        public static bool IsSecurityDisabled(Type contractType)
        {
            object[] attributes = contractType.GetCustomAttributes(typeof(EnterpriseServiceAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                return (attributes[0] as EnterpriseServiceAttribute).DisableMessageSecurity;
            }
            return false;
        }

        public static Binding GetServiceBinding(Type contractType, int? receiveTimeoutSeconds = null, int? sendTimeoutSeconds = null)
        {
            bool requiresCallback = RequiredCallbackSupport(contractType);
            bool disableSecurity = IsSecurityDisabled(contractType);

            // A callback contract needs a duplex channel, so the dual HTTP binding is chosen here.
            if (requiresCallback)
            {
                WSDualHttpBinding dualBinding = new WSDualHttpBinding();
                // A receive timeout of 30 gives 30 seconds; null leaves the timeout at
                // TimeSpan.MaxValue.
                dualBinding.ReceiveTimeout = receiveTimeoutSeconds.HasValue ? TimeSpan.FromSeconds(receiveTimeoutSeconds.Value) : TimeSpan.MaxValue;
                // 0x7fffffff equals int.MaxValue, the largest message size these int-typed limits
                // can hold.
                dualBinding.MaxReceivedMessageSize = 0x7fffffff;
                dualBinding.MaxBufferPoolSize = 0x7fffffff;
                dualBinding.ReaderQuotas.MaxDepth = 64;
                dualBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                dualBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                dualBinding.ReaderQuotas.MaxBytesPerRead = 4096;
                dualBinding.ReaderQuotas.MaxNameTableCharCount = 16384;
                // The reliable session on the duplex channel is given the maximum inactivity
                // timeout.
                dualBinding.ReliableSession.InactivityTimeout = TimeSpan.MaxValue;
                // In this branch the send timeout is set to 20 minutes.
                dualBinding.SendTimeout = TimeSpan.FromMinutes(20);
                if (disableSecurity)
                {
                    dualBinding.Security.Mode = WSDualHttpSecurityMode.None;
                }
                return dualBinding;
            }
            else
            {
                WSHttpBinding serviceBinding = new WSHttpBinding();
                serviceBinding.ReceiveTimeout = receiveTimeoutSeconds.HasValue ? TimeSpan.FromSeconds(receiveTimeoutSeconds.Value) : TimeSpan.MaxValue;
                // Here a null send timeout defaults to 20 minutes, and a value of 90 gives 90
                // seconds.
                serviceBinding.SendTimeout = sendTimeoutSeconds.HasValue ? TimeSpan.FromSeconds(sendTimeoutSeconds.Value) : TimeSpan.FromMinutes(20);
                serviceBinding.MaxReceivedMessageSize = 0x7fffffff;
                serviceBinding.MaxBufferPoolSize = 0x7fffffff;
                serviceBinding.ReaderQuotas.MaxDepth = 64;
                serviceBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                serviceBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                serviceBinding.ReaderQuotas.MaxBytesPerRead = 4096;
                serviceBinding.ReaderQuotas.MaxNameTableCharCount = 16384;
                if (disableSecurity)
                {
                    // SecurityMode.None is the WSHttpBinding counterpart of
                    // WSDualHttpSecurityMode.None in the duplex branch.
                    serviceBinding.Security.Mode = SecurityMode.None;
                }

                return serviceBinding;
            }
        }

        /// <summary>
        /// Fixed path segment placed between the port and the endpoint name in every address built
        /// below.
        /// </summary>
        private const string ServiceBase = "GarveTiaESP";

        public static string CreateHttpEndpoint(Type implementedInterfaceType, string machineName, int port)
        {
            EnterpriseServiceAttribute interfaceAttribute = GetEnterpriseServiceAttribute(implementedInterfaceType);
            return string.Format("http://{0}:{1}/{2}/{3}", machineName, port, ServiceBase, interfaceAttribute.EndpointName);
        }

        public static string CreateHttpsEndpoint(Type implementedInterfaceType, string machineName, int port)
        {
            EnterpriseServiceAttribute interfaceAttribute = GetEnterpriseServiceAttribute(implementedInterfaceType);
            // Same layout as the HTTP address, with the https scheme and a trailing "/secure"
            // segment.
            return string.Format("https://{0}:{1}/{2}/{3}/secure", machineName, port, ServiceBase, interfaceAttribute.EndpointName);
        }

        public static string CreateTcpEndpoint(Type implementedInterfaceType, string machineName, int port)
        {
            EnterpriseServiceAttribute interfaceAttribute = GetEnterpriseServiceAttribute(implementedInterfaceType);
            return string.Format("net.tcp://{0}:{1}/{2}/{3}", machineName, port, ServiceBase, interfaceAttribute.EndpointName);
        }

        /// <summary>
        /// Returns the first non-inherited EnterpriseServiceAttribute on the type, or null if there
        /// is none.
        /// </summary>
        private static EnterpriseServiceAttribute GetEnterpriseServiceAttribute(Type interfaceType)
        {
            object[] attributes = interfaceType.GetCustomAttributes(typeof(EnterpriseServiceAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                EnterpriseServiceAttribute instance = attributes[0] as EnterpriseServiceAttribute;
                if (instance != null)
                {
                    return instance;
                }
            }

            return null;
        }
    }
}
