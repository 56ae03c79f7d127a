/*
 * Describes an IDispatch-only callback interface, so DispIds rather than member order select each
 * method when it is invoked. Managed code implements it to receive change, focus, drop-down,
 * extent and ID-tagged change notifications, and the delegate types alongside give each of these
 * five methods a matching signature.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    [ComImport, Guid("E5C1DC39-13C2-412C-BD38-6C78ECB9D9DF"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IAMTeldavioAutoControlsEvents
    {
        /// <summary>
        /// PreserveSig keeps the bool as the method's raw return value instead of treating the
        /// result as an HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        bool OnChange();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void OnFocus();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void OnDropDown();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void OnChangeExtents([In] int x, [In] int y, [In] int cx, [In] int cy);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void OnChangeWithID([In, MarshalAs(UnmanagedType.BStr)] string bstrUniqueID);
    }
}
