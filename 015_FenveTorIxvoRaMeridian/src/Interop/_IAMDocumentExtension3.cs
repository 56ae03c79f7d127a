/*
 * Declares, as a COM-imported interface with a fixed GUID, the document event handlers a sink
 * implements: ten Before/After pairs covering copy, derive, replace, move, draft print, redline
 * editing, file name calculation, document type change, copy with references and content
 * replacement. Each Before method takes Abort by reference, so the value its handler leaves goes
 * back to the COM caller. With no InterfaceType attribute the interface is dual, so callers reach
 * methods both by vtable order and by DispId. Neither the order nor the ids may change.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    /// <summary>
    /// Copy of the document event sink interface IAMDocumentExtension3 of the AMEdmUI type
    /// library, with its own name, so that the sink can implement each version separately.
    /// </summary>
    [ComImport]
    [Guid("CDA5729E-96DA-48B3-96D9-BA8F8E0B138F")]
    internal interface _IAMDocumentExtension3
    {
        /// <summary>
        /// These redeclarations must match the base interface exactly, including the DispId, for
        /// dispatch calls to reach the same handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
        void BeforeCopy([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In, Out] ref bool Abort);
        /// <summary>
        /// Pairs with BeforeCopy at the next DispId and receives the same target folder, but has no
        /// Abort, so nothing is handed back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)]
        void AfterCopy([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020002)]
        void BeforeDerive([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)]
        void AfterDerive([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)]
        void BeforeReplace([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In, Out] ref bool Abort);
        /// <summary>
        /// The After half of each folder pair takes its folder in only; the handler cannot return a
        /// different one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
        void AfterReplace([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)]
        void BeforeMove([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020007)]
        void AfterMove([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        /// <summary>
        /// From here to AfterCalculateFileName the pairs take no folder, and the Before half's only
        /// exchange with the caller is the Abort flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020008)]
        void BeforeDraftPrint([In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020009)]
        void AfterDraftPrint();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000A)]
        void BeforeEditRedline([In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000B)]
        void AfterEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000C)]
        void BeforeCalculateFileName([In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
        void AfterCalculateFileName();
        /// <summary>
        /// The handler sees opposite sides of the change: NewType here, and OldType in
        /// AfterChangeDocumentType.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000E)]
        void BeforeChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType NewType, [In, Out] ref bool Abort);
        /// <summary>
        /// 0x6002000F is the last id of the 0x6002 block. That block runs from 0x60020000 to
        /// 0x6002000F, which gives sixteen ids for the sixteen methods up to and including this
        /// one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000F)]
        void AfterChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType OldType);
        /// <summary>
        /// The handler may replace DestinationFolder by reference. The value it leaves is the
        /// folder the copy then uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        void BeforeCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument NewParentDocument, [In, Out, MarshalAs(UnmanagedType.Interface)] ref FenveTor.IxvoRa.Interop.AMEdm.IAMFolder DestinationFolder, [In, Out] ref bool Abort);
        /// <summary>
        /// Takes three documents and passes nothing by reference, so, unlike its Before half, it
        /// returns no folder or Abort to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030001)]
        void AfterCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument SourceDocument, [In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument NewParentDocument);
        /// <summary>
        /// The 0x6004xxxx range is new at this level. It keeps these DispIds apart from the
        /// inherited 0x6002 and 0x6003 ranges.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60040000)]
        void BeforeReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile, [In, Out] ref bool Abort);
        /// <summary>
        /// The path arrives as a BSTR and is marshalled to a managed string; the handler gets only
        /// the path, not the file's contents.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60040001)]
        void AfterReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
    }
}
