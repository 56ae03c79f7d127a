/*
 * Declares a dual COM interface whose ObjectTag call returns three BSTRs through out parameters,
 * each copied into a managed string by the interop marshaler. Late-bound callers see Name as its
 * default member.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("68CB6CCE-B4AD-11D0-A75C-002018345407"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), DefaultMember("Name")]
    public partial interface IAMComRef
    {
        [DispId(0x60020009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ObjectTag([Out, MarshalAs(UnmanagedType.BStr)] out string CLSID, [Out, MarshalAs(UnmanagedType.BStr)] out string UNC, [Out, MarshalAs(UnmanagedType.BStr)] out string Version);
    }
}
