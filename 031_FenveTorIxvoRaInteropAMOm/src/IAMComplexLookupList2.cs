/*
 * Extends the lookup-list interface with readable and settable properties (name, display name,
 * link roles, value root, levels) and with mapping calls. All calls are forwarded through COM
 * interop. Because the runtime builds a ComImport interface's vtable only from the members
 * declared in that interface, in declaration order, this interface repeats every inherited method.
 * The members must therefore stay in their current order, or calls reach the wrong native slot.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The C# base is listed only for type compatibility, and the redeclared members below hide the
	/// inherited ones.
	/// </summary>
	[ComImport, Guid("77CB6D0C-B4AD-11D2-A75C-102018345407"), DefaultMember("Name")]
	[TypeLibType((TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable))]
	public interface IAMComplexLookupList2 : IAMComplexLookupList
	{
		/// <summary>
		/// DispId 0 makes Name the default dispatch member, which matches DefaultMember("Name").
		/// </summary>
		[DispId(0)]
		string Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
			get;
		}

		/// <summary>
		/// The getter and setter share one dispatch id, which is how COM marks a property's get and
		/// put.
		/// </summary>
		[DispId(0x60020001)]
		string DisplayName
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(0x60020003)]
		string ID
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)]
			get;
		}

		[DispId(0x60020004)]
		string ValuesLinkRole
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)]
			get;
			[param: MarshalAs(UnmanagedType.BStr), In]
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)]
			set;
		}

		[DispId(0x60020006)]
		string ObjectLinkRole
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)]
			get;
			[param: In, MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)]
			set;
		}

		/// <summary>
		/// There is no setter here, so a new root is supplied through SetValueRoot.
		/// </summary>
		[DispId(0x60020008)]
		AMObject ValueRoot
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020008)]
			get;
		}
		/// <summary>
		/// This keeps the base declaration's dispatch id, so late-bound calls through either
		/// interface use the same id.
		/// </summary>
		[DispId(0x60020009), MethodImpl(MethodImplOptions.InternalCall)]
		void SetValueRoot([In] bool fOwning, [MarshalAs(UnmanagedType.Interface), In] AMObject ValueRoot);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000a)]
		void AssignObject([MarshalAs(UnmanagedType.BStr), In] string Path, [MarshalAs(UnmanagedType.Interface), In, Optional] AMObject Object);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000b)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetValuePath([MarshalAs(UnmanagedType.Interface), In] AMObject Object);
		/// <summary>
		/// Levels is returned as a generic collection, while NewLevel and GetLevelWithName work on
		/// single levels.
		/// </summary>
		[DispId(0x6002000c)]
		AMTableViewCollection Levels
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000c)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000d)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListLevel NewLevel([MarshalAs(UnmanagedType.BStr), In] string Name, [In] int Index = -1);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000e)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListLevel GetLevelWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000f)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ApplyProperties();
		/// <summary>
		/// The members from here on use ids in the 0x6006c0c0 range and exist only on this
		/// interface, not on IAMComplexLookupList.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6006c0c0)]
		void MapValueObject([MarshalAs(UnmanagedType.Interface), In] IAMObject ValueObject, [MarshalAs(UnmanagedType.Interface), In] AMComplexLookupListLevel Level);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6006c0c1)]
		void UnMap([MarshalAs(UnmanagedType.Interface), In] AMComplexLookupListLevel Level);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6006c0c2)]
		void ApplyRoot();
	}
}
