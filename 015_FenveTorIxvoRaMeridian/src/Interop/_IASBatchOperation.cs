/*
 * Wraps a COM interface describing one step of a batch. It exposes read-only size, index, first
 * and last flags, and success and failure counts, plus a string-keyed indexer for VARIANT values.
 * It also has calls to fail the current item, abort, or print details. Member order sets the
 * vtable slots, so it must not change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace FenveTor.IxvoRa.Meridian.Interop
{
	[Guid("05A65A33-FBCC-4FA2-920A-8E47327FAAD1")]
	[ComImport]
	internal interface _IASBatchOperation
	{
		[DispId(1610743808)]
		int BatchSize { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743808)] get; }

		[DispId(1610743809)]
		int BatchIndex { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743809)] get; }

		[DispId(1610743810)]
		bool IsFirstInBatch { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743810)] get; }

		[DispId(1610743811)]
		bool IsLastInBatch { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743811)] get; }

		[DispId(1610743812)]
		int CountSucceeded { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743812)] get; }

		[DispId(1610743813)]
		int CountFailed { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743813)] get; }

		/// <summary>
		/// Exposed to COM as Item. Both accessors share one DispId, and values cross as VARIANTs,
		/// so any VARIANT-compatible object can be passed under a name.
		/// </summary>
		[IndexerName("Item")]
		[DispId(1610743814)]
		object this[string Name]
		{
			[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)][DispId(1610743814)] get;
			[MethodImpl(MethodImplOptions.InternalCall)][DispId(1610743814)][param: In][param: MarshalAs(UnmanagedType.Struct)] set;
		}

		/// <summary>
		/// Message is optional here and in Abort, but required in PrintDetails.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743816)]
		void FailCurrent([In][MarshalAs(UnmanagedType.BStr)] string Message = "");

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743817)]
		void Abort([In][MarshalAs(UnmanagedType.BStr)] string Message = "");

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743818)]
		void PrintDetails([In][MarshalAs(UnmanagedType.BStr)] string Message);
	}
}
