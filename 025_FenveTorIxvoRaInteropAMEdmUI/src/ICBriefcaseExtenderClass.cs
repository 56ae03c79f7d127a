/*
 * Declares a managed proxy for a COM class whose members are hooks around briefcase operations:
 * create, open, include, write and read property, import, transmittal sheet, unlock, send and
 * close. Creating the class makes the runtime instantiate the COM object registered under its
 * GUID. No method has a managed body; the CLR routes each call through COM interop to that object.
 * Briefcase arguments cross as IDispatch pointers, and three methods pass a value by reference so
 * the COM side can read it and replace it.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with the GUID ties this type to the registered COM class. ClassInterfaceType.None
    /// exposes no generated class interface, so callers reach the members through the two
    /// interfaces it implements. The type library flags mark it hidden but creatable.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("06DDC286-3DF1-4FCC-BA04-7B9A8AE42B2A"), ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FCanCreate)]
    public class ICBriefcaseExtenderClass : IICBriefcaseExtender, ICBriefcaseExtender
    {
        /// <summary>
        /// Init receives the object as IDispatch. If ParentWindow is omitted, 0 is passed. If
        /// Services is omitted, it arrives as a DispatchWrapper around null, as IDispatchConstant
        /// specifies.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Init([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [Optional, DefaultParameterValue(0), In] int ParentWindow, [Optional, In, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch)] object Services);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020001)]
        public virtual extern void BeforeCreateBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020002)]
        public virtual extern void BeforeOpenBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AfterOpenBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        /// <summary>
        /// CheckOut is marshaled in both directions, so the flag the caller passes may come back
        /// changed by the COM object. AfterInclude later takes its flag by value only, so changes
        /// made there are not returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020004)]
        public virtual extern void BeforeInclude([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out] ref bool CheckOut);
        /// <summary>
        /// Value crosses as a VARIANT in both directions, so the COM side may replace the property
        /// value before it is written. AfterReadProperty has the same shape for values after they
        /// are read.
        /// </summary>
        [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void BeforeWriteProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, MarshalAs(UnmanagedType.Struct), Out] ref object Value);
        [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AfterInclude([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] bool CheckOut);
        /// <summary>
        /// Action goes in and out as an int, and the caller should read it back after the call. Its
        /// values are defined by the COM side, not here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020007)]
        public virtual extern void BeforeImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out] ref int Action);
        [DispId(0x60020008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AfterReadProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, MarshalAs(UnmanagedType.Struct), Out] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020009)]
        public virtual extern void AfterImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] int Action);
        [DispId(0x6002000a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AfterCreateTransmittalSheet([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000b)]
        public virtual extern void AfterUnlocked([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [DispId(0x6002000c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void BeforeSend([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000d)]
        public virtual extern void AfterSend([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [DispId(0x6002000e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void BeforeCloseBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
    }
}
