/*
 * Declares a further page interface with a focus call, a two-argument InitWithData that also hands
 * in a services object, and a read-only External flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("6C519CB1-F56D-4DAA-A682-0243E446E868")]
    [ComImport]
    internal interface _IAMExtensionPage3
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInitialFocus();

        /// <summary>
        /// Both arguments are marshalled as IDispatch pointers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        void InitWithData([MarshalAs(UnmanagedType.IDispatch)] [In] object ExtensionHost, [MarshalAs(UnmanagedType.IDispatch)] [In] object Services);

        [DispId(1610743810)]
        bool External { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743810)] get; }
    }
}
