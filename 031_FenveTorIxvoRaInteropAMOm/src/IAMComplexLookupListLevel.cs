/*
 * Declares a COM interface for one level that moves to the next level and creates or finds
 * branches. Branches can be looked up by internal name or by display name, and each is returned as
 * an AMComplexLookupListBranch.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("77CB6D0D-B4AD-11D1-A75C-002018345407"), ComImport, TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)), DefaultMember("Name")]
	public interface IAMComplexLookupListLevel
	{
		/// <summary>
		/// NextLevel takes no argument, so the native object alone decides which level comes next.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000c)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListLevel NextLevel();
		[DispId(0x6002000e), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListBranch NewBranch([In, MarshalAs(UnmanagedType.BStr)] string Name);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000f)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListBranch GetBranchWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
		/// <summary>
		/// This differs from GetBranchWithName only in which string the branch is matched on.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020010)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListBranch GetBranchWithDisplayName([MarshalAs(UnmanagedType.BStr), In] string DisplayName);
	}
}
