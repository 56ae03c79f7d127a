/*
 * Extends ServiceHost so a host can publish metadata and gain error handlers before it opens. Each
 * handler passed to AddErrorHandler is wrapped in an ErrorHandlerBehavior and queued. OnOpening
 * installs the shared type resolver and adds the queued behaviors to the description. WCF then
 * calls ApplyDispatchBehavior, which attaches the wrapper to every channel dispatcher.
 * EnableMetadataExchange and AddErrorHandler throw once the host is Opened, so they belong before
 * Open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.Discovery.Data;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace FenveTor.EnterpriseService.Common.Hosting
{
    public class ServiceHostEx : ServiceHost
    {
        /// <summary>
        /// Wrappers wait here until OnOpening moves them into Description.Behaviors.
        /// </summary>
        private readonly List<IServiceBehavior> _errorHandlers = new List<IServiceBehavior>();

        public ServiceHostEx(Type serviceType)
            : base(serviceType)
        {
        }

        /// <summary>
        /// Each string becomes a Uri, so a malformed address throws UriFormatException during
        /// construction.
        /// </summary>
        public ServiceHostEx(Type serviceType, params string[] baseAddresses)
            : base(serviceType, baseAddresses.Select(address => new Uri(address)).ToArray())
        {
        }

        public ServiceHostEx(Type serviceType, params Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
        }

        public ServiceHostEx(object singletonInstance, params string[] baseAddresses) 
            : base(singletonInstance, baseAddresses.Select(address => new Uri(address)).ToArray())
        {
        }

        public ServiceHostEx(object singletonInstance) : base(singletonInstance)
        {
        }

        public ServiceHostEx(object singletonInstance, params Uri[] baseAddresses)
            : base(singletonInstance, baseAddresses)
        {
        }

        public void EnableMetadataExchange(bool enableHttpGet = true)
        {
            if (State == CommunicationState.Opened)
            {
                throw new InvalidOperationException("Host is already opened");
            }

            // An existing metadata behavior, such as one from configuration, is reused, because
            // Description.Behaviors is keyed by type and rejects a second instance of the same
            // type.
            var behavior = Description.Behaviors.Find<ServiceMetadataBehavior>();
            if (behavior == null)
            {
                behavior = new ServiceMetadataBehavior();
                Description.Behaviors.Add(behavior);
            }

            behavior.HttpGetEnabled = enableHttpGet;
        }

        public void AddErrorHandler(IErrorHandler errorHandler)
        {
            if (errorHandler == null) throw new ArgumentNullException("errorHandler");

            if (State == CommunicationState.Opened)
            {
                throw new InvalidOperationException("Host is already opened");
            }

            var behavior = new ErrorHandlerBehavior(errorHandler);

            _errorHandlers.Add(behavior);
        }

        protected override void OnOpening()
        {
            // Runs before base.OnOpening, so the resolver and the error behaviors are in place
            // when WCF builds the runtime.
            ResolverInstaller.AddSharedTypeResolver(this);

            foreach (var errorHandler in _errorHandlers)
            {
                Description.Behaviors.Add(errorHandler);
            }

            base.OnOpening();
        }

        /// <summary>
        /// Acts as both the service behavior and the error handler, forwarding each call to the
        /// wrapped handler.
        /// </summary>
        private class ErrorHandlerBehavior : IServiceBehavior, IErrorHandler
        {
            private IErrorHandler _errorHandler;

            public ErrorHandlerBehavior(IErrorHandler errorHandler)
            {
                _errorHandler = errorHandler;
            }

            void IServiceBehavior.Validate(ServiceDescription description, ServiceHostBase host)
            {
            }

            void IServiceBehavior.AddBindingParameters(ServiceDescription description, ServiceHostBase host, 
                System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
            {
            }

            void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
            {
                // The same wrapper instance is added to every dispatcher, so errors from all
                // endpoints reach one handler.
                foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
                {
                    dispatcher.ErrorHandlers.Add(this);
                }
            }

            bool IErrorHandler.HandleError(Exception error)
            {
                // The result is passed back unchanged; WCF reads it to decide whether the error
                // counts as handled.
                return _errorHandler.HandleError(error);
            }

            void IErrorHandler.ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
                _errorHandler.ProvideFault(error, version, ref fault);
            }
        }
    }
}
