/*
 * Declares a COM callback interface of paired Before/After hooks around copy, derive, replace and
 * move into a target folder, draft printing, redline editing, file name calculation and document
 * type changes. Each Before hook that has an Abort flag passes it by reference, so a value the
 * implementer sets goes back to the caller; the matching After hook has no such flag.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using FenveTor.IxvoRa.Interop.AMEdm;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The value 4160 sets the dual and dispatchable type-library flags, and the Guid is the
    /// interface identifier COM uses to bind this interface.
    /// </summary>
    [TypeLibType((short) 4160), ComImport, Guid("85D86EEB-2DC7-4D2E-A6CD-4DBFAFFDDA8C")]
    public interface IAMDocumentExtension
    {
        /// <summary>
        /// Declaration order fixes the vtable slots, so the methods below cannot be reordered or
        /// inserted between without breaking native callers.
        /// </summary>
        [DispId(0x60020000)]
        void BeforeCopy([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [DispId(0x60020001)]
        void AfterCopy([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [DispId(0x60020002)]
        void BeforeDerive([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [DispId(0x60020003)]
        void AfterDerive([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [DispId(0x60020004)]
        void BeforeReplace([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [DispId(0x60020005)]
        void AfterReplace([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [DispId(0x60020006)]
        void BeforeMove([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [DispId(0x60020007)]
        void AfterMove([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [DispId(0x60020008)]
        void BeforeDraftPrint([In, Out] ref bool Abort);
        [DispId(0x60020009)]
        void AfterDraftPrint();
        [DispId(0x6002000a)]
        void BeforeEditRedline([In, Out] ref bool Abort);
        [DispId(0x6002000b)]
        void AfterEditRedline();
        [DispId(0x6002000c)]
        void BeforeCalculateFileName([In, Out] ref bool Abort);
        [DispId(0x6002000d)]
        void AfterCalculateFileName();
        /// <summary>
        /// The Before hook receives the type being switched to, while AfterChangeDocumentType
        /// receives the type being switched from.
        /// </summary>
        [DispId(0x6002000e)]
        void BeforeChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType, [In, Out] ref bool Abort);
        [DispId(0x6002000f)]
        void AfterChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType OldType);
    }
}
