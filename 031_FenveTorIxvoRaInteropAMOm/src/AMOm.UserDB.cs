/*
 * Declares the user database's interface: users and groups can be created, fetched and deleted,
 * accounts, work lists and full names can be mapped onto each other, and bulk user information and
 * SQL results come back as VARIANT objects.
 */
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
    // Rebuilt from its implementer UserManager (036): the user database the vault server creates by ProgId.
    public partial interface IICUserDB6
    {
        IICUsers Users { get; }
        IICGroups Groups { get; }
        IICUser CreateUser([In, MarshalAs(UnmanagedType.BStr)] string WorkList);
        /// <summary>
        /// WorkListOrID is a VARIANT by ref, so one local object can hold either a work-list string
        /// or an ID; DeleteUser, GetGroup and DeleteGroup take their key the same way.
        /// </summary>
        IICUser GetUser([In, MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);
        void DeleteUser([In, MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);
        IICGroup CreateGroup([In, MarshalAs(UnmanagedType.BStr)] string Name);
        IICGroup GetGroup([In, MarshalAs(UnmanagedType.Struct)] ref object NameOrID);
        void DeleteGroup([In, MarshalAs(UnmanagedType.Struct)] ref object NameOrID);
        string GetWorkList([In, MarshalAs(UnmanagedType.BStr)] string Account);
        string GetCreateWorkList([In, MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In, MarshalAs(UnmanagedType.BStr)] string Account);
        string GetUserAccount([In, MarshalAs(UnmanagedType.BStr)] string WorkList);
        string GetUserFullName([In, MarshalAs(UnmanagedType.BStr)] string WorkList);
        object GetUsersInfo([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] bool Active = true);
        object GetUsersInfoEx([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] int Flags = 0);
        /// <summary>
        /// FieldsInfo is In and Out, so the callee can write back to the caller's variable;
        /// Parameters and FieldsInfo are both marked Optional.
        /// </summary>
        object ExecSQL([In, MarshalAs(UnmanagedType.BStr)] string Query, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Parameters, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object FieldsInfo);
        object GetUserGroupNames([In, MarshalAs(UnmanagedType.BStr)] string WorkList, [In] bool IncludeIndirect = true);
        object GroupNames { get; }
        ICUDB_OBJECT_TYPE ValidateObjectName([In, MarshalAs(UnmanagedType.BStr)] string ObjectName);
        object UsersOrGroupsToUserNames([In, MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroups, [In] bool IncludeIndirect, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object FromUserNames);
    }
}
