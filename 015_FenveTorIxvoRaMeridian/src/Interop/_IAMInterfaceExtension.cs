/*
 * Declares the COM interface an extension implements to hand its host two objects, Pages and
 * Commands. Each is returned as an IDispatch pointer and so is used late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("E9B7F4F2-443C-11D3-A415-00E0291B82AD")]
    [ComImport]
    internal interface _IAMInterfaceExtension
    {
        [DispId(1610743808)]
        object Pages { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1610743808)] get; }

        [DispId(1610743809)]
        object Commands { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743809)] get; }
    }
}
