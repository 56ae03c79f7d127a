/*
 * Declares a COM-imported document extension interface made of Before/After pairs for copy,
 * derive, replace, move, draft printing, redline editing, file name calculation and document type
 * change. Every Before method takes a bool Abort marked [In][Out], so the implementation's value
 * returns to the caller, and no After method has it. The four folder operations pass the target
 * IAMFolder to both halves of their pair.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{

    /// <summary>
    /// Without an InterfaceType attribute the interface is dual, and members bind to vtable slots
    /// in declaration order, matching the DispIds, which rise by one per member.
    /// </summary>
    [ComImport]
    [Guid("85D86EEB-2DC7-4D2E-A6CD-4DBFAFFDDA8C")]
    internal interface _IAMDocumentExtension
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        void BeforeCopy([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        void AfterCopy([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743810)]
        void BeforeDerive([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743811)]
        void AfterDerive([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743812)]
        void BeforeReplace([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743813)]
        void AfterReplace([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743814)]
        void BeforeMove([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743815)]
        void AfterMove([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        /// <summary>
        /// This pair and the two that follow pass no context object; only the Abort flag crosses
        /// the boundary.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743816)]
        void BeforeDraftPrint([In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743817)]
        void AfterDraftPrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743818)]
        void BeforeEditRedline([In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743819)]
        void AfterEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743820)]
        void BeforeCalculateFileName([In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        void AfterCalculateFileName();
        /// <summary>
        /// The Before call receives the new document type and the After call the old one, so the
        /// two halves get different objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743822)]
        void BeforeChangeDocumentType([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType NewType, [In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743823)]
        void AfterChangeDocumentType([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType OldType);
    }
}
