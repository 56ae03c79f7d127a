/*
 * Extends IAMMetaStore2 with one read/write flag, UseRoleBasedSecurity, and redeclares every
 * inherited member with new so that this dual interface's vtable lists them in the order shown.
 * The runtime builds each interface's vtable from that interface's own list, so the two accessors
 * of the new property occupy the slots between AllPropertyDefs and StandardBehavior. Any member
 * added or moved here changes the position of every member after it, while the DispIds used by
 * late-bound callers stay as declared.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace FenveTor.IxvoRa.Interop.AMOm
{
    [ComImport]
    [Guid("14B27EAF-C3D0-4A79-80A9-E72639925625")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public partial interface IAMMetaStore3 : IAMMetaStore2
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
        [DispId(1610743820)]
        new object MetaStoreHost
        {
            [DispId(1610743820)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(1610743821)]
        new string MetaStoreHostCOMClass
        {
            // Each accessor repeats the property's DispId so that late-bound get and put calls
            // resolve to the same identifier.
            [DispId(1610743821)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(1610743821)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }
        [DispId(1610743823)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new AMTableViewROCollection GetUIExtensionsWithTypeID([In, MarshalAs(UnmanagedType.BStr)] string TypeID);
        [DispId(1610743824)]
        new AMTableViewROCollection AllPropertyDefs
        {
            [DispId(1610743824)]
            [TypeLibFunc(TypeLibFuncFlags.FSource)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// UseRoleBasedSecurity has no MarshalAs, so COM interop's default bool marshalling sends
        /// it as a VARIANT_BOOL, where -1 means true and 0 means false.
        /// </summary>
        [DispId(1610809350)]
        bool UseRoleBasedSecurity
        {
            [DispId(1610809350)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(1610809350)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }
        /// <summary>
        /// StandardBehavior keeps its IAMMetaStore2 DispId, but with UseRoleBasedSecurity's getter
        /// and setter declared first it sits two vtable slots later here: tenth of IAMMetaStore2's
        /// declared slots, twelfth of this interface's.
        /// </summary>
        [DispId(1610809352)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new AMComRef StandardBehavior([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
