/*
 * Wraps a COM interface of paired hooks around user-role changes and the inherit-from-parent
 * setting, plus the opening and closing of role assignment. Calls reach the COM object by vtable
 * slot, so the members must stay in this order. The DispIds rise by one per member for late-bound
 * callers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace FenveTor.IxvoRa.Meridian.Interop
{
	[ComImport]
	[Guid("F17E5BEB-48A8-4785-A3C9-8198419D6ADE")]
	internal interface _IAMSecurityExtension
	{
		/// <summary>
		/// Abort is passed by reference, so a value the implementation writes is visible to the
		/// caller after return; strings cross as BSTRs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743808)]
		void BeforeAddUserRole([In][MarshalAs(UnmanagedType.BStr)] string UserOrUsergroup, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMUserRole UserRole, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743809)]
		void AfterAddUserRole([In][MarshalAs(UnmanagedType.BStr)] string UserOrUsergroup, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMUserRole UserRole);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743810)]
		void BeforeRemoveUserRole([In][MarshalAs(UnmanagedType.BStr)] string UserOrUsergroup, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMUserRole UserRole, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743811)]
		void AfterRemoveUserRole([In][MarshalAs(UnmanagedType.BStr)] string UserOrUsergroup, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMUserRole UserRole);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743812)]
		void BeforeSetInheritFromParent([In] bool InheritFromParent, [In][Out] ref bool Abort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743813)]
		void AfterSetInheritFromParent([In] bool InheritFromParent);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743814)]
		void OpenAssignRoles([In][Out] ref bool Abort);

		/// <summary>
		/// Canceled is input only; Abort is the one value this call can pass back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743815)]
		void CloseAssignRoles([In] bool Canceled, [In][Out] ref bool Abort);
	}
}
