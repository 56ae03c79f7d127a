namespace FenveTor.EnterpriseService.Client.Services
{
    using System;
    using System.Collections.Specialized;
    using System.Net;
    using System.Net.Security;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Contracts.Discovery;

    /// <summary>
    /// Abstract construct that generates service client proxies by inheriting Discovery instrumentation.
    /// </summary>
    /// <typeparam name="TServiceContract">The type of service contract to be proxied.</typeparam>
    public abstract class ServiceProxyBase<TServiceContract>
        where TServiceContract : class
    {
        /// <summary>
        /// A static constructor runs once for each closed generic type, so a handler is added for
        /// every proxied contract. ServicePointManager is process-wide, so each handler applies to
        /// all HTTPS connections in the AppDomain and accepts a certificate only when there are no
        /// SSL policy errors.
        /// </summary>
        static ServiceProxyBase()
        {
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, errors) =>
                {
                    return errors == SslPolicyErrors.None;
                };
        }

        private readonly Uri _serverAddress;
        private readonly string _serviceName;
        private readonly string _userName;
        private readonly string _password;
        private readonly LocalBces _localBces;

        private readonly char[] _pathSeparator = new char[] { '/' };

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceProxyBase{TServiceContract}"/> class.
        /// </summary>
        /// <param name="serverAddress">The server address.</param>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="userName">Name of the user under whose context the service method calls execute.</param>
        /// <param name="password">Password of the user specified by <paramref name="userName"/>.</param>
        /// <param name="localBces">Settings of a local BCES instance to use instead of an HTTP connection.</param>
        protected ServiceProxyBase(Uri serverAddress, string serviceName, string userName, string password, LocalBces localBces)
        {
            _serverAddress = serverAddress;
            _serviceName = serviceName;
            _userName = userName;
            _password = password;
            // A null localBces falls back to LocalBces.Default, so whether a local channel is used
            // then depends on that default's MachineName.
            _localBces = localBces ?? LocalBces.Default;
        }

        /// <summary>
        /// Creates a service channel that establishes a service connection either to a local service instance or explicitly to a
        /// specified remote service.
        /// </summary>
        /// <returns>An instance of <see cref="ServiceClientWrapper{TServiceContract}"/> that can send requests to remote services.</returns>
        public ServiceClientWrapper<TServiceContract> CreateChannel()
        {
            // The local instance takes precedence whenever its MachineName is set; serverAddress
            // is then not used for the connection.
            if (this.UseLocalBces)
            {
                return CreateLocalChannelCore();
            }
                return CreateChannelCore();
        }

        /// <summary>
        /// Generates the service helper.
        /// </summary>
        /// <expectedResults>
        /// An instance of <see cref="ServiceHelper"/>.
        /// </expectedResults>
        internal ServiceHelper ServiceHelper
        {
            // A new ServiceHelper is built on every read of this property.
            get { return new ServiceHelper(_serverAddress, _userName, _password); }
        }

        /// <summary>
        /// Generates the server address.
        /// </summary>
        /// <expectedResults>
        /// An instance of uri.
        /// </expectedResults>
        internal Uri ServerAddress
        {
            get { return _serverAddress; }
        }

        protected virtual ServiceClientWrapper<TServiceContract> CreateLocalChannelCore()
        {
            string localMachineName = _localBces.MachineName;
            int port = _localBces.Port;
            string upn = _localBces.UPN;
            string password = _localBces.Password;
            Binding binding = null;

            {

                return Contracts.Discovery.DiscoveryFactory.CreateChannel<TServiceContract>(localMachineName, port, upn, password, 20, default(int?), binding, null);
            }
        }

        protected virtual ServiceClientWrapper<TServiceContract> CreateChannelCore()
        {
            string endpointAddress = string.Empty;

                endpointAddress = string.Format(
                    "{0}://{1}:{2}/{3}/Services/{4}.svc",
                    _serverAddress.Scheme,
                    TrimPath(_serverAddress.Host),
                    _serverAddress.Port,
                    TrimPath(_serverAddress.LocalPath),
                    _serviceName);

            var endpointAddressUri = new Uri(endpointAddress);
            // HTTPS gets transport security. Plain HTTP uses TransportCredentialOnly, which
            // authenticates the caller without encrypting the message.
            var httpBinding = new BasicHttpBinding(endpointAddressUri.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.TransportCredentialOnly)
            {
                SendTimeout = TimeSpan.FromSeconds(60),
                ReceiveTimeout = TimeSpan.FromSeconds(60),
                MessageEncoding = WSMessageEncoding.Text,
                MaxReceivedMessageSize = Int32.MaxValue
            };

            httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm; //Enables Windows Integrated Authentication over HTTP.

            EndpointAddress ea = null;

            // When UPN is provided, change the call option to use explicit UPN identify
            if (!string.IsNullOrEmpty(_userName))
            {
                // The UPN identity is built from _userName exactly as given, before any domain
                // part is split off.
                ea = new EndpointAddress(endpointAddressUri, EndpointIdentity.CreateUpnIdentity(_userName), new AddressHeaderCollection());
            }
            else
            {
                ea = new EndpointAddress(endpointAddress);
            }

            var serviceChannelFactory = new ChannelFactory<TServiceContract>(httpBinding, ea);

            {
                // Explicit credentials are set only when both user name and password are present.
                // Otherwise NTLM uses the current Windows identity of the process.
                if (!string.IsNullOrEmpty(_userName) && !string.IsNullOrEmpty(_password))
                {
                    var userName = _userName;
                    var password = _password;
                    var domain = string.Empty;

                    int idx = userName.IndexOf('@');

                    if (idx != -1)
                    {
                        domain = userName.Substring(idx + 1, userName.Length - idx - 1);
                        userName = userName.Substring(0, idx);
                    }
                    else
                    {
                        idx = userName.IndexOf('\\');

                        if (idx != -1)
                        {
                            domain = userName.Substring(0, idx);
                            userName = userName.Substring(idx + 1, userName.Length - idx - 1);
                        }
                    }

                    serviceChannelFactory.Credentials.Windows.ClientCredential.UserName = userName;

                    serviceChannelFactory.Credentials.Windows.ClientCredential.Domain = domain;

                    serviceChannelFactory.Credentials.Windows.ClientCredential.Password = password;

                    // UserName credentials are filled as well as the Windows credentials, with the
                    // split user name and without the domain.
                    serviceChannelFactory.Credentials.UserName.UserName = userName;

                    serviceChannelFactory.Credentials.UserName.Password = password;
                    StringDictionary customTargetNames = null;

                    // CustomTargetNameDictionary is shared by the whole process. An entry for this
                    // endpoint is removed only when it maps to a different user, compared
                    // ordinally.
                    customTargetNames = AuthenticationManager.CustomTargetNameDictionary;

                    if (customTargetNames.ContainsKey(endpointAddress) && !string.Equals(customTargetNames[endpointAddress], _userName, StringComparison.Ordinal))
                    {
                        customTargetNames.Remove(endpointAddress);
                    }
                }
            }
            return new ServiceClientWrapper<TServiceContract>(serviceChannelFactory.CreateChannel(ea));
        }
        /// <summary>
        /// Converts backslashes to forward slashes and strips leading and trailing slashes, so
        /// "\bces\" becomes "bces".
        /// </summary>
        protected string TrimPath(string path)
        {
            return path.Replace('\\', '/').Trim(_pathSeparator);
        }

        protected string ServerDescription
        {
            get
            {
                if (!UseLocalBces)
                {
                    return this.ServerAddress.Host;
                }
                    return "Local BCES service";
            }
        }

        /// <summary>
        /// True only when a local instance exists and has a non-empty MachineName.
        /// </summary>
        protected bool UseLocalBces
        {
            get
            {
                return _localBces != null && !string.IsNullOrEmpty(_localBces.MachineName);
            }
        }
    }
}
