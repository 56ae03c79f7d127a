/*
 * Declares the managed view of a COM interface reached through an IUnknown-based vtable, where
 * every method takes the same IDispatch object as its first argument. No method has a managed
 * body; each call goes through the runtime to the native slot at the matching position. Several
 * methods form before and after pairs, and the before forms that take a ref VARIANT let the
 * implementer set a value that is marshaled back to the caller.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the interface identifier used when this interface is queried.
    /// InterfaceIsIUnknown means the slots follow IUnknown's three methods directly, with no
    /// IDispatch layer, so the order of the members below fixes their slot numbers.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FOleAutomation), Guid("A65CCD52-1896-4CB3-BFD4-E48CEBD00B3B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMBriefCaseEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeCreateBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeOpenBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterOpenBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        /// <summary>
        /// CheckOut travels as a VARIANT in both directions, and whatever the implementer assigns
        /// is written back to the caller. AfterInclude, by contrast, receives a plain by-value
        /// bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeInclude([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object CheckOut);
        /// <summary>
        /// PropertyName arrives as a BSTR, and Value is a VARIANT the implementer may replace; the
        /// new value is returned to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeWriteProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterInclude([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] bool CheckOut);
        /// <summary>
        /// Action is an in/out VARIANT here but a by-value int in AfterImport, so the signatures
        /// alone do not limit what type is written back.
        /// </summary>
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
    }
}
