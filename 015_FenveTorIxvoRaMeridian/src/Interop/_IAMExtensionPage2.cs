/*
 * Declares a separate COM page interface with small dispatch IDs 1 to 5. It adds a write-only
 * Style, a PageHandlesErrors integer, a Name string, and OnHide and Clean calls.
 */
using FenveTor.IxvoRa.Interop.AMOmlUI;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("5B1B5110-8B44-4AEB-8E0C-21A45732BB4D")]
    [ComImport]
    internal interface _IAMExtensionPage2
    {
        /// <summary>
        /// Style has only a setter, so its current value cannot be read back through this
        /// interface.
        /// </summary>
        [DispId(1)]
        AMEP_STYLES Style
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(1)]
            set;
        }

        [DispId(2)]
        int PageHandlesErrors
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(3)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnHide();

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clean();
    }
}
