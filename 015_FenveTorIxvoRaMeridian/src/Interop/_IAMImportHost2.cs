/*
 * Extends the import host interface under a new GUID with a read-only AMIMPORT_DETAILS value. A
 * ComImport interface's vtable holds only the members it declares itself. For that reason Type,
 * File and TemplateID are listed again, in the base order and with the base dispatch IDs, ahead of
 * Details. Dropping or reordering them would move Details to the wrong slot.
 */
using FenveTor.IxvoRa.Interop.AMEdmUI;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("11A3277E-B8D1-47B7-8339-8C4BD2A0CD78")]
    [ComImport]
    internal interface _IAMImportHost2 : _IAMImportHost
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

        [DispId(1610743809)]
        string File
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1610743809)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743809)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(1610743811)]
        string TemplateID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1610743811)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1610743811)]
            set;
        }

        /// <summary>
        /// Details is the only member added here, and its dispatch ID comes from a range 65536
        /// above that of the inherited members.
        /// </summary>
        [DispId(1610809344)]
        [ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS")]
        AMIMPORT_DETAILS Details
        {
            [DispId(1610809344)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS")]
            get;
        }
    }
}
