/*
 * Adds one member, MatchDocument, to the chain of briefcase interfaces and gives it the last
 * vtable slot, after every member of the two earlier interfaces. As in the second interface, the
 * inherited members are redeclared in their original order because the runtime takes no slots from
 * base ComImport interfaces. MatchDocument is the only member in the chain that passes a string by
 * reference, so an implementer can return a different document identifier to the caller.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The TypeLibType flags mark the interface as hidden and restricted in its type library and as
    /// automation-compatible. This fits every argument here being an IDispatch, BSTR, VARIANT, bool
    /// or int.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FOleAutomation), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("2F1B0055-959E-4B05-9D60-BA226C993C40")]
    public interface IAMBriefCaseEvents3 : IAMBriefCaseEvents2
    {
        /// <summary>
        /// Slots for the first interface's members begin here, in that interface's order. The three
        /// file-based members of the second interface must follow them, and only then
        /// MatchDocument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeCreateBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeOpenBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterOpenBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeInclude([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object CheckOut);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeWriteProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterInclude([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] bool CheckOut);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Action);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterReadProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] int Action);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterCreateTransmittal([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Unlocked([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeSend([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterSend([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeCloseBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        /// <summary>
        /// The file-based members sit between the inherited block and MatchDocument exactly as the
        /// second interface ordered them. Swapping any of them would make calls through this
        /// interface reach the wrong native methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeIncludeFile([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string File, [In, Out] ref bool ReadOnly);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeWriteFileProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string File, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterIncludeFile([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string File, [In] bool ReadOnly);
        /// <summary>
        /// DocumentID is a BSTR passed in both directions. The runtime converts the caller's string
        /// on the way in, and whatever string the implementer assigns, null included, is converted
        /// back for the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MatchDocument([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string DocumentID);
    }
}
