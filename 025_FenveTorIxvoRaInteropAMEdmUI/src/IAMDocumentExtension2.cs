/*
 * Declares a COM interface through which native code makes callbacks around document operations:
 * folder copies, moves and replaces, draft printing, redlines, file names, document-type changes
 * and copies with references. Each Before member carries an Abort flag that is passed in both
 * directions, and no After member takes that flag. The runtime routes every call through the COM
 * interface pointer, so no member has a managed body.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using AMEdm;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identifier the runtime matches on QueryInterface. No InterfaceType
    /// attribute is given, so the runtime treats the interface as dual, and callers may bind
    /// through the vtable or through IDispatch with the DispId values below.
    /// </summary>
    [ComImport, TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)), Guid("FDE7B867-E938-46EF-A015-158EC16DD861")]
    public interface IAMDocumentExtension2 : IAMDocumentExtension
    {
        /// <summary>
        /// Abort is marshaled in and out as a VARIANT_BOOL, as COM interop does for bool, so a
        /// value the implementation assigns reaches the caller after the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
        void BeforeCopy([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)]
        void AfterCopy([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020002)]
        void BeforeDerive([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)]
        void AfterDerive([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)]
        void BeforeReplace([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
        void AfterReplace([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)]
        void BeforeMove([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020007)]
        void AfterMove([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        /// <summary>
        /// The draft-print, redline and file-name members take no target, so the Abort flag is the
        /// only value that crosses back to the caller.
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
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000E)]
        void BeforeChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000F)]
        void AfterChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType OldType);
        /// <summary>
        /// DestinationFolder is an in-out interface pointer, so an implementation may replace the
        /// folder reference and the caller receives the new pointer along with Abort.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        void BeforeCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument, [In, Out, MarshalAs(UnmanagedType.Interface)] ref IAMFolder DestinationFolder, [In, Out] ref bool Abort);
        /// <summary>
        /// Unlike its Before counterpart, this member takes the source document and no folder or
        /// Abort flag, and all of its parameters are input-only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030001)]
        void AfterCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] AMDocument SourceDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument);
    }
}
