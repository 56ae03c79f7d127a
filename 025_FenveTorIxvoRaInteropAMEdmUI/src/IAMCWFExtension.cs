/*
 * Declares a single-method COM interface that takes a workflow transition and returns an IDispatch
 * object. The InternalCall stub forwards the call through the runtime's COM wrapper.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x1040), Guid("2E784462-1884-403A-B85F-C14B426B1980")]
    public interface IAMCWFExtension
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetTransitionPages([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT);
    }
}
