/*
 * Extends the level interface with properties such as name, display name, property definition,
 * branch-point flag, icon index and required flag. It also adds a branch collection. The inherited
 * navigation and branch methods are redeclared because a ComImport vtable holds only its own
 * declared members, in order.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Unlike the list interfaces, this one is flagged FOleAutomation instead of FDual.
	/// </summary>
	[ComImport, DefaultMember("Name"), Guid("A8B981A0-8DC6-4F38-BAFA-CC6E930C2B51"), TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation))]
	public interface IAMComplexLookupListLevelEx : IAMComplexLookupListLevel
	{
		/// <summary>
		/// The DispId sits only on the property and not on each accessor.
		/// </summary>
		[DispId(0)]
		string Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(0x60020001)]
		string DisplayName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}

		[DispId(0x60020003)]
		string ID
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(0x60020004)]
		AMPropertyDef Property
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.Interface), In]
			set;
		}

		/// <summary>
		/// The setter takes a plain bool; marshaling to the COM boolean type is left to the runtime
		/// default.
		/// </summary>
		[DispId(0x60020006)]
		bool IsBranchPoint
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(0x60020008)]
		int IconIndex
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(0x6002000a)]
		bool Required
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		AMComplexLookupListLevel NextLevel();

		/// <summary>
		/// Branches gives the whole set of branches, while NewBranch and the two lookups below each
		/// return a single AMComplexLookupListBranch.
		/// </summary>
		[DispId(0x6002000d)]
		AMTableViewCollection Branches
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListBranch NewBranch([MarshalAs(UnmanagedType.BStr), In] string Name);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListBranch GetBranchWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListBranch GetBranchWithDisplayName([MarshalAs(UnmanagedType.BStr), In] string DisplayName);
	}
}
