using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMUI;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Interop.AMOmlUI;
using FenveTor.IxvoRa.Meridian.Interop;
using FenveTor.IxvoRa.Meridian.Properties;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Client
{
    /// <summary>
    /// Represents a generator from service objects.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A9112228-CD91-3F6B-8D2E-5A35B59A2564")]
    public class BCServiceProvider : DisposableObject, _DAMServiceProvider
    {
        /// <summary>
        /// The COM provider behind its tracing proxy; TheServiceProvider guards it against use
        /// after disposal.
        /// </summary>
        private readonly DAMServiceProvider _theServiceProvider;
        /// <summary>
        /// Set only on default instances, and only when this instance created the metadata service
        /// itself; OnDispose tears it down.
        /// </summary>
        private IAMMetaDataService _defaultMetadataService;
        private IAMStall _defaultStallService;
        /// <summary>
        /// True only for instances built by the public constructors; those own the stall and
        /// metadata services they created and clear the provider on dispose.
        /// </summary>
        private readonly bool _defaultInstance;

        // Keep track of the created objects.
        private readonly IComTracer _objectTracer;

        /// <summary>
        /// The id of the <see cref="DAMServiceProvider"/> interface, which is a specified reserved ID.
        /// </summary>
        internal static readonly Guid ServiceId = typeof(DAMServiceProvider).GUID;

        internal DAMServiceProvider TheServiceProvider
        {
            get
            {
                ThrowIfDisposed();
                return this._theServiceProvider;
            }
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BCServiceProvider"/> class.
        /// </summary>
        public BCServiceProvider()
            : this(null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCServiceProvider"/> class.
        /// </summary>
        /// <param name="repository">The Meridian repository that implements the services.</param>
        public BCServiceProvider(BCRepository repository)
            : this(repository, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCServiceProvider"/> class.
        /// </summary>
        /// <param name="repository">The Meridian repository that implements the services.</param>
        /// <param name="owner">The owner window.</param>
        public BCServiceProvider(BCRepository repository, IWin32Window owner)
            : this(repository, null, owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCServiceProvider"/> class.
        /// </summary>
        /// <param name="repository">The Meridian repository that implements the services.</param>
        /// <param name="services">The underling ServiceProvider in order to create this object.</param>
        /// <param name="owner">The owner window.</param>
        public BCServiceProvider(BCRepository repository, BCServiceProvider services, IWin32Window owner)
            : this(CreateDefaultComInstance())
        {

            // This is a default instance is because it is used by end-user applications
            _defaultInstance = true;
            // Services created here share the provider's tracer, so they are disposed together
            // with the provider.
            IComTracer tracer = ((ComInterceptor)RemotingServices.GetRealProxy(this.TheServiceProvider)).ObjectTracer;

            // Keep track of items for proper removal in case of errors.
            AMScriptObject scriptObj = null;
            AMStall stall = null;
            
            try
            {
                // Assign the given service provider into this one
                if (services != null)
                {
                    // Registers the given provider under the provider's own service id so this
                    // provider can reach services registered there.
                    this.TheServiceProvider.set_Service(ServiceIDToString(BCServiceProvider.ServiceId), services.UnderlyingObject);
                }

                Type metadataInterface = typeof(IAMMetaDataService);
                Type stallObjectInterface = typeof(IAMStall);

                // A stall is created only when the given provider does not already supply one,
                // which avoids registering a second stall.
                if (services == null || !services.ContainsKey(stallObjectInterface.GUID))
                {
                    // Creates an IAMStall object and register it to this ServiceProvider
                    stall = (AMStall)ComInterceptor.GetWrapper(new AMStallClass(), stallObjectInterface, tracer, true);
                    this.TheServiceProvider.set_Service(ServiceIDToString(stallObjectInterface.GUID), stall);
                }
                if (repository != null)
                {
                    // Metadata needs a repository context; without a repository no metadata
                    // service is created, and the field stays null.
                    if (services == null || !services.ContainsKey(metadataInterface.GUID))
                    {
                        // Creates an IAMMetaDataService object and register it to this ServiceProvider
                        scriptObj = (AMScriptObject)ComInterceptor.GetWrapper(new AMScriptObjectClass(), metadataInterface, tracer, true);
                        // The context must be set before LoadMetaData, because loading reads from
                        // that repository.
                        scriptObj.SetContext(repository.TheRepository, Utils.GetOwnerHandle(owner), this.TheServiceProvider);
                        scriptObj.LoadMetaData();
                        this.TheServiceProvider.set_Service(ServiceIDToString(metadataInterface.GUID), scriptObj);
                    }
                }

                // These are assigned only after every step succeeded, so OnDispose never cleans
                // objects that the catch block already reverted.
                this._defaultMetadataService = scriptObj;
                this._defaultStallService = stall;
            }
            catch
            {
                // Revert assignments

                if (stall != null)
                {
                    // Undoes any service that had already been created, in reverse of how it was
                    // set up, before rethrowing.
                    stall.Clean();
                }
                if (scriptObj != null)
                {
                    scriptObj.SetContext(null, Utils.GetOwnerHandle(null), null);
                    scriptObj.Close();
                }

                // Passing null removes every registration, including the provider registered under
                // the service id.
                this.TheServiceProvider.Remove(null);

                throw;
            }
        }

        #endregion Constructors

        /// <summary>
        /// Wraps an existing provider, or one made by the public constructors; the tracer is read
        /// from the proxy so tracked objects can be disposed later.
        /// </summary>
        internal BCServiceProvider(DAMServiceProvider objectToWrap)
            : base(GetTracedComInstance(objectToWrap))
        {
            this._theServiceProvider = Utils.QueryInterface<DAMServiceProvider>(UnderlyingObject);
            this._objectTracer = ((ComInterceptor)RemotingServices.GetRealProxy(UnderlyingObject)).ObjectTracer;
        }

        private static DAMServiceProvider GetTracedComInstance(DAMServiceProvider services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            // An object that is already a transparent proxy is used as is, so it is never wrapped
            // a second time; this wrapper is not told to own the target.
            if (!RemotingServices.IsTransparentProxy(services))
            {
                services = (DAMServiceProvider)ComInterceptor.GetWrapper(services, typeof(DAMServiceProvider), new ComTracer(), false);
            } 
            return services;
        }

        private static DAMServiceProvider CreateDefaultComInstance()
        {
            return GetTracedComInstance(new AMServiceProviderClass());
        }

        internal IComTracer ObjectTracer
        {
            get { return this._objectTracer; }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="BCServiceProvider"/> and optionally releases the
        /// managed resources.
        /// </summary>
        protected override void OnDispose()
        {
            
            // Only default instances own their services; a wrapped provider leaves its
            // registrations in place. The check on IsDisposed stops a second cleanup.
            if (this._defaultInstance && !IsDisposed)
            {
                if (this._defaultStallService != null)
                {
                    this._defaultStallService.Clean();
                    this._defaultStallService = null;
                }

                if (this._defaultMetadataService != null)
                {
                    // The context is cleared before Close, in the same order as the failure path
                    // of the constructor.
                    this._defaultMetadataService.SetContext(null, Utils.GetOwnerHandle(null), null);
                    this._defaultMetadataService.Close();
                    this._defaultMetadataService = null;
                }

                Clear();
            }
            
            // Runs for every instance, so the objects tracked through this provider's tracer are
            // released even when this instance does not own its services.
            this._objectTracer.DisposeObjects();
            base.OnDispose();
        }

        /// <summary>
        /// Gets or sets the service with the specified ID.
        /// </summary>
        public object this[Guid key]
        {
            get
            {
                object value;
                // Any id that is not registered surfaces as a KeyNotFoundException that names the
                // id in braced form.
                if (!TryGetValue(key, out value))
                {
                    throw new KeyNotFoundException(String.Format(Resources.KeyNotFound, ServiceIDToString(key)));
                }
                return value;
            }
            set
            {
                // Setting replaces any existing registration; use Add to reject duplicates.
                this.TheServiceProvider.set_Service(ServiceIDToString(key), value);
            }
        }

        /// <summary>
        /// Adds the specified service to the provider.
        /// </summary>
        /// <param name="key">The id for service to get.</param>
        /// <param name="value">The key object.</param>
        /// <exception cref="ArgumentException">An element with the same key already exists in the
        /// ServiceProvider</exception>
        public void Add(Guid key, object value)
        {
            if (ContainsKey(key))
            {
                throw new ArgumentException(Resources.Argument_KeyExists, "key");
            }
            this[key] = value;
        }

        /// <summary>
        /// Removes the service with the specified id from the <see cref="BCServiceProvider"/>.
        /// </summary>
        /// <param name="key">The id for service to get.</param>
        /// <returns><see langword="true"/> if the element is successfully remove
        /// <see langword="false"/> if it's not found.</returns>
        public bool Remove(Guid key)
        {
            if (ContainsKey(key))
            {
                this.TheServiceProvider.Remove(ServiceIDToString(key));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes all services from the <see cref="BCServiceProvider"/>.
        /// </summary>
        public void Clear()
        {
            this.TheServiceProvider.Remove(null);
        }
        
        /// <summary>
        /// Gets the service associated with the specified key.
        /// </summary>
        /// <param name="key">The id for service to get.</param>
        /// <param name="value">When this method returns, contains the service with the specified id,
        /// if the an entry is found; otherwise, a null reference. This parameter is passed
        /// uninitialized.</param>
        /// <returns><see langword="true"/> if the <see cref="BCServiceProvider"/> contains an element with
        /// the specified key; otherwise, <see langword="false"/>.</returns>
        public bool TryGetValue(Guid key, out object value)
        {
            value = null;
            try
            {
                // A lookup of an id that is not registered shows up here as an
                // InvalidCastException, which is treated as not found; any other exception is
                // passed on to the caller.
                value = this.TheServiceProvider.get_Service(ServiceIDToString(key));
                return true;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether the <see cref="BCServiceProvider"/> contains the service with the spetified key.
        /// </summary>
        /// <param name="key">The id for service to get.</param>
        /// <returns><see langword="true"/> if the <see cref="BCServiceProvider"/> contains an element with
        /// the specified key; otherwise, <see langword="false"/>.</returns>
        public bool ContainsKey(Guid key)
        {
            object dummy;
            return TryGetValue(key, out dummy);
        }

        /// <summary>
        /// Converts the specified service id into a string representation.
        /// </summary>
        /// <param name="serviceID">The service id.</param>
        /// <returns>The converted service id.</returns>
        private static string ServiceIDToString(Guid serviceID)
        {
            // The "B" format gives the braced form, for example
            // {A9112228-CD91-3F6B-8D2E-5A35B59A2564}. Every key must go through this method so
            // that the same id always maps to the same string.
            return serviceID.ToString("B");
        }

        #region _DAMServiceProvider Members

        object _DAMServiceProvider.this[string serviceID]
        {
            get
            {
                // Get the service object from the interop.
                object retval = this.TheServiceProvider.get_Service(serviceID);

                // For callers that go through COM, the traced wrapper is removed and the real
                // target is returned, so they never get a managed remoting proxy.
                if (RemotingServices.IsTransparentProxy(retval))
                {
                    // Get the proxy.
                    ComInterceptor comIt =
                        RemotingServices.GetRealProxy(retval) as ComInterceptor;
                    if (comIt == null)
                    {
                        // If the it is not a wrapper, send the interop
                        return retval;
                    }

                    // Otherwise, Get the coded object. The wrapper will take care of disposing the 'interop' object
                    return comIt.TargetObject;
                }
                return retval;
            }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Unlike the typed indexer, a null value is rejected here before it reaches COM.
                this.TheServiceProvider.set_Service(serviceID, value);
            }
        }

        void _DAMServiceProvider.Remove(string serviceID)
        {
            this.TheServiceProvider.Remove(serviceID);
        }

        #endregion
    }
}
