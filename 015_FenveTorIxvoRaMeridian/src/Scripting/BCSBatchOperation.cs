/*
 * Wraps the batch-operation service from a BCServiceProvider so scripts can drive a batch. Scripts
 * can abort it, fail or report on the current item, read its position and counters, and get or set
 * named arguments. The public constructor first resolves the service and attaches a fresh
 * ComTracer to the interceptor behind its proxy. The private constructor then narrows the object
 * to IASBatchOperation2 and reads that tracer back. Members reach the native object through
 * TheBatchOperation, and disposal hands the tracer's objects to DisposeObjects before the base
 * class cleans up.
 */
using FenveTor.IxvoRa.Interop.AMAutoSO;
using FenveTor.IxvoRa.Meridian.Client;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using As = FenveTor.IxvoRa.Interop.AMAutoSO;
using System.ComponentModel;
using System.Runtime.Remoting;

namespace FenveTor.IxvoRa.Meridian.Scripting
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Interfacing with Interop requires extensive use of multiple classes.")]
	public class BCSBatchOperation : DisposableObject
	{
		readonly IASBatchOperation2 _theBatchOperation;
		readonly IComTracer _objectTracer;
		/// <summary>
		/// Members that read the native object through this property get ThrowIfDisposed run before
		/// any call reaches it.
		/// </summary>
		internal IASBatchOperation2 TheBatchOperation
		{
			get
			{
				ThrowIfDisposed();
				return _theBatchOperation;
			}
		}

		/// <summary>
		/// The static helper runs before the base constructor because it is evaluated as the
		/// argument to this(...). A null services therefore throws ArgumentNullException before any
		/// wrapper state exists.
		/// </summary>
		public BCSBatchOperation(BCServiceProvider services)
			: this(getTracedComInstance(services))
		{
		}

		BCSBatchOperation(IASBatchOperation objectToWrap)
			: base(objectToWrap)
		{
			_theBatchOperation = Utils.QueryInterface<IASBatchOperation2>(objectToWrap);
			Arguments = new BatchArgumentCollection(this);

			// Reads back the tracer attached in getTracedComInstance from the interceptor behind
			// objectToWrap's proxy. The cast throws InvalidCastException if the real proxy is not
			// a ComInterceptor.
			_objectTracer = ((ComInterceptor)RemotingServices.GetRealProxy(objectToWrap)).ObjectTracer;
		}

		/// <summary>
		/// Key used to look the service up in the provider: the GUID of the IASBatchOperation
		/// interface type.
		/// </summary>
		internal static readonly Guid ServiceId = typeof(IASBatchOperation).GUID;

		static IASBatchOperation getTracedComInstance(BCServiceProvider services)
		{
			if (services == null)
				throw new ArgumentNullException("services");

			var theService = services[ServiceId];
			((ComInterceptor)RemotingServices.GetRealProxy(theService)).ObjectTracer = new ComTracer();

			return Utils.QueryInterface<IASBatchOperation>(theService);
		}

		protected override void OnDispose()
		{
			// The tracer's objects are disposed before base.OnDispose runs.
			_objectTracer.DisposeObjects();
			base.OnDispose();
		}

		public void Abort()
		{
			Abort(null);
		}

		public void Abort(string message)
		{
			TheBatchOperation.Abort(message);
		}

		public void AddDocumentToBatch(string objectID)
		{
			TheBatchOperation.AddDocumentToBatch(objectID);
		}

		public int BatchIndex
		{
			get
			{
				return TheBatchOperation.BatchIndex;
			}
		}

		public int BatchSize
		{
			get
			{
				return TheBatchOperation.BatchSize;
			}
		}

		public int CountFailed
		{
			get
			{
				return TheBatchOperation.CountFailed;
			}
		}

		public int CountSucceeded
		{
			get
			{
				return TheBatchOperation.CountSucceeded;
			}
		}

		public void FailCurrent()
		{
			FailCurrent(null);
		}

		public void FailCurrent(string message)
		{
			TheBatchOperation.FailCurrent(message);
		}

		public bool IsFirstInBatch
		{
			get
			{
				return TheBatchOperation.IsFirstInBatch;
			}
		}

		public bool IsLastInBatch
		{
			get { return TheBatchOperation.IsLastInBatch; }
		}

		public void PrintDetails(string message)
		{
			TheBatchOperation.PrintDetails(message);
		}

		public object this[string name]
		{
			get
			{
				return TheBatchOperation.get_Argument(name);
			}
			set
			{
				// The setter's implicit value is passed by ref, as the native set_Argument takes
				// it.
				TheBatchOperation.set_Argument(name, ref value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Obsolete("This property is deprecated. Use the \"Arguments\" property.", true)]
		public object Argument
		{
			// Obsolete with error set blocks compile-time use, so these bodies only matter to
			// late-bound callers, who get NotSupportedException.
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public BatchArgumentCollection Arguments
		{
			get;
			private set;
		}

		/// <summary>
		/// Forwards to the owning batch's indexer, so Arguments[name] and batch[name] reach the
		/// same native get_Argument and set_Argument after the same disposal check.
		/// </summary>
		public sealed class BatchArgumentCollection
		{
			readonly BCSBatchOperation _batch;

			internal BatchArgumentCollection(BCSBatchOperation batch)
			{
				if (batch == null)
					throw new ArgumentNullException("batch");

				_batch = batch;
			}

			public object this[string name]
			{
				get
				{
					return _batch[name];
				}
				set
				{
					_batch[name] = value;
				}
			}
		}
	}
}
