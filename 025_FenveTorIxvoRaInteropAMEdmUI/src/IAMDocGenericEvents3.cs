/*
 * Declares the managed view of a COM callback interface whose methods name stages of document
 * operations such as rename, delete, open in an application, print, new document, type change,
 * content replacement and references. Because the interface is COM-imported and based on IUnknown,
 * the runtime lays out its vtable from the declaration order here. For that reason the members
 * inherited from IAMDocGenericEvents2 are redeclared with new, which keeps each slot in place.
 * Most operations come as Initialize, Before, After and Terminate methods, and parameter
 * attributes choose how strings, interfaces and variants are marshaled.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    /// <summary>
    /// The Guid is the interface ID that QueryInterface uses, so it must match the unmanaged
    /// definition. The type-library flags mark the interface hidden, restricted and
    /// automation-compatible.
    /// </summary>
    [Guid("15E2D158-B5DE-4EE1-8C99-045B3514CB11")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FOleAutomation)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMDocGenericEvents3 : IAMDocGenericEvents2
    {
        /// <summary>
        /// Each method is InternalCall with no managed body, so the runtime routes calls through
        /// the COM slot. None of them sets PreserveSig, so a failing HRESULT from the other side
        /// becomes an exception instead of a return value. Inserting, removing or reordering any
        /// declaration shifts every later slot, and calls would then reach the wrong method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitializeRename([In][MarshalAs(UnmanagedType.BStr)] string NewName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeRename([In][MarshalAs(UnmanagedType.BStr)] string NewName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterRename([In][MarshalAs(UnmanagedType.BStr)] string NewName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void TerminateRename([In][MarshalAs(UnmanagedType.BStr)] string NewName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitializeDelete();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeDelete();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterDelete();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void TerminateDelete();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitializeOpenInApplication([In][MarshalAs(UnmanagedType.BStr)] string AppName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeOpenInApplication([In][MarshalAs(UnmanagedType.BStr)] string AppName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterOpenInApplication([In][MarshalAs(UnmanagedType.BStr)] string AppName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void TerminateOpenInApplication([In][MarshalAs(UnmanagedType.BStr)] string AppName);

        /// <summary>
        /// Action is an enum passed by value; ComAliasName only records the type-library name, and
        /// the value crosses the boundary as its integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitializeNewDocument([In][ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);

        /// <summary>
        /// SourceFile and DocTemplate travel as BSTRs and DocType as a COM interface pointer.
        /// AfterNewDocument repeats these four arguments, while the Initialize and Terminate calls
        /// receive only Action.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeNewDocument([In][ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action, [In][MarshalAs(UnmanagedType.BStr)] string SourceFile, [In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocumentType DocType, [In][MarshalAs(UnmanagedType.BStr)] string DocTemplate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterNewDocument([In][ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action, [In][MarshalAs(UnmanagedType.BStr)] string SourceFile, [In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocumentType DocType, [In][MarshalAs(UnmanagedType.BStr)] string DocTemplate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void TerminateNewDocument([In][ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitializePrint();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforePrint();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterPrint();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void TerminatePrint();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeEditRedlines();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterEditRedlines();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitializeCalculateFileName();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeCalculateFileName();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterCalculateFileName();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void TerminateCalculateFileName();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitializeChangeDocumentType();

        /// <summary>
        /// Here Before takes a NewType and After takes an OldType, so the two calls receive
        /// different document-type objects; Initialize and Terminate take none.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeChangeDocumentType([In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocumentType NewType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterChangeDocumentType([In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocumentType OldType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void TerminateChangeDocumentType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeReplaceContent([In][MarshalAs(UnmanagedType.BStr)] string SourceFile);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterReplaceContent([In][MarshalAs(UnmanagedType.BStr)] string SourceFile);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitializePrepareForOffline();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforePrepareForOffline();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterPrepareForOffline();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void TerminatePrepareForOffline();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitializeUpdateThumbnail();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeUpdateThumbnail();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterUpdateThumbnail();

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void TerminateUpdateThumbnail();

        /// <summary>
        /// PropCommand crosses as a plain 32-bit integer with no enum type attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void OnProperties([In] int PropCommand);

        /// <summary>
        /// Batch is marshaled as an IDispatch pointer and CmdID as a VARIANT passed by reference.
        /// Unlike RefDisplayName below, CmdID is marked only [In].
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void PrepareCommand([In][MarshalAs(UnmanagedType.IDispatch)] object Batch, [In][MarshalAs(UnmanagedType.Struct)] ref object CmdID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void DocumentFolderSelected([In][MarshalAs(UnmanagedType.Interface)] AMEdm.IAMFolder NewFolder);

        /// <summary>
        /// RefDisplayName is an in/out VARIANT, so a value that the callee writes here is copied
        /// back to the caller. The After and delete-reference methods take the same value by value
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeCreateReference([In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocRefType RefType, [In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument TargetDocument, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object RefDisplayName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterCreateReference([In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocRefType RefType, [In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument TargetDocument, [In][MarshalAs(UnmanagedType.Struct)] object RefDisplayName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void BeforeDeleteReference([In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocRefType RefType, [In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument TargetDocument, [In][MarshalAs(UnmanagedType.Struct)] object RefDisplayName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AfterDeleteReference([In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocRefType RefType, [In][MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument TargetDocument, [In][MarshalAs(UnmanagedType.Struct)] object RefDisplayName);

        /// <summary>
        /// Both arguments are in/out by reference. The callee may replace TargetFolder with another
        /// folder interface and set DialogToShow, and the caller sees both after the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void SelectTarget([In][Out][MarshalAs(UnmanagedType.Interface)] ref AMEdm.IAMFolder TargetFolder, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object DialogToShow);
    }
}
