/*
 * Wraps a service client so it can be used in a using block. If the client is a context channel,
 * the constructor sets a five-minute operation timeout and opens an OperationContextScope for it.
 * Dispose closes that scope first and then the channel. The generic subclass only adds a typed
 * view of the same client object.
 */
namespace FenveTor.EnterpriseService.Contracts.Discovery
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    public class ServiceClientWrapper<TServiceContract> : ServiceClientWrapper
        where TServiceContract : class
    {
        public ServiceClientWrapper(TServiceContract serviceClient) : base(serviceClient)
        {
        }

        public new TServiceContract Client
        {
            get
            {
                // Returns null after Dispose, because the base class clears Client.
                return (TServiceContract)base.Client;
            }
        }
    }
    public class ServiceClientWrapper : IDisposable
    {
        public ServiceClientWrapper(object serviceClient)
        {
            if (serviceClient == null)
            {
                throw new ArgumentNullException("serviceClient");
            }

            this.Client = serviceClient;

            var communicationObject = serviceClient as IContextChannel;
            if (communicationObject != null)
            {
                communicationObject.OperationTimeout = TimeSpan.FromMinutes(5);
                // The scope makes this channel's context OperationContext.Current on the
                // constructing thread, which SetHeader depends on.
                this.OCScope = new OperationContextScope(communicationObject);
            }
        }

        public object Client { get; private set; }

        public void SetHeader(string name, string value)
        {
            // Needs a current operation context, such as the scope opened in the constructor; the
            // header is added to that context's outgoing headers under the namespace below.
            MessageHeader<string> mh = new MessageHeader<string>(value);
            MessageHeader untypedHeader = mh.GetUntypedHeader(name, "http://ws.fenvetor.com");
            OperationContext.Current.OutgoingMessageHeaders.Add(untypedHeader);
        }

        private OperationContextScope OCScope;

        public void Dispose()
        {
            var communicationObject = this.Client as System.ServiceModel.ICommunicationObject;

            // A scope is opened only for context channels, which are also communication objects,
            // so this early return never leaves a scope open. It also makes a second Dispose do
            // nothing once Client is null.
            if (communicationObject == null)
            {
                return;
            }

            //// Dispose scope
            try
            {
                // The scope is disposed before the channel is closed, and a failure here does not
                // stop the close below.
                if (OCScope != null)
                {
                    OCScope.Dispose();
                }
            }
            catch (Exception)
            {
                //// ignore issues disposing the context scope
            }
            finally
            {
                OCScope = null;
            }

            //// Kill communication objects
            bool success = false;

            try
            {
                communicationObject.Close();
                success = true;
            }
            catch (CommunicationException)
            {
                ////ignore exceptions thrown during closing the connection when on a quit scenario
            }
            catch (TimeoutException)
            {
                ////ignore exceptions thrown during closing the connection when on a quit scenario
            }
            finally
            {
                // Runs for a close that failed with any exception, including ones not caught
                // above, so the channel is aborted rather than left half open.
                if (!success)
                {
                    communicationObject.Abort();
                }

                this.Client = null;
            }
        }
    }
}
