/*
 * Declares a managed wrapper for a COM class identified by its GUID, so that constructing
 * ICUserDBHostClass asks COM to create the object, and every member call is routed by the runtime
 * into that object rather than into a managed body. No member has a body: each is extern with
 * InternalCall, and the MarshalAs attributes decide how values cross over, with strings as BSTRs,
 * object as VARIANTs and interface types as interface pointers. Public virtual members form the
 * class's own surface. The explicit implementations for IICUserDB2 through IICUserDB5 give each of
 * those interfaces its own entries for the same operations, reached only through a reference of
 * that interface type.
 */
namespace FenveTor.IxvoRa.Interop.AMOm;

using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[Guid("F545DFA3-142A-43F7-B0D0-DB37625DE9D8")]
[ClassInterface(ClassInterfaceType.None)]
[ComImport]
[TypeLibType(TypeLibTypeFlags.FCanCreate)]
public partial class ICUserDBHostClass : IICUserDB, ICUserDBHost, IICUserDB2, IICUserDB3, IICUserDB4, IICUserDB5
{
	/// <summary>
	/// The string is copied into a BSTR for the call, and the returned interface pointer is wrapped
	/// as IICUser. The method is not marked PreserveSig, so a failing HRESULT from the COM object
	/// is raised as an exception rather than returned. A successful call that hands back a null
	/// pointer gives null.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(1610743810)]
	[return: MarshalAs(UnmanagedType.Interface)]
	public virtual extern IICUser CreateUser([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	/// <summary>
	/// The argument travels as a VARIANT by reference, so it can hold whatever value type the COM
	/// object accepts. Because it is marked [In] only, the marshaler copies the value in and does
	/// not copy any change back into the caller's variable; ExecSQL's FieldsInfo differs in this.
	/// On members of COM-imported types, C# lets the caller drop the ref keyword, and the compiler
	/// then passes a temporary.
	/// </summary>
	[DispId(1610743811)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	public virtual extern IICUser GetUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

	/// <summary>
	/// Returns nothing, so failure is seen only as an exception raised from the COM object's
	/// HRESULT.
	/// </summary>
	[DispId(1610743812)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void DeleteUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	[DispId(1610743813)]
	public virtual extern IICGroup CreateGroup([In][MarshalAs(UnmanagedType.BStr)] string Name);

	/// <summary>
	/// The DispId values on the public members run consecutively, so a new public member needs its
	/// own id that does not clash with these.
	/// </summary>
	[DispId(1610743814)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	public virtual extern IICGroup GetGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(1610743815)]
	public virtual extern void DeleteGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

	/// <summary>
	/// The BSTR returned by the COM object is turned into a managed string and released by the
	/// marshaler. A null BSTR arrives as null, not as an empty string.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(1610743816)]
	[return: MarshalAs(UnmanagedType.BStr)]
	public virtual extern string GetWorkList([In][MarshalAs(UnmanagedType.BStr)] string Account);

	/// <summary>
	/// A managed object implementing IICWorkListNaming is handed to COM as an interface pointer, so
	/// its methods become callable from the COM side for as long as the COM object holds that
	/// pointer. GetCreateWorkList2 takes the same two inputs plus an out flag.
	/// </summary>
	[DispId(1610743817)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern string GetCreateWorkList([In][MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In][MarshalAs(UnmanagedType.BStr)] string Account);

	[DispId(1610743818)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern string GetUserAccount([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(1610743819)]
	[return: MarshalAs(UnmanagedType.BStr)]
	public virtual extern string GetUserFullName([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	/// <summary>
	/// When the first argument is left out, the compiler fills the [Optional] object parameter with
	/// Type.Missing, which reaches COM as a VARIANT marked as a missing parameter. Active defaults
	/// to true and, on a COM interop method, is marshaled as a VARIANT_BOOL. A VARIANT result
	/// holding a SAFEARRAY comes back as a managed array, and other variant types come back as the
	/// matching boxed value.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(1610743820)]
	[return: MarshalAs(UnmanagedType.Struct)]
	public virtual extern object GetUsersInfo([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] bool Active = true);

	/// <summary>
	/// Users has no public counterpart on this class. To read it, cast the instance to IICUserDB2
	/// or a later interface. The cast makes the runtime query the COM object for that interface,
	/// and it throws InvalidCastException if the object does not support it.
	/// </summary>
	extern IICUsers IICUserDB2.Users
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	extern IICGroups IICUserDB2.Groups
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	/// <summary>
	/// The IICUserDB2 block mirrors the public members with the same marshaling. A call made
	/// through an IICUserDB2 reference goes through that interface's own entry, not through the
	/// public virtual method. These entries carry no DispId, so a change to the public members'
	/// attributes does not reach them, and a change to a signature must be repeated in every block.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICUser IICUserDB2.CreateUser([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICUser IICUserDB2.GetUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IICUserDB2.DeleteUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICGroup IICUserDB2.CreateGroup([In][MarshalAs(UnmanagedType.BStr)] string Name);

	[return: MarshalAs(UnmanagedType.Interface)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern IICGroup IICUserDB2.GetGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IICUserDB2.DeleteGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB2.GetWorkList([In][MarshalAs(UnmanagedType.BStr)] string Account);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB2.GetCreateWorkList([In][MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In][MarshalAs(UnmanagedType.BStr)] string Account);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB2.GetUserAccount([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB2.GetUserFullName([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[return: MarshalAs(UnmanagedType.Struct)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern object IICUserDB2.GetUsersInfo([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] bool Active = true);

	/// <summary>
	/// Flags is a plain 32-bit integer that defaults to 0. Otherwise it matches GetUsersInfo,
	/// including the missing-value handling of the optional VARIANT.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	public virtual extern object GetUsersInfoEx([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] int Flags = 0);

	/// <summary>
	/// The IICUserDB3 block repeats the IICUserDB2 members and adds GetUsersInfoEx, so each
	/// interface block is a superset of the one before it.
	/// </summary>
	extern IICUsers IICUserDB3.Users
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	extern IICGroups IICUserDB3.Groups
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICUser IICUserDB3.CreateUser([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICUser IICUserDB3.GetUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IICUserDB3.DeleteUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICGroup IICUserDB3.CreateGroup([In][MarshalAs(UnmanagedType.BStr)] string Name);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICGroup IICUserDB3.GetGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IICUserDB3.DeleteGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB3.GetWorkList([In][MarshalAs(UnmanagedType.BStr)] string Account);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB3.GetCreateWorkList([In][MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In][MarshalAs(UnmanagedType.BStr)] string Account);

	[return: MarshalAs(UnmanagedType.BStr)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern string IICUserDB3.GetUserAccount([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB3.GetUserFullName([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	extern object IICUserDB3.GetUsersInfo([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] bool Active = true);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	extern object IICUserDB3.GetUsersInfoEx([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] int Flags = 0);

	/// <summary>
	/// Query goes across as a BSTR. Parameters is in-only, like the other optional VARIANTs.
	/// FieldsInfo is marked both [In] and [Out], so whatever the COM object writes into it replaces
	/// the caller's variable after the call returns. Leaving either optional argument out passes
	/// Type.Missing in its place.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	public virtual extern object ExecSQL([In][MarshalAs(UnmanagedType.BStr)] string Query, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Parameters, [In][Optional][Out][MarshalAs(UnmanagedType.Struct)] ref object FieldsInfo);

	/// <summary>
	/// The IICUserDB4 block repeats all IICUserDB3 members, ExecSQL included.
	/// </summary>
	extern IICUsers IICUserDB4.Users
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	extern IICGroups IICUserDB4.Groups
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICUser IICUserDB4.CreateUser([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICUser IICUserDB4.GetUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IICUserDB4.DeleteUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

	[return: MarshalAs(UnmanagedType.Interface)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern IICGroup IICUserDB4.CreateGroup([In][MarshalAs(UnmanagedType.BStr)] string Name);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICGroup IICUserDB4.GetGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IICUserDB4.DeleteGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

	[return: MarshalAs(UnmanagedType.BStr)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern string IICUserDB4.GetWorkList([In][MarshalAs(UnmanagedType.BStr)] string Account);

	[return: MarshalAs(UnmanagedType.BStr)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern string IICUserDB4.GetCreateWorkList([In][MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In][MarshalAs(UnmanagedType.BStr)] string Account);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB4.GetUserAccount([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB4.GetUserFullName([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	extern object IICUserDB4.GetUsersInfo([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] bool Active = true);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	extern object IICUserDB4.GetUsersInfoEx([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] int Flags = 0);

	[return: MarshalAs(UnmanagedType.Struct)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern object IICUserDB4.ExecSQL([In][MarshalAs(UnmanagedType.BStr)] string Query, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Parameters, [In][Optional][Out][MarshalAs(UnmanagedType.Struct)] ref object FieldsInfo);

	/// <summary>
	/// IncludeIndirect defaults to true and crosses as a VARIANT_BOOL. The result is a VARIANT, so
	/// its managed type depends on what the COM object puts into it.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	public virtual extern object GetUserGroupNames([In][MarshalAs(UnmanagedType.BStr)] string WorkList, [In] bool IncludeIndirect = true);

	/// <summary>
	/// The enum result carries no MarshalAs, so it crosses as its underlying integer. A value that
	/// matches no defined member still arrives unchanged, cast to the enum type, and callers cannot
	/// assume it is one of the named values.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern ICUDB_OBJECT_TYPE ValidateObjectName([In][MarshalAs(UnmanagedType.BStr)] string ObjectName);

	/// <summary>
	/// The IICUserDB5 block is the widest set. It adds GetUserGroupNames, GroupNames and
	/// ValidateObjectName to the members of IICUserDB4.
	/// </summary>
	extern IICUsers IICUserDB5.Users
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	extern IICGroups IICUserDB5.Groups
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICUser IICUserDB5.CreateUser([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICUser IICUserDB5.GetUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IICUserDB5.DeleteUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICGroup IICUserDB5.CreateGroup([In][MarshalAs(UnmanagedType.BStr)] string Name);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern IICGroup IICUserDB5.GetGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IICUserDB5.DeleteGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);

	[return: MarshalAs(UnmanagedType.BStr)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern string IICUserDB5.GetWorkList([In][MarshalAs(UnmanagedType.BStr)] string Account);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB5.GetCreateWorkList([In][MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In][MarshalAs(UnmanagedType.BStr)] string Account);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB5.GetUserAccount([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string IICUserDB5.GetUserFullName([In][MarshalAs(UnmanagedType.BStr)] string WorkList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	extern object IICUserDB5.GetUsersInfo([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] bool Active = true);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	extern object IICUserDB5.GetUsersInfoEx([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] int Flags = 0);

	[return: MarshalAs(UnmanagedType.Struct)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern object IICUserDB5.ExecSQL([In][MarshalAs(UnmanagedType.BStr)] string Query, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Parameters, [In][Optional][Out][MarshalAs(UnmanagedType.Struct)] ref object FieldsInfo);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	extern object IICUserDB5.GetUserGroupNames([In][MarshalAs(UnmanagedType.BStr)] string WorkList, [In] bool IncludeIndirect = true);

	/// <summary>
	/// GroupNames exists only on IICUserDB5 and has no public member on the class, so it can be
	/// read only after casting to that interface.
	/// </summary>
	extern object IICUserDB5.GroupNames
	{
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern ICUDB_OBJECT_TYPE IICUserDB5.ValidateObjectName([In][MarshalAs(UnmanagedType.BStr)] string ObjectName);

	/// <summary>
	/// Only the public form exists here, with no explicit interface counterpart. UserLocked is an
	/// out parameter, so the caller must pass a variable, and on return it holds whatever the COM
	/// object set, marshaled from a VARIANT_BOOL. If the call throws because of a failing HRESULT,
	/// that value should not be relied on.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	public virtual extern string GetCreateWorkList2([In][MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In][MarshalAs(UnmanagedType.BStr)] string Account, out bool UserLocked);
}
