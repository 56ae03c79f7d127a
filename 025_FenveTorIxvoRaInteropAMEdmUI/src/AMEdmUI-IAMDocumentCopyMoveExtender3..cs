/*
 * Declares a COM interface that is given a document through Init and can then copy, derive or
 * replace it into a target folder, returning the resulting AMDocument, or move it there without
 * returning a result. Later DispId groups add hooks around copying with references, variants that
 * take a Flags integer, and a move that takes an IgnoreSecurity switch. Every parameter is
 * marshalled as an interface pointer or a plain value, and only DestinationFolder is passed both
 * ways.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using FenveTor.IxvoRa.Interop.AMEdm;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x1250), Guid("5D6EB61B-2F00-41E3-B691-84A843EA4AC9")]
    public interface IAMDocumentCopyMoveExtender3 : IAMDocumentCopyMoveExtender2
    {
        /// <summary>
        /// ParentWindow becomes 0 when omitted, and IDispatchConstant makes an omitted Services
        /// arrive as a null IDispatch.
        /// </summary>
        [DispId(0x60020000)]
        void Init([In, MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In, Optional, DefaultParameterValue(0), MarshalAs(UnmanagedType.I4)] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);
        [DispId(0x60020001)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMDocument Copy([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [DispId(0x60020002)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMDocument Derive([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60020003)]
        AMDocument Replace([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [DispId(0x60020004)]
        void Move([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        /// <summary>
        /// DestinationFolder is in/out, so the implementer may substitute a different folder object
        /// and the caller receives that replacement after the call.
        /// </summary>
        [DispId(0x60030000)]
        void BeforeCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument, [In, Out, MarshalAs(UnmanagedType.Interface)] ref IAMFolder DestinationFolder);
        [DispId(0x60030001)]
        void AfterCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] AMDocument SourceDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument);
        /// <summary>
        /// Flags is a raw 32-bit integer with no enumeration declared here, so this interface does
        /// not limit which values can be passed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030002)]
        AMDocument CopyEx([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030003)]
        AMDocument DeriveEx([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        [DispId(0x60030004)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMDocument ReplaceEx([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        /// <summary>
        /// IgnoreSecurity has no MarshalAs, so COM interop sends it as a VARIANT_BOOL by default.
        /// </summary>
        [DispId(0x60040000)]
        void Move2([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] bool IgnoreSecurity);
    }
}
