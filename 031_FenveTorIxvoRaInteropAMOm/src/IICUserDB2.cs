/*
 * Declares the managed view of a dual COM interface for reading and editing user and group
 * records, so .NET code can call a native object through COM interop. Every member is
 * InternalCall, so the runtime forwards each call to the COM object. On the way it converts
 * strings to BSTRs, object values to VARIANTs, and interface results to runtime-callable wrappers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
	/// <summary>
	/// ComImport plus the Guid makes this the interface ID used in QueryInterface when a COM object
	/// is cast to IICUserDB2. The dual flag lets the same members be reached both through the
	/// vtable and by DispId through IDispatch.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("B86C5427-E37C-4ECC-93BF-BE3814FB3020")]
	public interface IICUserDB2 : IICUserDB
	{
		/// <summary>
		/// Declaration order fixes the vtable slots used by early-bound calls, so reordering or
		/// inserting members here shifts every later slot.
		/// </summary>
		[DispId(1610743808)]
		IICUsers Users
		{
			[DispId(1610743808)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1610743809)]
		IICGroups Groups
		{
			[DispId(1610743809)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1610743810)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IICUser CreateUser([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

		/// <summary>
		/// The key arrives as a VARIANT, so any value convertible to one can be passed. Because it
		/// is marked [In] only, changes the callee makes to it are not copied back into the
		/// caller's variable.
		/// </summary>
		[DispId(1610743811)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IICUser GetUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

		[DispId(1610743812)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void DeleteUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

		[DispId(1610743813)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IICGroup CreateGroup([In][MarshalAs(UnmanagedType.BStr)] string Name);

		[DispId(1610743814)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IICGroup GetGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

		[DispId(1610743815)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void DeleteGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

		[DispId(1610743816)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetWorkList([In][MarshalAs(UnmanagedType.BStr)] string Account);

		[DispId(1610743817)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCreateWorkList([In][MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In][MarshalAs(UnmanagedType.BStr)] string Account);

		[DispId(1610743818)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUserAccount([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

		[DispId(1610743819)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUserFullName([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

		/// <summary>
		/// Leaving out UsersOrGroupID sends the missing-argument marker. Active crosses as a
		/// VARIANT_BOOL, and callers that skip it get true compiled into the call.
		/// </summary>
		[DispId(1610743820)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetUsersInfo([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] bool Active = true);

		[DispId(1610809344)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetUsersInfoEx([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] int Flags = 0);
	}
}
