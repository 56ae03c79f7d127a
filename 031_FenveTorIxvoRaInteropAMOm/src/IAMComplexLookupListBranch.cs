/*
 * Declares a COM interface for a branch, which creates or finds child levels by name and returns
 * each as an AMComplexLookupListLevel.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[DefaultMember("Name"), Guid("77CB6D0E-B4AD-11D1-A75C-002018345407"), ComImport]
	[TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
	public interface IAMComplexLookupListBranch
	{
		/// <summary>
		/// The dispatch ids here (0x60020007 and 0x60020008) differ from those of the list's
		/// NewLevel and GetLevelWithName, so a late-bound id cannot be reused across the two
		/// interfaces.
		/// </summary>
		[DispId(0x60020007), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListLevel NewLevel([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int Index = -1);
		[DispId(0x60020008), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListLevel GetLevelWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
	}
}
