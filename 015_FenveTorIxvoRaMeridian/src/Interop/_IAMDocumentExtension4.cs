/*
 * Declares the managed view of a later COM event sink that keeps the Before/After pairs of the
 * extension-2 sink in the same order, then adds pairs around content replacement and release of a
 * project copy to master. The ComImport id selects this interface, and member order fixes the
 * vtable slots, so the members must stay in this order. No member carries a DispId attribute.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    /// <summary>
    /// Copy of the document event sink interface IAMDocumentExtension4 of the AMEdmUI type
    /// library, with its own name, so that the sink can implement each version separately.
    /// </summary>
    [ComImport]
    [Guid("8FB01EFD-2E66-4916-804F-EFE3E42E00C3")]
    internal interface _IAMDocumentExtension4
    {
        /// <summary>
        /// Each Before method's Abort is passed by reference in both directions, so a value the
        /// sink writes is returned to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeCopy([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterCopy([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeDerive([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterDerive([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeReplace([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterReplace([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeMove([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterMove([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeDraftPrint([In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterDraftPrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeEditRedline([In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeCalculateFileName([In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterCalculateFileName();
        /// <summary>
        /// NewType and, in the After call, OldType arrive as interface pointers to the document
        /// type objects rather than as names or ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType NewType, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType OldType);
        /// <summary>
        /// DestinationFolder is in/out as well as Abort, so the sink can both replace the folder
        /// object the caller will use and set the flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument NewParentDocument, [In, Out, MarshalAs(UnmanagedType.Interface)] ref FenveTor.IxvoRa.Interop.AMEdm.IAMFolder DestinationFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument SourceDocument, [In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument NewParentDocument);
        /// <summary>
        /// SourceFile arrives as a BSTR converted to a managed string; because it is passed by
        /// value, changes the sink makes to it are not returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        /// <summary>
        /// ProjectCopyChanged is an in-only bool, which COM interop marshals as VARIANT_BOOL by
        /// default, so the sink can read it but not change it; only Abort flows back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeReleaseToMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged, [In, Out] ref bool Abort);
        /// <summary>
        /// The After call repeats MasterDoc and ProjectCopyChanged but has no Abort, so nothing
        /// flows back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterReleaseToMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged);
    }
}
