/*
 * Extends the first briefcase interface with three members that take a file path as a BSTR
 * alongside the IDispatch object. The runtime builds the vtable of a ComImport interface only from
 * the members that interface declares, so all inherited members are restated first, in the base
 * order, and the new ones follow at the end. A before and after pair brackets including a file,
 * and the before form can change a read-only flag.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Inheriting from the base interface lets a reference of this type be used where the base is
    /// expected, but it supplies no vtable slots, which is why the restatement below is needed.
    /// </summary>
    [ComImport, Guid("B6DCF567-946E-40CB-B65B-EB8CA7DC2AD7"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMBriefCaseEvents2 : IAMBriefCaseEvents
    {
        /// <summary>
        /// From here to BeforeCloseBrc, the signatures must match the base exactly, marshaling
        /// attributes included, because they occupy the same slots. Inserting or reordering any of
        /// them would shift every later call onto the wrong native method.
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
        /// ReadOnly is a ref bool with no MarshalAs, which COM interop marshals as VARIANT_BOOL in
        /// both directions. The value the implementer leaves in it is what the caller receives,
        /// while AfterIncludeFile takes a by-value bool of the same name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeIncludeFile([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string File, [In, Out] ref bool ReadOnly);
        /// <summary>
        /// Works like BeforeWriteProperty but is scoped to one file path, so both the path and the
        /// property name arrive as BSTRs ahead of the replaceable Value VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeWriteFileProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string File, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterIncludeFile([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string File, [In] bool ReadOnly);
    }
}
