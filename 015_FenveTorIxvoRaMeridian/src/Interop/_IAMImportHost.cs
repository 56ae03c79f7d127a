/*
 * Declares the COM interface of an import host that reports a read-only AMIMPORT_TYPE and holds a
 * file and a template ID, both of which can be read and written. ComAliasName records the
 * type-library name of the enum so that the COM type is kept alongside the managed one.
 */
using FenveTor.IxvoRa.Interop.AMEdmUI;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("5E3AF902-BD33-11D3-A4B1-00E0291B82AD")]
    [ComImport]
    internal interface _IAMImportHost
    {
        [ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")]
        [DispId(1610743808)]
        AMIMPORT_TYPE Type
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            [return: ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")]
            get;
        }

        /// <summary>
        /// File and TemplateID are marshalled as BSTRs in both directions. Each setter shares its
        /// getter's dispatch ID, as a COM property get/put pair does.
        /// </summary>
        [DispId(1610743809)]
        string File
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1610743809)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743809)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1610743811)]
        string TemplateID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743811)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743811)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
