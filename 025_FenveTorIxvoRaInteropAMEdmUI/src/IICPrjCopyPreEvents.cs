/*
 * Declares a COM interface called through IUnknown vtable slots, so its two methods must stay in
 * their declared order to match the native slot layout.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using FenveTor.IxvoRa.Interop.AMEdm;

    [Guid("49F10D16-1465-4302-BF89-A3C9822619AC")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FRestricted)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IICPrjCopyPreEvents
    {
        /// <summary>
        /// Takes no arguments; the runtime forwards the call to the COM object's matching slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PreInitializeReleaseToMaster();
        
        /// <summary>
        /// Receives the document as an input-only interface pointer, along with an input-only flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PreBeforeReleaseToMaster(
            [MarshalAs(UnmanagedType.Interface), In] AMDocument MasterDoc, 
            [In] bool ProjectCopyChanged);
    }
}
