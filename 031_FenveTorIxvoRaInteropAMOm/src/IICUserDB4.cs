/*
 * Adds GetUserGroupNames and ValidateObjectName on top of the IICUserDB3 members. Those inherited
 * members are all redeclared with new, in their original order, so they keep their vtable slots
 * ahead of the two additions. As in the earlier interfaces, every member is InternalCall and goes
 * through COM interop: strings become BSTRs, object results come back as VARIANTs, and the runtime
 * forwards each call to the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
	/// <summary>
	/// This is a fourth interface ID, so code that needs the two new members must obtain this
	/// interface from the COM object. The inherited members can also be called through it.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("5A085CB8-DF8A-47BE-B1E8-694A807E14E1")]
	public interface IICUserDB4 : IICUserDB3
	{
		[DispId(1610743808)]
		new IICUsers Users
		{
			[DispId(1610743808)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1610743809)]
		new IICGroups Groups
		{
			[DispId(1610743809)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1610743810)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new IICUser CreateUser([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

		[DispId(1610743811)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new IICUser GetUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

		[DispId(1610743812)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void DeleteUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

		[DispId(1610743813)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new IICGroup CreateGroup([In][MarshalAs(UnmanagedType.BStr)] string Name);

		[DispId(1610743814)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new IICGroup GetGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

		[DispId(1610743815)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void DeleteGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

		[DispId(1610743816)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetWorkList([In][MarshalAs(UnmanagedType.BStr)] string Account);

		[DispId(1610743817)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetCreateWorkList([In][MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In][MarshalAs(UnmanagedType.BStr)] string Account);

		[DispId(1610743818)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetUserAccount([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

		[DispId(1610743819)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetUserFullName([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

		[DispId(1610743820)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		new object GetUsersInfo([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] bool Active = true);

		[DispId(1610809344)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		new object GetUsersInfoEx([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] int Flags = 0);

		/// <summary>
		/// ExecSQL keeps the DispId it has in IICUserDB3 and stays before the two new members, so
		/// existing dispatch and vtable positions are unchanged.
		/// </summary>
		[DispId(1610874880)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		new object ExecSQL([In][MarshalAs(UnmanagedType.BStr)] string Query, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Parameters, [In][Out][MarshalAs(UnmanagedType.Struct)][Optional] ref object FieldsInfo);

		/// <summary>
		/// Returns a VARIANT. IncludeIndirect crosses as a VARIANT_BOOL and is true when the caller
		/// leaves it out, a default that C# compiles into the call site.
		/// </summary>
		[DispId(1610940416)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetUserGroupNames([In][MarshalAs(UnmanagedType.BStr)] string WorkList, [In] bool IncludeIndirect = true);

		/// <summary>
		/// The enum comes back as its underlying integer value, so a value from the native side
		/// that has no named member still arrives unchanged.
		/// </summary>
		[DispId(1610940418)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		ICUDB_OBJECT_TYPE ValidateObjectName([In][MarshalAs(UnmanagedType.BStr)] string ObjectName);
	}
}
