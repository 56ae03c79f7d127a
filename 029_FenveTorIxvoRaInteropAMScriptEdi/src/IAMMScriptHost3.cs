/*
 * Declares a COM interface bound through its IUnknown vtable rather than by dispatch, so each call
 * goes straight to a slot in declaration order; it sets and reads back an integer object filter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    [TypeLibType(TypeLibTypeFlags.FDual)]
    [Guid("B53C5307-C642-450E-9DD1-C0656F2899E3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IAMMScriptHost3
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678272)]
        void SetObjectFilter([In] int Filter);

        [DispId(1610678273)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetObjectFilter();
    }
}
