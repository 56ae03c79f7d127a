using System.Runtime.Remoting;
using System.Security;
using System.Windows.Forms;

using FenveTor.IxvoRa.Interop.AMMInetObjects;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Helpers;

namespace FenveTor.IxvoRa.Meridian.Client
{
    /// <summary>
    /// Wraps the <see cref="IAMHttpProvider"/> class.
    /// </summary>
    public sealed class BCHttpProvider : DisposableObject
    {
        private readonly IAMHttpProvider _theHttpProvider;

        // Store inital connection parameters.
        private readonly string _url;
        /// <summary>
        /// Kept because GCFUpload must initialise the transfer interface again on every upload with
        /// these credentials.
        /// </summary>
        private readonly string _username;
        /// <summary>
        /// Kept as a SecureString and turned back into plain text only when GCFUpload needs it.
        /// </summary>
        private readonly SecureString _password;

        // Keep track of the created objects.
        private readonly IComTracer _objectTracer;

        internal IAMHttpProvider TheHttpProvider
        {
            get
            {
                ThrowIfDisposed();
                return this._theHttpProvider;
            }
        }

        /// <summary>
        /// Obtains the file transfer interface from the same provider each time it is read, so a
        /// disposed provider throws here as well.
        /// </summary>
        internal IICGCF TheGCF
        {
            get { return Utils.QueryInterface<IICGCF>(TheHttpProvider); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCHttpProvider"/> class.
        /// </summary>
        /// <param name="url">The installation url.</param>
        public BCHttpProvider(string url)
            : this(url, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCHttpProvider"/> class.
        /// </summary>
        /// <param name="url">The installation url.</param>
        /// <param name="username">The user name.</param>
        /// <param name="password">The user password.</param>
        public BCHttpProvider(string url, string username, string password)
            : this(url, username, password, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCHttpProvider"/> class.
        /// </summary>
        /// <param name="url">The installation url.</param>
        /// <param name="username">The user name.</param>
        /// <param name="password">The user password.</param>
        /// <param name="owner">The owner window.</param>
        public BCHttpProvider(string url, string username, string password, IWin32Window owner)
            : this(createTracedComInstance())
        {
            if (owner != null)
            {
                // Advise is called before Init, so the owner window can be used while Init runs.
                this.TheHttpProvider.Advise(new OleWindowWrapper(owner));
            }
            this._url = url;
            this._username = username;
            this._password = Utils.ConvertToSecureString(password);
            // The plain text password goes straight to Init; only the stored copy is secured.
            this.TheHttpProvider.Init(url, username, password);
        }

        private BCHttpProvider(IAMHttpProvider objectToWrap)
            : base(objectToWrap)
        {
            this._theHttpProvider = objectToWrap;
            // The tracer from the provider's proxy is shared with the servers it creates, so
            // disposing the provider also disposes them.
            this._objectTracer = ((ComInterceptor)RemotingServices.GetRealProxy(UnderlyingObject)).ObjectTracer;
        }

        private static IAMHttpProvider createTracedComInstance()
        {
            return (IAMHttpProvider) ComInterceptor.GetWrapper(
                new AMHttpProviderClass(), typeof (IAMHttpProvider), new ComTracer(), true);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the current instance and optionally releases the managed
        /// resources.
        /// </summary>
        protected override void OnDispose()
        {
            // Tracked server objects are released before the provider itself.
            this._objectTracer.DisposeObjects();
            base.OnDispose();
        }

        /// <summary>
        /// Gets the server object from the http provider.
        /// </summary>
        public BCXServer Server
        {
            get
            {
                // Each read creates a new server object, which is tracked and later disposed with
                // the provider, so repeated reads do not share context.
                var server = new BCXServer((IAMXServer)ComInterceptor.GetWrapper(new AMXServerClass(),
                    typeof(IAMXServer), this._objectTracer, false), this);
                this._objectTracer.Add(server);
                return server;
            }
        }

        #region Methods

        /// <summary>
        /// Uploads the contents of a file to the application server.
        /// </summary>
        /// <param name="vaultName">The vault name.</param>
        /// <param name="destFileName">The name and full path of the file to which to upload.</param>
        /// <param name="srcFilePath">The name of the local file from which to upload.</param>
        public void GCFUpload(string vaultName, string destFileName, string srcFilePath)
        {
            // GCFInit runs on every upload so that the vault named in this call is the one used.
            this.TheGCF.GCFInit(this._url, vaultName, this._username, Utils.ConvertToUnsecureString(this._password));
            this.TheGCF.GCFUpload(destFileName, srcFilePath);
        }

        #endregion Methods
    }
}
