/*
 * Declares the COM interface, keyed by its GUID, through which a command reports its name,
 * caption, flag bits and icon and is then run by Execute. Calls go through COM, so the declaration
 * order fixes the vtable slots.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("E9B7F4F4-443C-11D3-A415-00E0291B82AD")]
    [ComImport]
    internal interface _IAMExtensionCommand
    {
        [DispId(1610743808)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1610743808)] get; }

        [DispId(1610743809)]
        string Caption { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1610743809)] get; }

        [DispId(1610743810)]
        int Flags { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743810)] get; }

        /// <summary>
        /// Icon comes back as an IDispatch pointer, so callers can only use it late-bound.
        /// </summary>
        [DispId(1610743811)]
        object Icon { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1610743811)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(1610743812)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Execute();
    }
}
