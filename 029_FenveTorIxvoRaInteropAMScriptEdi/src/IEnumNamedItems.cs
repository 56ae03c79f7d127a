/*
 * Declares an IUnknown-based COM enumerator over AM_NAMEDITEM_INFO records that follows the Next,
 * Skip, Reset and Clone pattern, with the cursor kept in the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    [Guid("EB5D6F36-5ACE-4629-9421-431387D90ABA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IEnumNamedItems
    {
        /// <summary>
        /// rgelt is a single out struct, so each call receives one record, and pceltFetched is
        /// written back with the count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Next([In] uint cect, out AM_NAMEDITEM_INFO rgelt, [In, Out] ref uint pceltFetched);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Skip([In] uint celt);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Reset();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumNamedItems ppenum);
    }
}
