/*
 * Extends the user database interface with ExecSQL and repeats every IICUserDB2 member with new.
 * The runtime builds a COM interface's vtable only from the members declared in that interface, in
 * order, so the repeated members hold their slots ahead of ExecSQL. Their DispIds match the base
 * ones, so late-bound calls by DispId resolve the same way through either interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
	/// <summary>
	/// This interface has its own Guid, so casting a COM object to IICUserDB3 issues a separate
	/// QueryInterface. The cast throws InvalidCastException if the object does not provide this
	/// interface.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("218AF43E-E966-4C8D-9ED9-5120857285B0")]
	public interface IICUserDB3 : IICUserDB2
	{
		/// <summary>
		/// Keep the redeclared members in the same order and with the same signatures as
		/// IICUserDB2. Dropping or moving one would shift ExecSQL into the wrong vtable slot.
		/// </summary>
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
		/// Query goes as a BSTR and Parameters as an input-only VARIANT. FieldsInfo is [In][Out],
		/// so whatever the COM object writes there is copied back into the caller's variable after
		/// the call. The result is a VARIANT whose contents the callee decides.
		/// </summary>
		[DispId(1610874880)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ExecSQL([In][MarshalAs(UnmanagedType.BStr)] string Query, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Parameters, [In][Out][MarshalAs(UnmanagedType.Struct)][Optional] ref object FieldsInfo);
	}
}
