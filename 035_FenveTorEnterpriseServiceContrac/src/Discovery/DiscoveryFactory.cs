/*
 * Builds a typed client channel to an enterprise service on a given machine and port. It picks the
 * binding, the endpoint identity, a duplex or plain factory, and Windows credentials from the
 * arguments. It then installs SharedTypeResolver on every operation, lifts the object graph limit,
 * and hands the channel to a ServiceClientWrapper, which closes it on Dispose.
 */
namespace FenveTor.EnterpriseService.Contracts.Discovery
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;

    using FenveTor.EnterpriseService.Contracts.Discovery.Data;

    public static class DiscoveryFactory
    {
        public static ServiceClientWrapper<TServiceContract> CreateChannel<TServiceContract>(
            string machineName,
            int port,
            string upnName = null,
            string password = null,
            int? receiveTimeoutSeconds = null,
            int? sendTimeoutSeconds = null,
            Binding binding = null,
            object callbackImplmentation = null)
            where TServiceContract : class
        {
            if (binding == null)
            {
                // A caller-supplied binding takes precedence, and the two timeout arguments are
                // then ignored.
                binding = ServiceBindingHelper.GetServiceBinding(typeof(TServiceContract), receiveTimeoutSeconds, sendTimeoutSeconds);
            }

            ChannelFactory<TServiceContract> channelFactory = null;

            string serviceAddress = ServiceBindingHelper.CreateHttpEndpoint(typeof(TServiceContract), machineName, port);
            EndpointAddress endpointAddress = null;
            // IsLocalMachine may resolve names through DNS, and since it is called without
            // noExceptions it can throw here for an unresolvable name. A remote machine with a UPN
            // gets a UPN identity even without a password; a local one gets it only when a
            // password is also given.
            if (!MachineName.IsLocalMachine(machineName) && !string.IsNullOrWhiteSpace(upnName))
            {
                endpointAddress = new EndpointAddress(new Uri(serviceAddress), EndpointIdentity.CreateUpnIdentity(upnName), new System.ServiceModel.Channels.AddressHeaderCollection());
            }
            else if (!string.IsNullOrEmpty(upnName) && !string.IsNullOrEmpty(password))
            {
                endpointAddress = new EndpointAddress(new Uri(serviceAddress), EndpointIdentity.CreateUpnIdentity(upnName), new System.ServiceModel.Channels.AddressHeaderCollection());
            }
            else
            {
                endpointAddress = new EndpointAddress(serviceAddress);
            }
           
            // A callback object is used only when RequiredCallbackSupport returns true; otherwise
            // it is dropped and a plain factory is built.
            if (callbackImplmentation != null && ServiceBindingHelper.RequiredCallbackSupport(typeof(TServiceContract)))
            {
                channelFactory = new DuplexChannelFactory<TServiceContract>(new InstanceContext(callbackImplmentation), binding, endpointAddress);
            }
            else
            {
                channelFactory = new ChannelFactory<TServiceContract>(binding, endpointAddress);
            }
            if (!string.IsNullOrEmpty(upnName) && !string.IsNullOrEmpty(password))
            {
                string user = upnName;
                string domain = string.Empty;
                int idx = user.IndexOf('@');
                if (idx != -1)
                {
                    domain = user.Substring(idx + 1, user.Length - idx - 1);
                    user = user.Substring(0, idx);
                }

                channelFactory.Credentials.Windows.ClientCredential.UserName = user;
                channelFactory.Credentials.Windows.ClientCredential.Domain = domain;
                channelFactory.Credentials.Windows.ClientCredential.Password = password;
            }
            //// Add the shared type resolver
            channelFactory.AddSharedTypeResolver<TServiceContract>();

            foreach (OperationDescription op in channelFactory.Endpoint.Contract.Operations)
            {
                DataContractSerializerOperationBehavior dataContractBehavior =
                op.Behaviors.Find<DataContractSerializerOperationBehavior>()
                as DataContractSerializerOperationBehavior;
                // After AddSharedTypeResolver every operation has this behavior, so each one gets
                // the raised limit.
                if (dataContractBehavior != null)
                {
                    dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                }
            }
                        
            // The same endpoint address, carrying the identity chosen above, is passed again when
            // the channel is created.
            return new ServiceClientWrapper<TServiceContract>(channelFactory.CreateChannel(endpointAddress));
        }
    }
}
