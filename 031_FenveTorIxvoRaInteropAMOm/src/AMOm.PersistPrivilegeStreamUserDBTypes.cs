/*
 * Declares the COM interop contracts that managed code uses to call unmanaged components:
 * initializers that hand a persistable object its context, metastore, section or object, a session
 * lock and unlock pair, sequential and seekable streams, privilege and check-type enumerations,
 * and dual interfaces over a user database, its user collection, its connection and work-list
 * naming. No member has a managed body. Each one is a runtime-implemented stub bound to a slot of
 * the native object's vtable, so declaration order inside an interface fixes the slot it calls.
 * Data crosses the boundary as BSTR strings, VARIANTs (object parameters marshaled as Struct),
 * interface pointers and plain integers.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	
	
	/// <summary>
	/// This interface derives from IUnknown only, so calls bind by slot order: GetClassID,
	/// InitializeContext, then the two getters. The DispId attributes play no part in those calls,
	/// and reordering members would call the wrong native method.
	/// </summary>
	[Guid("77CB6B14-B4AD-21D0-A75C-002018345407")]
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPersistAMContext
	{
		/// <summary>
		/// The native BSTR is copied into a managed string, and the marshaler then frees it, so
		/// callers never release it themselves.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetClassID();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		void InitializeContext([MarshalAs(UnmanagedType.Interface), In()] AMContext lpAMContext);
		
		[DispId(1610678274)]
		AMContext AMContext
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		
		[DispId(1610678275)]
		IAMObject AMObject
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	
	/// <summary>
	/// This follows the same slot layout as IPersistAMContext but has a single getter.
	/// InitializeMetaStore takes the store as an interface pointer, and AMMetaStore reads one back.
	/// </summary>
	[Guid("77CB6B0B-B4AD-11D0-A75C-002018345407")]
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPersistAMMetaStore
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetClassID();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		void InitializeMetaStore([MarshalAs(UnmanagedType.Interface), In()] AMMetaStore lpAMMetaStore);
		
		[DispId(1610678274)]
		AMMetaStore AMMetaStore
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	
	[Guid("68CB6CC9-B4AD-11D0-A75C-002018345407")]
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPersistAMObject
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetClassID();
		
		/// <summary>
		/// Unlike the other initializers, this one receives two interface pointers in one call: the
		/// owning section and the object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void InitializeObject([MarshalAs(UnmanagedType.Interface), In()] IAMSection lpAMSection, [MarshalAs(UnmanagedType.Interface), In()] IAMObject lpAMObject);

		[DispId(1610678274)]
		IAMObject AMObject
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	
	[Guid("68CB6CC8-B4AD-11D0-A75C-002018345407")]
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPersistAMSection
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetClassID();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		void InitializeSection([MarshalAs(UnmanagedType.Interface), In()] IAMSection lpAMSection);
		
		[DispId(1610678274)]
		IAMSection AMSection
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	
	/// <summary>
	/// The nonzero members are distinct bits, so 1 | 2 = 3 can carry both parent-ACL values.
	/// INHS_EMPTY (0) is the value with neither bit set.
	/// </summary>
	[Guid("67CB6CB3-B4AD-11D0-A75C-002018345407")]
	public enum INHS_FLAGS
	{
		INHS_EMPTY = 0,
		INHS_PARENTOBJECTACL = 1,
		INHS_PARENTSPECIALACL = 2
	}
	
	/// <summary>
	/// LockSession returns an ILocalSessionUnlock and writes a uint through pdwCookie. The only
	/// argument UnlockSession takes is a uint cookie of that type.
	/// </summary>
	[Guid("2CC481A1-5D2C-11D3-BC3A-008048C2A9C2")]
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ILocalSessionLock
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		ILocalSessionUnlock LockSession(out uint pdwCookie);
	}
	
	[Guid("2CC481A0-5D2C-11D3-BC3A-008048C2A9C2")]
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ILocalSessionUnlock
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void UnlockSession([In()] uint dwCookie);
	}
	
	/// <summary>
	/// This struct has one 64-bit signed field in sequential layout, which gives the 8-byte value
	/// that RemoteSeek takes by value as its move distance.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct LARGE_INTEGER
	{
		public long QuadPart;
	}
	
	[Guid("6E68F17F-C4E3-417A-80D9-C90228688C2C")]
	public enum LOOKUP_LIST_PRIVILEGES
	{
		LOOKUP_LIST_PRIVILEGE_EDIT = 1,
		LOOKUP_LIST_PRIVILEGE_ENTER_UNLISTED = 2
	}
	
	[Guid("3B83FF60-C111-48A6-ABAC-C272F61DBDF5")]
	public enum NAVIGATIONVIEW_PRIVILEGES
	{
		NAVIGATIONVIEW_PRIVILEGE_EXECUTE = 1
	}
	
	/// <summary>
	/// Each member equals n × 16777216 (2^24) for n from 0 to 14. For example,
	/// PRIVILEGE_GROUP_FOLDER = 3 × 16777216 = 50331648. The low 24 bits of every member are
	/// therefore zero, and value &gt;&gt; 24 gives n.
	/// </summary>
	[Guid("704E8DC5-0182-4A12-8EE6-02CF68BFA7FD")]
	public enum PRIVILEGE_GROUP
	{
		PRIVILEGE_GROUP_CUSTOM = 0,
		PRIVILEGE_GROUP_VAULT = 16777216,
		PRIVILEGE_GROUP_DOCUMENT = 33554432,
		PRIVILEGE_GROUP_FOLDER = 50331648,
		PRIVILEGE_GROUP_DOCUMENT_WORKFLOW = 67108864,
		PRIVILEGE_GROUP_SHARED_COLLECTION = 83886080,
		PRIVILEGE_GROUP_LOOKUP_LIST = 100663296,
		PRIVILEGE_GROUP_WORKAREA = 117440512,
		PRIVILEGE_GROUP_REPORT = 134217728,
		PRIVILEGE_GROUP_CONFIGURABLE_WORKFLOW = 150994944,
		PRIVILEGE_GROUP_NAVIGATIONVIEW = 167772160,
		PRIVILEGE_GROUP_PROJECT_WORKFLOW = 184549376,
		PRIVILEGE_GROUP_DOCUMENT2 = 201326592,
		PRIVILEGE_GROUP_MASTERMANAGEMENT = 218103808,
		PRIVILEGE_GROUP_DOCUMENT_REFERENCES = 234881024
	}
	
	/// <summary>
	/// The nonzero members are the separate bits 1, 2 and 4, so they can be OR'd together.
	/// PRIVILEGE_NAME_USE_ORIGINAL is 0 and adds no bit to a combination.
	/// </summary>
	[Guid("21528CFD-874E-4FD0-8D20-78941EA4C645")]
	public enum PRIVILEGE_FLAGS
	{
		PRIVILEGE_NAME_USE_ORIGINAL = 0,
		PRIVILEGE_NAME_USE_COMBINED = 1,
		PRIVILEGE_NAME_CHECK_DOCTYPE = 2,
		PRIVILEGE_NAME_CHECK_FOLDERTYPE = 4
	}
	
	[Guid("B2D94997-FA69-470F-86D5-14FF2F935175")]
	public enum PRIVILEGE_MODE
	{
		PRIVILEGE_MODE_NOTPROTECTED = 0,
		PRIVILEGE_MODE_PROTECTED = 1
	}
	
	[Guid("7C9C3D99-C429-4DC0-A065-5BACB0C4FDD5")]
	public enum PROJECT_WORKFLOW_PRIVILEGES
	{
		PROJECT_WORKFLOW_PRIVILEGE_REROUTE_WITHIN = 1
	}
	
	[Guid("24516F2A-35B1-41F4-BA82-6168AFA13336")]
	public enum PROPASSIGNMENT_CHECK_TYPE
	{
		CHECK_THIS_LEVEL = 0,
		CHECK_NEXT_NEW_LEVEL = 1
	}
	
	/// <summary>
	/// Members of this namespace take precedence over the using directives inside it. Unqualified
	/// ISequentialStream and IStream here therefore mean these declarations and not the ComTypes
	/// IStream.
	/// </summary>
	[Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISequentialStream
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoteRead(out byte pv, [In()] uint cb, out uint pcbRead);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoteWrite([In()] ref byte pv, [In()] uint cb, out uint pcbWritten);
	}
	
	/// <summary>
	/// COM interop does not lay out inherited members, so RemoteRead and RemoteWrite are declared
	/// again with new to fill the first two slots after IUnknown. Removing them would shift
	/// RemoteSeek and every later slot by two.
	/// </summary>
	[Guid("0000000C-0000-0000-C000-000000000046")]
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IStream : ISequentialStream
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void RemoteRead(out byte pv, [In()] uint cb, out uint pcbRead);

		[MethodImpl(MethodImplOptions.InternalCall)]
		new void RemoteWrite([In()] ref byte pv, [In()] uint cb, out uint pcbWritten);

		/// <summary>
		/// dlibMove is a signed offset and dwOrigin is passed as a raw uint. The new position comes
		/// back through plibNewPosition.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoteSeek([In()] LARGE_INTEGER dlibMove, [In()] uint dwOrigin, out ULARGE_INTEGER plibNewPosition);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetSize([In()] ULARGE_INTEGER libNewSize);

		/// <summary>
		/// Bytes move from this stream into pstm, and the counts actually read and written come
		/// back separately through the two out parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoteCopyTo([MarshalAs(UnmanagedType.Interface)][In()] IStream pstm, [In()] ULARGE_INTEGER cb, out ULARGE_INTEGER pcbRead, out ULARGE_INTEGER pcbWritten);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Commit([In()] uint grfCommitFlags);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Revert();

		[MethodImpl(MethodImplOptions.InternalCall)]
		void LockRegion([In()] ULARGE_INTEGER libOffset, [In()] ULARGE_INTEGER cb, [In()] uint dwLockType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void UnlockRegion([In()] ULARGE_INTEGER libOffset, [In()] ULARGE_INTEGER cb, [In()] uint dwLockType);

		/// <summary>
		/// STATSTG is fully qualified and comes from the ComTypes namespace, because this namespace
		/// declares no STATSTG of its own.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, [In()] uint grfStatFlag);

		/// <summary>
		/// Clone hands back a new interface pointer through an out parameter, which the runtime
		/// wraps in a fresh managed wrapper.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Clone([MarshalAs(UnmanagedType.Interface)] out IStream ppstm);
	}
	
	/// <summary>
	/// This is a dual interface. Count, rows, Fields, Filter and Refresh are declared again with
	/// new and their DispIds so that they keep their positions ahead of the indexer in the vtable.
	/// </summary>
	[Guid("425DC6D1-868C-4A77-AD5F-58B71E0DE5C1")]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IICUsers : IICCollection
	{
		[DispId(1610743808)]
		new int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743808)]
			get;
		}
		
		[DispId(1610743809)]
		new object rows
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(1610743809)]
			get;
		}
		
		[DispId(1610743810)]
		new object Fields
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(1610743810)]
			get;
		}
		
		[DispId(1610743811)]
		new string Filter
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1610743811)]
			get;
			// The setter receives a managed string, which the marshaler turns into a BSTR for the
			// duration of the call.
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In()]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743811)]
			set;
		}
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743813)]
		new void Refresh();
		
		/// <summary>
		/// IndexerName makes the indexer appear as a property named User to non-C# and late-bound
		/// callers. indx is passed as a VARIANT, so any boxed value is accepted at compile time.
		/// </summary>
		[DispId(1610809344)]
		[IndexerName("User")]
		IICUser this[[MarshalAs(UnmanagedType.Struct)][In()] object indx]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(1610809344)]
			get;
		}
	}
	
	/// <summary>
	/// Users and Groups return the collection interfaces. The Create, Get and Delete methods take a
	/// name as a BSTR or a VARIANT by reference.
	/// </summary>
	[Guid("7CDC96A8-1A2B-4053-89B5-ED7B1CA271B1")]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IICUserDB5 : IICUserDB4
	{
		[DispId(1610743808)]
		IICUsers Users
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743808)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		
		[DispId(1610743809)]
		IICGroups Groups
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743809)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610743810)]
		IICUser CreateUser([MarshalAs(UnmanagedType.BStr)][In()] string WorkList);
		
		/// <summary>
		/// Marked [In] with ref, the VARIANT goes out as a pointer, but changes the callee makes to
		/// it are not copied back into the caller's variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610743811)]
		IICUser GetUser([MarshalAs(UnmanagedType.Struct)][In()] ref object WorkListOrID);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743812)]
		void DeleteUser([MarshalAs(UnmanagedType.Struct)][In()] ref object WorkListOrID);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610743813)]
		IICGroup CreateGroup([MarshalAs(UnmanagedType.BStr)][In()] string Name);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743814)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IICGroup GetGroup([MarshalAs(UnmanagedType.Struct)][In()] ref object NameOrID);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743815)]
		void DeleteGroup([MarshalAs(UnmanagedType.Struct)][In()] ref object NameOrID);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743816)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetWorkList([MarshalAs(UnmanagedType.BStr)][In()] string Account);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743817)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCreateWorkList([MarshalAs(UnmanagedType.Interface)][In()] IICWorkListNaming WorkListNaming, [MarshalAs(UnmanagedType.BStr)][In()] string Account);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743818)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUserAccount([MarshalAs(UnmanagedType.BStr)][In()] string WorkList);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743819)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUserFullName([MarshalAs(UnmanagedType.BStr)][In()] string WorkList);
		
		/// <summary>
		/// When UsersOrGroupID is omitted in C#, Type.Missing is passed for it. Active crosses as a
		/// VARIANT_BOOL, and its default of true is compiled into each call site, so changing it
		/// requires recompiling callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743820)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetUsersInfo([MarshalAs(UnmanagedType.Struct)][In()][Optional()] ref object UsersOrGroupID, [In()] bool Active = true);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809344)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetUsersInfoEx([MarshalAs(UnmanagedType.Struct)][In()][Optional()] ref object UsersOrGroupID, [In()] int Flags = 0);
		
		
		/// <summary>
		/// Parameters is [In] only, while FieldsInfo is [In][Out], so whatever the callee writes
		/// into FieldsInfo is copied back to the caller's variable after the call. The query result
		/// is returned as a VARIANT.
		/// </summary>
		[DispId(1610874880)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ExecSQL([MarshalAs(UnmanagedType.BStr)][In()] string Query, [MarshalAs(UnmanagedType.Struct)][In()][Optional()] ref object Parameters, [MarshalAs(UnmanagedType.Struct)][In()][Out()][Optional()] ref object FieldsInfo);
		
		/// <summary>
		/// IncludeIndirect defaults to true, and that default is fixed into each caller at compile
		/// time.
		/// </summary>
		[DispId(1610940416)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object GetUserGroupNames([MarshalAs(UnmanagedType.BStr)][In()] string WorkList, [In()] bool IncludeIndirect = true);
		
		[DispId(1610940417)]
		object GroupNames
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610940417)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		
		[DispId(1610940418)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		ICUDB_OBJECT_TYPE ValidateObjectName([MarshalAs(UnmanagedType.BStr)][In()] string ObjectName);
		
		/// <summary>
		/// This method takes the same inputs as GetCreateWorkList and also reports UserLocked
		/// through an out bool, which is marshaled back as a VARIANT_BOOL.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(1611005952)]
		string GetCreateWorkList2([MarshalAs(UnmanagedType.Interface)][In()] IICWorkListNaming WorkListNaming, [MarshalAs(UnmanagedType.BStr)][In()] string Account, out bool UserLocked);
	}
	
	[Guid("88E1DC88-FB22-4CC1-8897-E197F0EBE34B")]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IICUserDBConnection
	{
		/// <summary>
		/// All four parameters have defaults, so Open() compiles with no arguments. Those default
		/// values are embedded in each calling assembly rather than read from here at run time.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743808)]
		void Open([In()] int UserDBOptions = 0, [MarshalAs(UnmanagedType.BStr)][In()] string ConnectionString = @"", [MarshalAs(UnmanagedType.BStr)][In()] string UserID = @"", [MarshalAs(UnmanagedType.BStr)][In()] string PassWord = @"");
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743809)]
		void Close();
	}
	
	/// <summary>
	/// With no InterfaceType attribute, the runtime binds this interface as dual, which is the
	/// default, even though its type-library flags omit FDual.
	/// </summary>
	[Guid("D7EFF14A-9687-4A19-8BBA-BDC08727AA1C")]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation)]
	public interface IICWorkListNaming
	{
		/// <summary>
		/// IndexerName exposes this two-argument getter as WorkListName to other callers. It takes
		/// a naming option and an account, and it has no setter.
		/// </summary>
		[IndexerName("WorkListName")]
		[DispId(1610743808)]
		string this[[In()] ICUDB_WL_NAMING NamingOptions, [MarshalAs(UnmanagedType.BStr), In()] string Account]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
}
