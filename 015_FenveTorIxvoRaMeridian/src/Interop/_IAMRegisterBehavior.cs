/*
 * Declares a COM interface with a single call, RegisterSystemBehaviors, which receives an
 * AMSection interface pointer from the AMOm library.
 */
using FenveTor.IxvoRa.Interop.AMOm;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("68CB6CB1-B4AD-11D0-A75C-002018345407")]
    [ComImport]
    internal interface _IAMRegisterBehavior
    {
        [DispId(1610743808)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RegisterSystemBehaviors([MarshalAs(UnmanagedType.Interface)] [In] AMSection Section);
    }
}
