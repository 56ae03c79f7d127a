using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.ServerUtility.Inspectors
{
    /// <summary>
    /// Marks a hosted service whose calls only trusted client accounts may make: the account the
    /// server runs under and the accounts of the "TrustedClientAccounts" app setting.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class BCProtectedServiceBehaviorAttribute : Attribute, IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers.OfType<ChannelDispatcher>())
            {
                foreach (EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints)
                {
                    endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new BCProtectedServiceBehavior());
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }

    /// <summary>
    /// Refuses each request whose caller is not a trusted client account.
    /// </summary>
    public sealed class BCProtectedServiceBehavior : IDispatchMessageInspector
    {
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            var securityContext = ServiceSecurityContext.Current;
            string accountName = (securityContext == null || securityContext.IsAnonymous || securityContext.PrimaryIdentity == null)
                ? null
                : securityContext.PrimaryIdentity.Name;

            CheckAccess(accountName);
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
        }

        /// <summary>
        /// Throws when the account may not call protected services; an anonymous caller (null) is
        /// refused.
        /// </summary>
        public static void CheckAccess(string accountName)
        {
            if (!IsTrustedAccount(accountName))
            {
                throw new FaultException(new FaultReason(string.Format("Access denied: '{0}' is not a trusted client account.", accountName ?? "anonymous")));
            }
        }

        /// <summary>
        /// True for the account the server runs under and for the accounts of the
        /// "TrustedClientAccounts" app setting, compared without regard to case.
        /// </summary>
        public static bool IsTrustedAccount(string accountName)
        {
            if (string.IsNullOrEmpty(accountName))
                return false;

            if (string.Equals(accountName, WindowsIdentity.GetCurrent().Name, StringComparison.OrdinalIgnoreCase))
                return true;

            return Wcf.TrustedClientAccounts.Any(account => string.Equals(account.Trim(), accountName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
