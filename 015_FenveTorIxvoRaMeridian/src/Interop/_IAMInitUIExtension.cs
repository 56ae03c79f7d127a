/*
 * Declares the COM interface through which a UI extension receives a host object, and optionally a
 * services object, in InitWithData. ReleaseData is the matching call. Because Services is
 * optional, a caller may leave it out.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("E9B7F4F1-443C-11D3-A415-00E0291B82AD")]
    [ComImport]
    internal interface _IAMInitUIExtension
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        void InitWithData([MarshalAs(UnmanagedType.IDispatch)] [In] object ExtensionHost, [Optional] [In] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant] object Services);

        [DispId(1610743809)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReleaseData();
    }
}
