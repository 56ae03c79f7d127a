/*
 * Answers the host's COM behavior-registration calls for an extension. Registration looks up the
 * meta store entry named after this class's type and creates a standard behavior entry when none
 * exists. It then wraps the entry in a BCComRef, stamps this class's COM GUID and the behavior
 * flag on it, and passes it to OnRegisterExtension. The status query and unregistration reuse the
 * same lookup. If the extension implements IBCExtensionBehavior, it decides the status and is told
 * about unregistration, after which the entry is removed from the environment's UI extension
 * references. Each call routes its COM objects through a ComTracer whose lifetime ends with that
 * call.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Helpers;
using FenveTor.IxvoRa.Meridian.Interop;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("8D62AC92-91A1-453F-BCBE-FBB4285F1FAA")]
	public class BCExtensionBehaviorSink : BCExtensionSink, _IAMRegisterBehavior2, _IAMRegisterBehavior
	{
		private readonly string _traceId;

		public BCExtensionBehaviorSink(IBCExtension extension)
			: base(extension)
		{
			_traceId = "[" + GetType().FullName + "] ";
		}

		#region Implementation of _IAMRegisterBehavior2

		void _IAMRegisterBehavior2.RegisterSystemBehaviors(AMSection section)
		{
			if (section == null)
			{
				throw new ArgumentNullException("section");
			}

			using (var tracer = new ComTracer())
			{
				// The section is taken again through a traced instance, so the COM objects reached
				// from it are tracked by this call's tracer.
				var rmsSection = (AMSection)getTracedComInstance(section, typeof(AMSection), tracer, true);
				var docRepository = ((DAMSection)rmsSection).SectionHost.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository>();
				var metaStore = ((DAMSection)rmsSection).MetaStore.QueryInterface<IAMMetaStore2>();

				//first try to get exist instance from metastore
				AMComRef extension = GetExtension(metaStore);

				//if not found, create new one
				if (extension == null)
				{
					// Creates the entry under the same type name that GetExtension looks up.
					extension = metaStore.StandardBehavior(this.GetType().Name);
				}

				using (var repository = new BCRepository(docRepository, tracer, false))
				{
					var comRef = repository.GetWrapper<BCComRef>(extension);

					//now call implementation for modify it
					comRef.CLSID = GetType().GUID.ToString("B");
					// OR keeps any flags already on an existing entry and only adds the behavior
					// flag.
					comRef.Flags |= ComRefFlags.COMREF_ISBEHAVIOR;
					OnRegisterExtension(comRef);
				}
			}
		}

		int _IAMRegisterBehavior2.this[AMSection section]
		{
			get
			{
				if (section == null)
				{
					throw new ArgumentNullException("section");
				}

				// Stays NotRegistered when no entry exists for this type name; in that case the
				// extension is not consulted.
				var result = RegistrationStatus.NotRegistered;

				using (var tracer = new ComTracer())
				{
					var rmsSection = (AMSection)getTracedComInstance(section, typeof(AMSection), tracer, true);
					var documentRepository = ((DAMSection)rmsSection).SectionHost.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository>();
					var metaStore = ((DAMSection)rmsSection).MetaStore.QueryInterface<IAMMetaStore2>();
					AMComRef extension = GetExtension(metaStore);
					if (extension != null)
					{
						using (var repository = new BCRepository(documentRepository, tracer, false))
						{
							var comRef = repository.GetWrapper<BCComRef>(extension);
							result = OnGetExtensionRegistrationStatus(comRef);
						}
					}
				}
				// The COM indexer is typed int, so the enum is returned as its integer value.
				return (int)result;
			}
		}

		void _IAMRegisterBehavior2.UnregisterSystemBehaviors(AMSection section)
		{
			using (var tracer = new ComTracer())
			{
				var rmsSection = (AMSection)getTracedComInstance(section, typeof(AMSection), tracer, true);
				var metaStore = ((DAMSection)rmsSection).MetaStore.QueryInterface<IAMMetaStore2>();
				AMComRef extension = GetExtension(metaStore);
				if (extension != null)
				{
					using (var repository = new BCRepository(((DAMSection)rmsSection).SectionHost.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository>(), tracer, false))
					{
						var comRef = repository.GetWrapper<BCComRef>(extension);
						// The extension is notified before its reference is removed, so it can
						// still read the entry during the callback.
						OnUnregisterExtension(comRef);
						repository.Environment.UIExtensionRefs.Remove(comRef.ID);
					}
				}
			}
		}

		#endregion

		#region Implementation of _IAMRegisterBehavior

		void _IAMRegisterBehavior.RegisterSystemBehaviors(AMSection section)
		{
			((_IAMRegisterBehavior2)this).RegisterSystemBehaviors(section);
		}

		#endregion

		protected void OnUnregisterExtension(BCComRef extensionRef)
		{
			if (extensionRef == null)
			{
				throw new ArgumentNullException("extensionRef");
			}

			var environment = extensionRef.Repository.Environment;

			var extensionBehavior = Extension as IBCExtensionBehavior;
			if (extensionBehavior != null)
			{
				extensionBehavior.OnExtensionUnregister(environment, extensionRef);
			}
		}

		protected RegistrationStatus OnGetExtensionRegistrationStatus(BCComRef extensionRef)
		{
			if (extensionRef == null)
			{
				throw new ArgumentNullException("extensionRef");
			}

			var environment = extensionRef.Repository.Environment;

			var extensionBehavior = Extension as IBCExtensionBehavior;
			// An extension that does not implement IBCExtensionBehavior counts as Registered
			// whenever an entry exists.
			return (extensionBehavior == null) ? RegistrationStatus.Registered : extensionBehavior.OnGetExtensionRegistrationStatus(environment, extensionRef);
		}

		private AMComRef GetExtension(IAMMetaStore metaStore)
		{
			// Null means no entry was found. A KeyNotFoundException, or a MeridianException
			// wrapping a COMException with this one error code, is swallowed and leaves null. A
			// MeridianException with no COM inner exception, or with any other code, is rethrown
			// with its stack intact.
			AMComRef extension = null;
			try
			{
				extension = metaStore.GetUIExtensionWithName(this.GetType().Name);
			}
			catch (System.Collections.Generic.KeyNotFoundException)
			{
			}
			catch (MeridianException ex)
			{
				//check is it not found or any other exception
				var inner = ex.InnerException as COMException;
				if (inner == null || inner.ErrorCode != unchecked((int)0x8004105A))
				{
					throw;
				}
			}
			return extension;
		}

		#region Trace Switch

		private static readonly System.Diagnostics.BooleanSwitch TraceSwitch
			= BCTraceSwitchFactory.CreateInstance<BCExtensionSink>();

		#endregion Trace Switch
	}
}
