/*
 * Declares a dual COM interface, callable through its vtable or late-bound through IDispatch by
 * DispId, for creating and looking up UI and logic extensions by name and listing UI extensions by
 * a type ID string. Each call is a runtime stub that sends the string as a BSTR and wraps the
 * returned interface pointer, and vtable slots follow declaration order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace FenveTor.IxvoRa.Interop.AMOm
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("67CB6C96-B4AD-11D0-A75C-002018345407")]
    public partial interface IAMMetaStore
    {
        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        AMComRef NewUIExtension([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        AMComRef NewLogicExtension([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(1610743817)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        AMComRef GetUIExtensionWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(1610743818)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        AMComRef GetLogicExtensionWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Unlike the four members above, this one returns a read-only collection rather than a
        /// single reference.
        /// </summary>
        [DispId(1610743823)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        AMTableViewROCollection GetUIExtensionsWithTypeID([In, MarshalAs(UnmanagedType.BStr)] string TypeID);
    }
}
