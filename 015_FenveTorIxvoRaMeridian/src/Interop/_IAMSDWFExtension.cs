using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    /// <summary>
    /// Copy of the single document workflow event sink IAMSDWFExtension of the AMEdmUI type
    /// library. The interface id of that type library is not at hand here, so the copy carries
    /// no ComImport id of its own; its members follow the type library's order.
    /// </summary>
    internal interface _IAMSDWFExtension
    {
        [DispId(1610743808)]
        void BeforeChangeWFState([In] FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES Source, [In] FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES Target, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string Comment, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string Person, [In][Out] ref bool Abort);
        [DispId(1610743809)]
        void AfterChangeWFState([In] FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES Source, [In] FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES Target, [In][MarshalAs(UnmanagedType.BStr)] string Person);
        [DispId(1610743810)]
        void BeforeChangeWFPerson([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Person, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string Comment, [In][Out] ref bool Abort);
        [DispId(1610743811)]
        void AfterChangeWFPerson([In][MarshalAs(UnmanagedType.BStr)] string Person);
        [DispId(1610743812)]
        void BeforeChangeWFManager([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Person, [In][Out] ref bool Abort);
        [DispId(1610743813)]
        void AfterChangeWFManager([In][MarshalAs(UnmanagedType.BStr)] string Person);
        [DispId(1610743814)]
        void BeforeRevokeWFDocument([In][Out] ref bool Abort);
        [DispId(1610743815)]
        void AfterRevokeWFDocument();
    }
}
