/*
 * Base for COM-visible script objects. The host calls InitializeCommandSet to hand over a document
 * repository, which is wrapped and passed to OnInitialize, and SetSite to supply a site, whose
 * service provider is wrapped and passed to OnContextInitialize. Repository and Services return
 * the stored wrappers. Dispose releases both wrappers once through OnDispose, and after that
 * Repository and Services throw ObjectDisposedException.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Interop;
using FenveTor.IxvoRa.Meridian.Properties;
using FenveTor.IxvoRa.Meridian.Client;

using AMEDM = FenveTor.IxvoRa.Interop.AMEdm;
using AMOM = FenveTor.IxvoRa.Interop.AMOm;
using AMUI = FenveTor.IxvoRa.Interop.AMUI;

    
    /// <summary>
    /// Base class for all script callable classes, i.e. those defined in type libraries.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0D814647-EF0A-3FBE-A3CC-8E94DA67FA17")]
    public abstract class BCScriptCallableObject :
         _IAMCommandSetInitialize, IObjectWithSite, IDisposable
    {
        [ComVisible(false)]
        public BCRepository Repository
        {
            get
            {
                ThrowIfDisposed();
                // Reading Repository before InitializeCommandSet has run throws
                // InvalidOperationException, so subclasses should first use it in or after
                // OnInitialize.
                if (_repository == null)
                {
                    throw new InvalidOperationException(
                        Properties.Resources.InvalidOperation_NotInitialized);
                }
                return _repository;
            }
        }

        [ComVisible(false)]
        public BCServiceProvider Services
        {
            // Services can be null: before SetSite, after SetSite(null), or when the site lacks
            // the service provider interface.
            get { ThrowIfDisposed(); return _services; }
        }

        
        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value>
        /// true if this instance is disposed, false if not.
        /// </value>
        public virtual bool IsDisposed { get; private set; }
        protected void ThrowIfDisposed()
        {
            if (IsDisposed) { throw new ObjectDisposedException(GetType().Name); }
        }
        protected BCScriptCallableObject()
        {
            // The prefix uses the runtime subclass type, so a derived class MyCommands gives
            // "[<its namespace>.MyCommands] ".
            _traceId = "[" + GetType().FullName + "] ";
        }

        /// <summary>
        /// Called by implementation IDisposable interface method to release underlying resources.
        /// </summary>
        /// <remarks>
        /// This method is called for the first time when the subclass invokes Dispose().
        /// Subsequent calls are ignored without an error.
        /// </remarks>
        protected virtual void OnDispose() 
        { 
            // The guard makes repeated Dispose calls no-ops. An override that does not call this
            // base method leaves both wrappers unreleased and IsDisposed false.
            if (!IsDisposed)
            {
                if (_repository != null) { _repository.Release(); _repository = null; }
                if (_services != null) { _services.Release(); _services = null; }

                IsDisposed = true;
            }
        }

        public void Dispose()
        {
            OnDispose();
        }

        protected virtual void OnInitialize(BCRepository repository) {}
        protected virtual void OnContextInitialize(BCServiceProvider services) {}

        void _IAMCommandSetInitialize.InitializeCommandSet(AMEDM.AMDocumentRepository repository)
        {
            // OnInitialize receives the same wrapper instance that Repository later returns.
            _repository = new BCRepositoryGhost(repository, new ComTracer(), false);
            OnInitialize(_repository);
        }

        void IObjectWithSite.SetSite(object pUnkSite)
        {
            // A second SetSite call releases the earlier service wrapper before storing the new
            // one.
            if (_services != null)
            {
                _services.Release();
                _services = null;
            }

            if (pUnkSite != null)
            {
                var servicesCom = Utils.QueryInterface<AMUI.DAMServiceProvider>(pUnkSite, false);
                if (servicesCom != null)
                {
                    _services = new BCServiceProviderGhost(servicesCom);
                }
                else
                {
                    // A site without the service provider interface is passed to DisposeOrRelease,
                    // and Services stays null.
                    Utils.DisposeOrRelease(null, pUnkSite);
                }
            }

            // This hook runs even when _services is null, so overrides must handle a null
            // argument.
            OnContextInitialize(_services);
        }

        object IObjectWithSite.GetSite(ref Guid riid)
        {
            // Getting the site back is not supported, so every call throws.
            throw new NotSupportedException();
        }

        private readonly string _traceId;
        private BCRepositoryGhost _repository;
        private BCServiceProviderGhost _services;
        private static readonly BooleanSwitch TraceSwitch
            = BCTraceSwitchFactory.CreateInstance<BCScriptCallableObject>();
    }
}
