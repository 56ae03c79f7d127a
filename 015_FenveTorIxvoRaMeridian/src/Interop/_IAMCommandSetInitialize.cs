/*
 * Declares a single-method, IUnknown-based COM interface through which an implementation is handed
 * an AMDocumentRepository, bound purely by vtable slot.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8684FF9B-39AA-4EB8-AAB5-5BF453AB72EE")]
    internal interface _IAMCommandSetInitialize
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeCommandSet([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository Repository);
    }
}
