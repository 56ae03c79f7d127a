using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Windows.Forms;
using FenveTor;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;

using DAMServiceProvider = FenveTor.IxvoRa.Interop.AMUI.DAMServiceProvider;
using IAMDataSource = FenveTor.IxvoRa.Interop.AMOmlUI.IAMDataSource;
using IAMDocumentRepository = FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository;
using IAMExtensionHost = FenveTor.IxvoRa.Interop.AMOmlUI.IAMExtensionHost;
using IAMExtensionHost4 = FenveTor.IxvoRa.Interop.AMOmlUI.IAMExtensionHost4;
using IPersistAMObject = FenveTor.IxvoRa.Interop.AMOm.IPersistAMObject;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
	/// <summary>
	/// Concrete implementation of the <see cref="IBCExtensionHost"/> interface.
	/// </summary>
	class BCExtensionHost : DisposableObject, IBCExtensionHost, IWin32Window
	{
		static readonly BooleanSwitch TraceSwitch = BCTraceSwitchFactory.CreateInstance<BCExtensionHost>();

		readonly IAMExtensionHost4 _theExtensionHost;
		readonly IComTracer _objectTracer;

		BCRepositoryObject _currentObject;
		BCServiceProvider _hostServices;
		BCServiceProvider _services;
		BCDataSource _dataSource;
		BCSBatchOperation _batchOperation;
		QualeRexOperation _importDetails;
		BCSMetadata _scriptObjects;

		/// <summary>
		/// Gets the underlying extension host.
		/// </summary>
		internal IAMExtensionHost4 TheExtensionHost
		{
			get
			{
				ThrowIfDisposed();
				return _theExtensionHost;
			}
		}

		BCExtensionHost(IAMExtensionHost objectToWrap, DAMServiceProvider services)
			: base(objectToWrap)
		{
			// The host is held through its fourth interface version, so a host that lacks it fails
			// here at construction rather than later on first use.
			_theExtensionHost = Utils.QueryInterface<IAMExtensionHost4>(objectToWrap);
			if (services != null)
			{
				_hostServices = new BCServiceProvider(services);
			}
			// The base wrapper must already be a traced proxy, which CreateInstance ensures; its
			// tracer then owns every helper object this host creates.
			_objectTracer = ((ComInterceptor) RemotingServices.GetRealProxy(UnderlyingObject)).ObjectTracer;
		}

		static IAMExtensionHost getTracedComInstance(IAMExtensionHost host)
		{
			if (host == null)
			{
				throw new ArgumentNullException("host");
			}

			// A host that is already a transparent proxy is reused as is, so it is never wrapped
			// in a second tracer.
			if (! RemotingServices.IsTransparentProxy(host))
			{
				host = (IAMExtensionHost) ComInterceptor.GetWrapper(host, typeof (IAMExtensionHost), new ComTracer(), false);
			}
			return host;
		}

		/// <summary>
		/// Creates an instance of the <see cref="BCExtensionHost"/> class.
		/// </summary>
		/// <param name="host">The extension host</param>
		/// <param name="services">A <see cref="DAMServiceProvider"/> object.</param>
		/// <returns>A <see cref="BCExtensionHost"/> object.</returns>
		internal static BCExtensionHost CreateInstance(IAMExtensionHost host, DAMServiceProvider services)
		{
			return new BCExtensionHost(getTracedComInstance(host), services);
		}

		/// <summary>
		/// Disposes the objects traced by this host.
		/// </summary>
		protected override void OnDispose()
		{
			_objectTracer.DisposeObjects();
		}

		/// <summary>
		/// Releases the <see cref="BCExtensionHost"/> object and the underlying COM object.
		/// </summary>
		public void Release()
		{
			// Dispose runs OnDispose first, which frees the traced helpers, before the host
			// services and finally the underlying COM object are released.
			Dispose();
			if (_hostServices != null)
			{
				_hostServices.Dispose();
				_hostServices = null;
			}
			base.OnDispose();
		}

		#region IBCExtensionHost Members

		/// <summary>
		/// Gets the current selected object.
		/// </summary>
		public BCRepositoryObject CurrentObject
		{
			get
			{
				if (_currentObject == null || _currentObject.IsDisposed)
				{
					var tracer = new ComTracer();

					// The host is unwrapped to its raw target so the current object can be wrapped
					// with a fresh tracer of its own, not the host's tracer.
					var hostProxy = (ComInterceptor) RemotingServices.GetRealProxy(TheExtensionHost);
					var host = Utils.QueryInterface<IAMExtensionHost>(hostProxy.TargetObject);
					var objectToTrace = (IPersistAMObject)ComInterceptor.GetWrapper(host.CurrentObject, typeof(IPersistAMObject), tracer, true);

					// The repository is reached through the current object's section host, and the
					// repository owns the tracer that wraps that object.
					var repository = new BCRepository(Utils.QueryInterface<IAMDocumentRepository>(objectToTrace.AMObject.AMSection.SectionHost), tracer, false);

					_currentObject = repository.GetWrapper<BCRepositoryObject>(objectToTrace);

					// Only the repository is registered with the host tracer; disposing the host
					// therefore also disposes the current object and its repository.
					_objectTracer.Add(repository);
				}
				return _currentObject;
			}
		}

		/// <summary>
		/// Gets the 'services'.
		/// </summary>
		public BCServiceProvider Services
		{
			get
			{
				ThrowIfDisposed();
				// A fresh provider is built on each first use or after disposal; it exposes the
				// host services under the provider service id when they exist.
				if (_services == null || _services.IsDisposed)
				{
					_services = new BCServiceProvider();
					if (_hostServices != null)
					{
						_services.Add(BCServiceProvider.ServiceId, _hostServices.UnderlyingObject);
					}
					_objectTracer.Add(_services);
				}
				return _services;
			}
		}

		/// <summary>
		/// Gets the 'repository' object.
		/// </summary>
		public BCRepository Repository
		{
			get
			{
				// Each access may rebuild CurrentObject, so the repository returned follows the
				// object that is selected at that moment.
				return CurrentObject.Repository;
			}
		}

		/// <summary>
		/// Gets the 'handle' for the current window.
		/// </summary>
		public IntPtr Handle
		{
			get
			{
				return new IntPtr(TheExtensionHost.hWnd);
			}
		}

		/// <summary>
		/// Gets the 'data source' object.
		/// </summary>
		public BCDataSource DataSource
		{
			get
			{
				if (_dataSource == null || _dataSource.IsDisposed)
				{
                    _dataSource = new BCGenericObjectFactory<BCDataSource>().CreateInstance(
					    new IAMDataSource[] { TheExtensionHost.DataSource });
                }
                return _dataSource;
            }
		}

		/// <summary>
		/// Gets the current 'client' information.
		/// </summary>
		public BCSClient ClientDetails
		{
			get
			{
				// Each of these detail properties gives null when the host offers no script
				// metadata service.
				var scriptObjects = ScriptObjects;
				return scriptObjects != null ? scriptObjects.Client : null;
			}
		}

		/// <summary>
		/// Gets the current 'document' information.
		/// </summary>
		public BCSDocument DocumentDetails
		{
			get
			{
				var scriptObjects = ScriptObjects;
				return scriptObjects != null ? scriptObjects.Document : null;
			}
		}

		/// <summary>
		/// Gets the current 'folder' information.
		/// </summary>
		public BCSFolder FolderDetails
		{
			get
			{
				var scriptObjects = ScriptObjects;
				return scriptObjects != null ? scriptObjects.Folder : null;
			}
		}

		/// <summary>
		/// Gets the current 'user' information.
		/// </summary>
		public BCSUser UserDetails
		{
			get
			{
				var scriptObjects = ScriptObjects;
				return scriptObjects != null ? scriptObjects.User : null;
			}
		}

		/// <summary>
		/// Gets the current 'vault' information.
		/// </summary>
		public BCSVault VaultDetails
		{
			get
			{
				var scriptObjects = ScriptObjects;
				return scriptObjects != null ? scriptObjects.Vault : null;
			}
		}

		/// <summary>
		/// Gets the 'batch operation' object.
		/// </summary>
		public BCSBatchOperation BatchOperation
		{
			get
			{
				var services = _hostServices;
				// When there are no host services and nothing is cached, null is returned; when
				// the service id is missing, null is returned without caching, so the lookup is
				// tried again on the next access.
				if (_batchOperation == null || _batchOperation.IsDisposed)
				{
					if (services != null)
					{
						if (! services.ContainsKey(BCSBatchOperation.ServiceId))
						{
							return null;
						}
						_batchOperation = new BCSBatchOperation(services);
						_objectTracer.Add(_batchOperation);
					}
				}
				return _batchOperation;
			}
		}

		/// <summary>
		/// Gets the 'import details'.
		/// </summary>
		public QualeRexOperation ImportDetails
		{
			get
			{
				var services = _hostServices;
				if (_importDetails == null || _importDetails.IsDisposed)
				{
					if (services != null)
					{
						if (!services.ContainsKey(QualeRexOperation.ServiceId))
						{
							return null;
						}
						_importDetails = new QualeRexOperation(services);
						_objectTracer.Add(_importDetails);
					}
				}
				return _importDetails;
			}
		}

		/// <summary>
		/// Gets the 'script objects'.
		/// </summary>
		public BCSMetadata ScriptObjects
		{
			get
			{
				var services = _hostServices;
				// Follows the same lazy pattern as BatchOperation: it is created once per disposal
				// cycle and registered with the host tracer.
				if (_scriptObjects == null || _scriptObjects.IsDisposed)
				{
					if (services != null)
					{
						if (!services.ContainsKey(BCSMetadata.ServiceId))
						{
							return null;
						}
						_scriptObjects = new BCSMetadata(services);
						_objectTracer.Add(_scriptObjects);
					}
				}
				return _scriptObjects;
			}
		}

		#endregion
	}
}
