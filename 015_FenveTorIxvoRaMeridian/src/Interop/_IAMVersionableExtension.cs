/*
 * Wraps a COM interface of before/after hooks for working copies, version restores, work-package
 * assignment, release and discard. Each Before member takes Abort by reference, and the submit,
 * revoke, release and discard hooks also take ReAssign by reference. The matching After members
 * receive ReAssign by value only. Calls map to vtable slots, so the members must keep this order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace FenveTor.IxvoRa.Meridian.Interop
{
	[ComImport]
	[Guid("FFEFF5ED-CFE7-11D3-A4C1-00E0291B82AD")]
	internal interface _IAMVersionableExtension
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743808)]
		void BeforeCreateWorkingCopy([In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743809)]
		void AfterCreateWorkingCopy();

		/// <summary>
		/// ReAssign and Abort are both in/out, so the implementation can change either one and the
		/// caller reads the new values after the call returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743810)]
		void BeforeSubmitWorkingCopy([In][Out] ref bool ReAssign, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743811)]
		void AfterSubmitWorkingCopy([In] bool ReAssign);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743812)]
		void BeforeRevokeWorkingCopy([In][Out] ref bool ReAssign, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743813)]
		void AfterRevokeWorkingCopy([In] bool ReAssign);

		/// <summary>
		/// Version is typed only as an IDispatch object, so its members can be reached only through
		/// late binding or a cast to a known interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743814)]
		void BeforeRestoreVersion([In][MarshalAs(UnmanagedType.IDispatch)] object Version, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743815)]
		void AfterRestoreVersion([In][MarshalAs(UnmanagedType.IDispatch)] object Version);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743816)]
		void BeforeAssignToWP([In][MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743817)]
		void AfterAssignToWP([In][MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743818)]
		void BeforeRelease([In][MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In][Out] ref bool ReAssign, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743819)]
		void AfterRelease([In][MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In] bool ReAssign);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743820)]
		void BeforeDiscard([In][MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In][Out] ref bool ReAssign, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743821)]
		void AfterDiscard([In][MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In] bool ReAssign);
	}
}
