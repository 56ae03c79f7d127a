/*
 * Declares a COM interface that managed code calls through the runtime's COM interop: each member
 * carries a dispatch id and marshaling hints, and the runtime forwards the call to the native
 * object. Strings cross as BSTRs and objects cross as interface pointers. Levels are created or
 * looked up by name and come back as AMComplexLookupListLevel objects.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, Guid("77CB6D0C-B4AD-11D2-A75C-002018345407"), DefaultMember("Name")]
	[TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
	public interface IAMComplexLookupList
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020009)]
		void SetValueRoot([In] bool fOwning, [MarshalAs(UnmanagedType.Interface), In] AMObject ValueRoot);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000a)]
		void AssignObject([MarshalAs(UnmanagedType.BStr), In] string Path, [MarshalAs(UnmanagedType.Interface), Optional, In] AMObject Object);
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000b)]
		string GetValuePath([In, MarshalAs(UnmanagedType.Interface)] AMObject Object);
		/// <summary>
		/// When a caller leaves Index out, the compiler inserts -1 at the call site, and that -1 is
		/// sent as a plain int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000d)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListLevel NewLevel([MarshalAs(UnmanagedType.BStr), In] string Name, [In] int Index = -1);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000e)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMComplexLookupListLevel GetLevelWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
		/// <summary>
		/// The result arrives as a VARIANT unpacked into object, so callers must check its runtime
		/// type before casting.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000f)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ApplyProperties();
	}
}
