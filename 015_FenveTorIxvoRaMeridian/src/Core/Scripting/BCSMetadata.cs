using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Remoting;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Scripting
{
    /// <summary>
    /// The script objects of the vault (Vault, Client, Document, Folder, ...) as the metadata
    /// service of a service provider holds them, and the functions of the vault's script. Made
    /// with an object, the service's context is set to that object for the life of this instance
    /// and set back on Dispose.
    /// </summary>
    public partial class BCSMetadata : DisposableObject
    {
        /// <summary>
        /// The id under which a service provider holds the metadata service.
        /// </summary>
        public static readonly Guid ServiceId = typeof(IAMMetaDataService).GUID;

        private readonly IAMMetaDataService _theMetadataService;
        private readonly IComTracer _objectTracer = new ComTracer();
        private readonly bool _restoreContext;
        private readonly object _previousObject;
        private readonly int _previousParentWindow;
        private readonly object _previousServices;

        public BCSMetadata(BCServiceProvider services)
            : base(getService(services))
        {
            _theMetadataService = Utils.QueryInterface<IAMMetaDataService>(UnderlyingObject);
        }

        public BCSMetadata(BCServiceProvider services, BCRepositoryObject anObject)
            : this(services, anObject == null ? null : anObject.UnderlyingObject)
        {
        }

        public BCSMetadata(BCServiceProvider services, BCRepository repository)
            : this(services, repository == null ? null : repository.UnderlyingObject)
        {
        }

        private BCSMetadata(BCServiceProvider services, object contextObject)
            : this(services)
        {
            if (contextObject == null)
                throw new ArgumentNullException("anObject");
            TheMetadataService.GetContext(out _previousObject, out _previousParentWindow, out _previousServices);
            TheMetadataService.SetContext(rawObject(contextObject), _previousParentWindow, rawObject(services.UnderlyingObject));
            _restoreContext = true;
        }

        private static object getService(BCServiceProvider services)
        {
            if (services == null)
                throw new ArgumentNullException("services");
            return services[ServiceId];
        }

        private static object rawObject(object anObject)
        {
            if (anObject != null && RemotingServices.IsTransparentProxy(anObject))
            {
                ComInterceptor interceptor = RemotingServices.GetRealProxy(anObject) as ComInterceptor;
                if (interceptor != null)
                    return interceptor.TargetObject;
            }
            return anObject;
        }

        internal IAMMetaDataService TheMetadataService
        {
            get
            {
                ThrowIfDisposed();
                return _theMetadataService;
            }
        }

        internal IComTracer ObjectTracer
        {
            get { return _objectTracer; }
        }

        /// <summary>
        /// The root of the script objects: the metadata of the service, reached late bound.
        /// </summary>
        private object TheMetaData
        {
            get { return Utils.QueryInterface<IAMMetaDataService2>(TheMetadataService).MetaData; }
        }

        private object getScriptObject(string name)
        {
            object metaData = TheMetaData;
            return metaData.GetType().InvokeMember(name, BindingFlags.GetProperty, null, metaData, null, CultureInfo.InvariantCulture);
        }

        internal BCScriptObjectFactory<T> GetWrapperFactory<T>() where T : BCScriptObject
        {
            return new BCScriptObjectFactory<T>(this);
        }

        internal T GetWrapper<T>(object objectToWrap, bool throwIfNull = true) where T : BCScriptObject
        {
            if (objectToWrap == null && throwIfNull)
                throw new ArgumentNullException("objectToWrap");
            if (objectToWrap == null)
                return null;
            return GetWrapperFactory<T>().CreateInstance(objectToWrap);
        }

        public BCSClient Client
        {
            get { return GetWrapper<BCSClient>(getScriptObject("Client")); }
        }

        public BCSVault Vault
        {
            get { return GetWrapper<BCSVault>(getScriptObject("Vault")); }
        }

        public BCSDocument Document
        {
            get { return GetWrapper<BCSDocument>(getScriptObject("Document")); }
        }

        public BCSFolder Folder
        {
            get { return GetWrapper<BCSFolder>(getScriptObject("Folder")); }
        }

        public BCSUser User
        {
            get { return GetWrapper<BCSUser>(getScriptObject("User")); }
        }

        /// <summary>
        /// Calls a function of the vault's script by name with the given arguments and returns
        /// its result.
        /// </summary>
        public object EvaluateScriptExpression(string functionName, params object[] arguments)
        {
            if (string.IsNullOrEmpty(functionName))
                throw new ArgumentNullException("functionName");
            object metaData = TheMetaData;
            return metaData.GetType().InvokeMember(functionName, BindingFlags.InvokeMethod, null, metaData, arguments, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Saves the property values the script has set on the current object.
        /// </summary>
        public void SaveAutoProperties()
        {
            TheMetadataService.SaveAutoProperties();
        }

        protected override void OnDispose()
        {
            _objectTracer.DisposeObjects();
            if (_restoreContext)
                _theMetadataService.SetContext(_previousObject, _previousParentWindow, _previousServices);
            // The service belongs to the service provider, which releases it.
        }
    }
}
