/*
 * Extends the extended level interface with a settable DefaultFolderAMClass property. It first
 * repeats every inherited property and method in the same order, so that its vtable starts with
 * the same slots as the base. The new property comes last.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// There is no DefaultMember attribute on this interface, yet Name below still has DispId 0,
	/// the default dispatch member.
	/// </summary>
	[ComImport, Guid("7F1C245A-DA71-4916-BEFD-D774A4CFB272"), TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation))]
	public interface IAMComplexLookupListLevelEx2 : IAMComplexLookupListLevelEx
	{
		/// <summary>
		/// The block of redeclared members runs up to GetBranchWithDisplayName, and its order must
		/// match IAMComplexLookupListLevelEx slot for slot.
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
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In, MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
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
			[param: In, MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(0x60020006)]
		bool IsBranchPoint
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(0x60020008)]
		int IconIndex
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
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
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListLevel NextLevel();

		[DispId(0x6002000d)]
		AMTableViewCollection Branches
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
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

		/// <summary>
		/// This is the only member new to this interface. Because it is declared after all the
		/// repeated ones, it takes the last vtable slots.
		/// </summary>
		[DispId(0x6006c0c0)]
		AMClass DefaultFolderAMClass
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.Interface), In]
			set;
		}
	}
}
