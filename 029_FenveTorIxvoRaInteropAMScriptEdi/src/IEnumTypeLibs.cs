/*
 * Declares an IUnknown-based COM enumerator over AM_TYPELIB_INFO records that follows the Next,
 * Skip, Reset and Clone pattern, with the cursor kept in the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    [Guid("FEE8F038-F99F-4E56-A8AF-99A465DB3502")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IEnumTypeLibs
    {
        /// <summary>
        /// rgelt is a single out struct, so each call receives one record, and pceltFetched is
        /// written back with the count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Next([In] uint cect, out AM_TYPELIB_INFO rgelt, [In, Out] ref uint pceltFetched);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Skip([In] uint celt);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Reset();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumTypeLibs ppenum);
    }
}
