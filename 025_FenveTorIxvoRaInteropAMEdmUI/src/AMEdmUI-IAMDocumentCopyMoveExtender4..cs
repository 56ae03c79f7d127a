/*
 * Declares the next interface in the copy/move extender chain, deriving from
 * IAMDocumentCopyMoveExtender3 and repeating each of its eleven members with the same signatures,
 * DispIds and order. .NET builds a ComImport interface's vtable only from the members that
 * interface declares, so this redeclaration keeps every slot aligned with the native interface. It
 * declares nothing beyond the inherited members, so only its Guid tells it apart.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using FenveTor.IxvoRa.Interop.AMEdm;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The distinct Guid gives this interface its own identifier for QueryInterface, while the
    /// 0x1250 type-library flags are the same as on IAMDocumentCopyMoveExtender3.
    /// </summary>
    [Guid("3F62AD3D-14B5-4FD4-9414-CC35D48314D6"), TypeLibType((short) 0x1250), ComImport]
    public interface IAMDocumentCopyMoveExtender4 : IAMDocumentCopyMoveExtender3
    {
        [DispId(0x60020000)]
        void Init([In, MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In, Optional, DefaultParameterValue(0), MarshalAs(UnmanagedType.I4)] int ParentWindow, [MarshalAs(UnmanagedType.IDispatch), IDispatchConstant, In, Optional] object Services);
        [DispId(0x60020001)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMDocument Copy([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60020002)]
        AMDocument Derive([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [DispId(0x60020003)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMDocument Replace([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [DispId(0x60020004)]
        void Move([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        /// <summary>
        /// The attributes here are in a different order than in IAMDocumentCopyMoveExtender3, which
        /// changes nothing, and the in/out folder reference still lets the implementer return a
        /// different destination.
        /// </summary>
        [DispId(0x60030000)]
        void BeforeCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [MarshalAs(UnmanagedType.Interface), In] AMDocument NewParentDocument, [In, Out, MarshalAs(UnmanagedType.Interface)] ref IAMFolder DestinationFolder);
        [DispId(0x60030001)]
        void AfterCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] AMDocument SourceDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument);
        /// <summary>
        /// CopyEx, DeriveEx and ReplaceEx repeat Copy, Derive and Replace with an extra Flags
        /// integer and likewise return the resulting document interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030002)]
        AMDocument CopyEx([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        [DispId(0x60030003)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMDocument DeriveEx([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        [DispId(0x60030004)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMDocument ReplaceEx([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        /// <summary>
        /// New members belong after Move2, because inserting one earlier would shift every later
        /// vtable slot and break callers built against this layout.
        /// </summary>
        [DispId(0x60040000)]
        void Move2([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] bool IgnoreSecurity);
    }
}
