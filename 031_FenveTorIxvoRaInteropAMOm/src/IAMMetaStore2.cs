/*
 * Extends IAMMetaStore as a dual COM interface, adding a host object, its class name, a collection
 * of all property definitions and a lookup of standard behaviours by name. The inherited members
 * are redeclared with new and interleaved with the added ones, because the runtime lays out this
 * interface's vtable from its own declarations in order. GetUIExtensionsWithTypeID therefore sits
 * after the two host properties, and moving it would shift every later slot. The redeclared
 * members keep IAMMetaStore's DispIds, so late-bound calls resolve the same way through either
 * interface.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("67CB6C96-B4AD-21D0-A75C-002018345407")]
    public partial interface IAMMetaStore2 : IAMMetaStore
    {
        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new AMComRef NewUIExtension([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new AMComRef NewLogicExtension([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(1610743817)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new AMComRef GetUIExtensionWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(1610743818)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new AMComRef GetLogicExtensionWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// MetaStoreHost is read-only and comes back as an IDispatch pointer wrapped in object, so
        /// it must be used late-bound or cast to a known interface.
        /// </summary>
        [DispId(1610743820)]
        object MetaStoreHost
        {
            [DispId(1610743820)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(1610743821)]
        string MetaStoreHostCOMClass
        {
            [DispId(1610743821)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            // The setter carries the same DispId as the getter, so IDispatch callers reach both
            // the get and put sides through one identifier.
            [DispId(1610743821)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }
        [DispId(1610743823)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new AMTableViewROCollection GetUIExtensionsWithTypeID([In, MarshalAs(UnmanagedType.BStr)] string TypeID);
        [DispId(1610743824)]
        AMTableViewROCollection AllPropertyDefs
        {
            // In type library terms, FSource flags this getter as returning an object that is a
            // source of events; the call itself marshals like the others.
            [DispId(1610743824)]
            [TypeLibFunc(TypeLibFuncFlags.FSource)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// StandardBehavior's DispId comes from a different range from the other members, and
        /// redeclarations in derived interfaces have to repeat it exactly.
        /// </summary>
        [DispId(1610809352)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        AMComRef StandardBehavior([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
