/*
 * Declares a dual COM interface through which managed code reaches a COM object for commit and
 * revoke, named sequence counters, bulk property load and save, history removal, disk sizes and
 * driver version details. No member has a managed body: the runtime forwards each call through the
 * vtable slot given by declaration order. Strings travel as BSTRs and VARIANT-typed values as
 * object. Since no member uses PreserveSig, a failing HRESULT surfaces as an exception.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("67CB6C11-B4AD-21D0-A75C-002018345407")]
    public partial interface DAMSection
    {
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Revoke();
        [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Commit();
        /// <summary>
        /// The get_ prefix with SpecialName exposes a parameterized COM property as a plain method,
        /// since C# cannot declare a property that takes two arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6002001a)]
        int get_SequenceNumber([In, MarshalAs(UnmanagedType.BStr)] string SequenceID, [In, MarshalAs(UnmanagedType.BStr)] string SequenceName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002001b), SpecialName]
        int get_NextSequenceNumber([In, MarshalAs(UnmanagedType.BStr)] string SequenceID, [In, MarshalAs(UnmanagedType.BStr)] string SequenceName);
        [DispId(0x6002001c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ResetSequence([In, MarshalAs(UnmanagedType.BStr)] string SequenceID, [In, MarshalAs(UnmanagedType.BStr)] string SequenceName, [In] int lNewSequenceNumber);
        /// <summary>
        /// Properties is passed by reference as a VARIANT, so the callee may replace it. ErrorPos
        /// is an optional in/out integer that starts at 0 when the caller omits it.
        /// </summary>
        [DispId(0x6002001d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object LoadPropertyValues([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, MarshalAs(UnmanagedType.Struct)] ref object Properties, [Out, In, Optional, DefaultParameterValue(0)] ref int ErrorPos);
        [DispId(0x6002001e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object SavePropertyValues([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, MarshalAs(UnmanagedType.Struct)] ref object Properties, [In, MarshalAs(UnmanagedType.Struct)] ref object Values);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6002001f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Path([In] bool AMFSPath);
        [DispId(0x60020021), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StartNewEffectivity();
        [DispId(0x60020024), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetHistoryObjects([In] DateTime Before);
        /// <summary>
        /// Before is marshaled as an OLE Automation DATE and StorageOnly as a VARIANT_BOOL, which
        /// is the COM interop default for DateTime and bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020025)]
        void RemoveHistory([In] DateTime Before, [In] bool StorageOnly);
        /// <summary>
        /// All three size arguments are optional in/out references that default to 0u, so a caller
        /// may leave out the trailing ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020027)]
        uint GetDiskSizes([In, Out, Optional, DefaultParameterValue(0u)] ref uint TotalAllocationSizeHigh, [In, Out, Optional, DefaultParameterValue(0u)] ref uint TotalAllocationSizeLow, [In, Out, Optional, DefaultParameterValue(0u)] ref uint AvailableAllocationSizeHigh);
        /// <summary>
        /// Each out string arrives as a BSTR allocated on the COM side; the marshaler copies it
        /// into a managed string and frees it.
        /// </summary>
        [DispId(0x60020028), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetDBDriverVersionInfo([Out, MarshalAs(UnmanagedType.BStr)] out string DllName, [Out, MarshalAs(UnmanagedType.BStr)] out string VersionNr, [Out, MarshalAs(UnmanagedType.BStr)] out string Description);
    }
}
