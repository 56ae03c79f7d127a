/*
 * Wraps the import host service from a BCServiceProvider for managed callers. The public
 * constructor looks the service up by the IAMImportHost GUID, attaches a new ComTracer to its
 * interception proxy and hands the IAMImportHost to the base class. The private constructor then
 * takes the IAMImportHost2 view and keeps that tracer. Property access goes through TheImportHost,
 * which throws once the object is disposed. Disposing makes the tracer dispose the COM objects it
 * tracked.
 */
using System;
using System.Runtime.Remoting;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Helpers;
using FenveTor.IxvoRa.Meridian.Interop;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
	public class QualeRexOperation : DisposableObject
	{
		internal static readonly Guid ServiceId = typeof(IAMImportHost).GUID;

		private readonly IAMImportHost2 _theImportHost;
		private readonly IComTracer _objectTracer;

		internal IAMImportHost2 TheImportHost
		{
			get
			{
				ThrowIfDisposed();
				return _theImportHost;
			}
		}

		public QualeRexOperation(BCServiceProvider services)
			: this(getTracedComInstance(services))
		{
		}

		private QualeRexOperation(IAMImportHost objectToWrap)
			: base(objectToWrap)
		{
			_theImportHost = objectToWrap.QueryInterface<IAMImportHost2>();
			// Reads back the tracer attached in getTracedComInstance, so OnDispose can dispose the
			// objects it tracked.
			_objectTracer = ((ComInterceptor)RemotingServices.GetRealProxy(objectToWrap)).ObjectTracer;
		}

		private static IAMImportHost getTracedComInstance(BCServiceProvider services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}

			// The service is looked up by the GUID of the IAMImportHost interface type.
			object theServiceProvider = services[ServiceId];
			((ComInterceptor)RemotingServices.GetRealProxy(theServiceProvider)).ObjectTracer = new ComTracer();
			return theServiceProvider.QueryInterface<IAMImportHost>();
		}

		protected override void OnDispose()
		{
			// The tracked COM objects are disposed before the base class disposes the wrapped
			// object.
			_objectTracer.DisposeObjects();
			base.OnDispose();
		}

		#region Properties
		public string File
		{
			get { return TheImportHost.File; }
			set { TheImportHost.File = value; }
		}

		public string TemplateID
		{
			get { return TheImportHost.TemplateID; }
			set { TheImportHost.TemplateID = value; }
		}

		public ImportFlags Type
		{
			get { return (FenveTor.IxvoRa.Meridian.Client.ImportFlags)TheImportHost.Type; }
		}

		public ImportDetailsFlags Details
		{
			get { return (FenveTor.IxvoRa.Meridian.Client.ImportDetailsFlags)TheImportHost.Details; }
		}
		#endregion Properties
	}
}
