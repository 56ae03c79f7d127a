/*
 * Declares managed views of a COM property-set object and of the records, status codes and flags
 * used alongside it. The class holds no managed code: each member is an extern runtime call that
 * the interop layer forwards to the underlying COM object. Strings cross as BSTRs and objects
 * cross as interface pointers. The structs mirror native layouts field by field, so their field
 * order, types and packing must stay as they are.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("67CB6C13-B4AD-11D0-A75C-002018345407"), ComImport, DefaultMember("Name"), ClassInterface(ClassInterfaceType.None)]
	public partial class AMPropertySetClass : IAMPropertySet, AMPropertySet, IAMPropertySet2, IAMPropertySet3, System.Collections.IEnumerable
	{
		/// <summary>
		/// Because the class is ComImport, these extern members have no managed body; the runtime
		/// routes each call to the COM object, and the DispId lets late-bound callers find the
		/// member by number.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMPropertyDef GetPropertyDefWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
		/// <summary>
		/// Takes a name plus an effectivity kind; NewPropertyDefEx further down takes the same two
		/// arguments and adds a property type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMPropertyDef NewPropertyDef([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType);
		/// <summary>
		/// DispId -4 is the standard COM id for a new-enumerator member, and the custom marshaler
		/// wraps the returned IEnumVARIANT as an IEnumerator, so a foreach over the object works
		/// through the IEnumerable implementation.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern System.Collections.IEnumerator GetEnumerator();
		/// <summary>
		/// Each interface's members are implemented explicitly and separately, so these are
		/// reachable only through a reference cast to IAMPropertySet2.
		/// </summary>
		extern string IAMPropertySet2.Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		/// <summary>
		/// DisplayName has a setter through this interface, while Name and ObjectID only have
		/// getters.
		/// </summary>
		extern string IAMPropertySet2.DisplayName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		extern string IAMPropertySet2.ObjectID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern AMPropertyDef IAMPropertySet2.GetPropertyDefWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern AMPropertyDef IAMPropertySet2.NewPropertyDef([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType);
		extern AMTableViewCollection IAMPropertySet2.PropertyDefs
		{
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FSource)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		extern System.Collections.IEnumerator IAMPropertySet2.GetEnumerator();
		/// <summary>
		/// NewPropertyDefEx is public here and is also implemented explicitly for IAMPropertySet3
		/// below.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMPropertyDef NewPropertyDefEx([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType, [In] AMPROPERTYTYPES Type);
		/// <summary>
		/// The IAMPropertySet3 block repeats the IAMPropertySet2 members and adds NewPropertyDefEx,
		/// so a signature change to a shared member must be made in both blocks.
		/// </summary>
		extern string IAMPropertySet3.Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		extern string IAMPropertySet3.DisplayName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		extern string IAMPropertySet3.ObjectID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern AMPropertyDef IAMPropertySet3.GetPropertyDefWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern AMPropertyDef IAMPropertySet3.NewPropertyDef([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType);
		extern AMTableViewCollection IAMPropertySet3.PropertyDefs
		{
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FSource)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		extern System.Collections.IEnumerator IAMPropertySet3.GetEnumerator();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern AMPropertyDef IAMPropertySet3.NewPropertyDefEx([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType, [In] AMPROPERTYTYPES Type);
	}

	/// <summary>
	/// Sequential layout with 4-byte packing; the BStr field is marshaled as a pointer to a native
	/// string, so the native struct holds a pointer there rather than the characters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct AMSEQUENCE
	{
		public GUIDVB SequenceID;
		[MarshalAs(UnmanagedType.BStr)]
		public string SequenceName;
		public int SequenceNumber;
	}

	/// <summary>
	/// The values are negative and listed out of numeric order, so compare against these members by
	/// value, not by their position in the declaration.
	/// </summary>
	public enum AMSS_ERRORVALUES
	{
		E_AMSS_CONNECTED = -2147219966,
		E_AMSS_FS_NO_FILE_COMPRESSION = -2147219963,
		E_AMSS_NO_BACKUP = -2147219961,
		E_AMSS_NO_CONNECTION = -2147219967,
		E_AMSS_NO_FULL_BACKUP = -2147219962,
		E_AMSS_NO_SESSION = -2147219965,
		E_AMSS_REGISTRY = -2147219968,
		E_AMSS_SESSION = -2147219964
	}

	/// <summary>
	/// Packed on 8-byte boundaries, unlike the 4-byte packing of the other structs, which affects
	/// where later fields such as cbStreamSize fall.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct AMSTMINFO
	{
		public uint dwStreamInfoFlags;
		[MarshalAs(UnmanagedType.BStr)]
		public string bstrStreamPath;
		/// <summary>
		/// A 16-bit field; changing its type to bool or int would shift the offset of every later
		/// field.
		/// </summary>
		public short vbStreamExists;
		public ULARGE_INTEGER cbStreamSize;
	}

	[Guid("67CB6CAC-B4AD-11D0-A75C-002018345407")]
	public enum AMSTORAGEFLAGS
	{
		/// <summary>
		/// SF_PROFILE is 0, so a default-initialized AMSTORAGEFLAGS value reads as SF_PROFILE.
		/// </summary>
		SF_CONTENT = 1,
		SF_PROFILE = 0
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct AMSTREAM
	{
		public GUIDVB amid;
		/// <summary>
		/// Unlike the BStr strings in the other structs, this name is marshaled as a plain
		/// null-terminated UTF-16 pointer.
		/// </summary>
		[MarshalAs(UnmanagedType.LPWStr)]
		public string pwcsStreamName;
		/// <summary>
		/// Marshaled as a COM interface pointer, so the field holds a reference to the stream
		/// object rather than a copy of its data.
		/// </summary>
		[MarshalAs(UnmanagedType.Interface)]
		public IStream pstm;
	}
}
