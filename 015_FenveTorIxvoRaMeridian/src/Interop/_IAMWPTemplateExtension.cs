/*
 * Wraps a COM interface of before/after hooks on a work-package template: assigning documents,
 * changing state, and releasing or cancelling documents. Each Before member returns Abort by
 * reference, and the release and cancel hooks also return ReAssign that way. The After members
 * only receive values. Member order fixes the vtable slots, so it must not change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace FenveTor.IxvoRa.Meridian.Interop
{
	[ComImport]
	[Guid("FFEFF5EF-CFE7-11D3-A4C1-00E0291B82AD")]
	internal interface _IAMWPTemplateExtension
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743808)]
		void BeforeAssignToWP([In][MarshalAs(UnmanagedType.IDispatch)] object lpAMDocument, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743809)]
		void AfterAssignToWP([In][MarshalAs(UnmanagedType.IDispatch)] object lpAMDocument);

		/// <summary>
		/// The transition is typed only as IDispatch, so its properties must be read through late
		/// binding.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743810)]
		void BeforeChangeState([In][MarshalAs(UnmanagedType.IDispatch)] object lpWPTransition, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743811)]
		void AfterChangeState([In][MarshalAs(UnmanagedType.IDispatch)] object lpWPTransition);

		/// <summary>
		/// ReAssign is in/out here, while AfterReleaseDocument gets it by value, so only this call
		/// can change it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743812)]
		void BeforeReleaseDocument([In][MarshalAs(UnmanagedType.IDispatch)] object lpAMDocument, [In][Out] ref bool ReAssign, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743813)]
		void AfterReleaseDocument([In][MarshalAs(UnmanagedType.IDispatch)] object lpAMDocument, [In] bool ReAssign);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743814)]
		void BeforeCancelDocument([In][MarshalAs(UnmanagedType.IDispatch)] object lpAMDocument, [In][Out] ref bool ReAssign, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743815)]
		void AfterCancelDocument([In][MarshalAs(UnmanagedType.IDispatch)] object lpAMDocument, [In] bool ReAssign);
	}
}
