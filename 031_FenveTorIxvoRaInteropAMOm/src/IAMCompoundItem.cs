/*
 * Gives managed code access to a native COM object whose items have a GUID identity and class,
 * named attributes read and written under context IDs, 16-bit flags, and role-typed parent and
 * child links with effective-from and effective-to values. Locking, queries, release, revoke and
 * context-change operations sit alongside these. No managed logic runs here: each member is a
 * vtable slot that the runtime forwards to the native object. A caller casts a COM object to this
 * interface, passes GUIDVB structs mostly by address, and gets back values the interop layer
 * converts.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FHidden), Guid("275D9381-A064-91D6-8697-00004B2068BC")]
    public partial interface IAMCompoundItem
    {
        /// <summary>
        /// The interface is IUnknown-based, so the runtime calls each member by its vtable position
        /// in declaration order. Adding, removing or reordering members shifts every later slot and
        /// sends calls to the wrong native function. PreserveSig is not set, so a failing HRESULT
        /// is thrown as an exception and each declared return value comes from the native out-value
        /// parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetID();
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetClass();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetClass([In] ref GUIDVB Class);
        /// <summary>
        /// The attribute name is marshaled as a null-terminated UTF-16 string, and lNumCtx travels
        /// with the address of pCtxIDs. The native VARIANT result becomes a managed object whose
        /// runtime type follows the VARIANT type, for example VT_BSTR to string or VT_I4 to int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAttribute([In, MarshalAs(UnmanagedType.LPWStr)] string __MIDL__IAMCompoundItem0000, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
        /// <summary>
        /// fUseEffectiveFrom is a plain 32-bit int, not a bool, so callers pass an integer that
        /// reaches the native side unchanged. The value is marshaled to a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetAttribute([In, MarshalAs(UnmanagedType.LPWStr)] string __MIDL__IAMCompoundItem0001, [In] int fUseEffectiveFrom, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, MarshalAs(UnmanagedType.Struct)] ref object __MIDL__IAMCompoundItem0002);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteAttribute([In, MarshalAs(UnmanagedType.LPWStr)] string __MIDL__IAMCompoundItem0003);
        /// <summary>
        /// pAttributeValues is In and Out, so the caller's object is sent as a VARIANT and replaced
        /// with the native result after the call. The names are marshaled as BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetMultipleAttributes([In] uint ulAttributeCount, [In, MarshalAs(UnmanagedType.BStr)] ref string pAttributeNames, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object pAttributeValues);
        [MethodImpl(MethodImplOptions.InternalCall)]
        ushort GetFlags();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetFlags([In] ushort Flags);
        /// <summary>
        /// LinkMode and lLinkFlags pass through unchanged as 32-bit integers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddChild([In] ref GUIDVB pLinkAmid, [In] ref GUIDVB pChildAmid, [In] ref GUIDVB pRole, [In] int LinkMode, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int lLinkFlags);
        /// <summary>
        /// The argument order differs from AddChild: the child GUID comes before the link GUID, and
        /// lNumIsolationCtx sits before pCtxIDs. Arguments are positional and share one type, so
        /// swapping them still compiles but sends the wrong IDs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveChild([In] ref GUIDVB pChildAmid, [In] ref GUIDVB pLinkAmid, [In] ref GUIDVB pRole, [In] int lNumCtx, [In] int lNumIsolationCtx, [In] ref GUIDVB pCtxIDs, [In] int lLinkFlags);
        /// <summary>
        /// The native result comes back as a raw int with no boolean conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int LinkExists([In] ref GUIDVB pLinkAmid, [In] ref GUIDVB pChildAmid, [In] ref GUIDVB pRole, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
        /// <summary>
        /// The returned pointer is wrapped in a runtime callable wrapper that holds a COM reference
        /// until it is collected or released with Marshal.ReleaseComObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMLINK EnumChildren([In] ref GUIDVB rroleid, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMLINK EnumParents([In] ref GUIDVB rroleid, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
        /// <summary>
        /// The two DateTime values are marshaled as OLE DATE in both directions. The caller's
        /// values are sent in and overwritten with the native values on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetUniqueParent([In] ref GUIDVB rroleid, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, Out] ref DateTime pEffectiveFrom, [In, Out] ref DateTime pEffectiveTo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetUniqueChild([In] ref GUIDVB rroleid, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, Out] ref DateTime pEffectiveFrom, [In, Out] ref DateTime pEffectiveTo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetUniqueParentLink([In] ref GUIDVB rroleid, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, Out] ref DateTime pEffectiveFrom, [In, Out] ref DateTime pEffectiveTo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetUniqueChildLink([In] ref GUIDVB rroleid, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, Out] ref DateTime pEffectiveFrom, [In, Out] ref DateTime pEffectiveTo);
        /// <summary>
        /// Unlike GetUniqueParent, this takes the parent ID and has no security or effectivity
        /// ints, so the two signatures cannot be swapped.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetUniqueLinkToParent([In] ref GUIDVB rroleid, [In] ref GUIDVB ParentID, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, Out] ref DateTime pEffectiveFrom, [In, Out] ref DateTime pEffectiveTo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetUniqueLinkToChild([In] ref GUIDVB rroleid, [In] ref GUIDVB ChildID, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, Out] ref DateTime pEffectiveFrom, [In, Out] ref DateTime pEffectiveTo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetLinkParent([In] ref GUIDVB rroleid, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetLinkChild([In] ref GUIDVB rroleid, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        uint GetParentCount([In] ref GUIDVB rroleid, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        uint GetChildCount([In] ref GUIDVB rroleid, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int IsLinkObject([In] ref GUIDVB rroleid);
        /// <summary>
        /// The returned query has the type that CreateLinkSet, DeleteLinkSet and StoreChildLinks
        /// accept.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMCompoundItemQuery NewQuery();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Lock();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Unlock();
        [MethodImpl(MethodImplOptions.InternalCall)]
        int IsLocked();
        /// <summary>
        /// Effectivity is a double rather than a DateTime, so its 8 bytes pass with no date
        /// conversion. The filter names go as BSTR, paired with lAttributeFilterCount.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMAttribute GetAllAttributes([In] double Effectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fNoHistory, [In] int fNoSecurity, [In] int lAttributeFilterCount, [In, MarshalAs(UnmanagedType.BStr)] ref string pFilterAttributeNames);
        /// <summary>
        /// Unlike GetMultipleAttributes, the values are In only, so nothing is copied back to the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMultipleAttributes([In] uint ulAttributeCount, [In, MarshalAs(UnmanagedType.BStr)] ref string pAttributeNames, [In] int fUseEffectiveFrom, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, MarshalAs(UnmanagedType.Struct)] ref object pAttributeValues);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateLinkSet([In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery QuerySet, [In] ref GUIDVB Role, [In] int LinkMode, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int lLinkFlags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteLinkSet([In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery QuerySet, [In] ref GUIDVB Role, [In] int lNumCtx, [In] int lNumIsolationCtx, [In] ref GUIDVB pCtxIDs, [In] int lLinkFlags);
        /// <summary>
        /// TimeOut passes unchanged as an int. DBLockEx adds an Exclusive int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DBLock([In] int TimeOut);
        /// <summary>
        /// The managed type of the result depends on the VARIANT type the native side returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetUpdatingSessions();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReleaseObject([In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fKeepSrcHistory, [In] int fMaintainDstHistory, [In] int fIsolate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ChangeContext([In] ref GUIDVB SourceContextID, [In] ref GUIDVB TargetContextID, [In] int fKeepHistory);
        /// <summary>
        /// RootCtxID is the only GUIDVB parameter in this interface passed by value. The struct is
        /// copied into the call rather than passed by address, and changing it to ref would change
        /// the native signature the slot expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RevokeObject([In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fKeepSrcHistory, [In] double RevokeEffectivity, [In] GUIDVB RootCtxID);
        /// <summary>
        /// The int result has the same type as the LinkMode parameter of AddChild and
        /// CreateLinkSet.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetLinkMode([In] ref GUIDVB pLinkAmid, [In] ref GUIDVB pChildAmid, [In] ref GUIDVB pRole, [In] int fUseSecurityFilter, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
        /// <summary>
        /// Takes the same enumerator type that GetAllAttributes returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StoreProperties([In, MarshalAs(UnmanagedType.Interface)] IEnumAMAttribute pEnumAMAttribute);
        /// <summary>
        /// Takes the enumerator type returned by EnumChildren and EnumParents, plus a query of the
        /// type NewQuery returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StoreChildLinks([In, MarshalAs(UnmanagedType.Interface)] IEnumAMLINK pEnumAMLINK, [In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery lpFilterQuery);
        /// <summary>
        /// Here AttributeName is marshaled as a BSTR rather than the LPWStr used by SetAttribute.
        /// The marshaler allocates the BSTR for the call and frees it afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetUniqueChildWithAttribute([In] ref GUIDVB Role, [In, MarshalAs(UnmanagedType.BStr)] string AttributeName, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, MarshalAs(UnmanagedType.Struct)] ref object lpValue);
        /// <summary>
        /// Unlike the other parent lookups, this takes no role GUID or security-filter argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int HasParent([In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        GUIDVB GetFirstParent([In] ref GUIDVB rroleid, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, Out] ref DateTime pEffectiveFrom, [In, Out] ref DateTime pEffectiveTo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DBLockEx([In] int TimeOut, [In] int Exclusive);
        /// <summary>
        /// Takes the same parameters in the same order as RemoveChild, with fIsolate appended.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveChildEx([In] ref GUIDVB pChildAmid, [In] ref GUIDVB pLinkAmid, [In] ref GUIDVB pRole, [In] int lNumCtx, [In] int lNumIsolationCtx, [In] ref GUIDVB pCtxIDs, [In] int lLinkFlags, [In] int fIsolate);
        /// <summary>
        /// Follows SetAttribute's parameters, with the target item's GUID placed first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetItemAttribute([In] ref GUIDVB pItemAmid, [In, MarshalAs(UnmanagedType.LPWStr)] string __MIDL__IAMCompoundItem0004, [In] int fUseEffectiveFrom, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, MarshalAs(UnmanagedType.Struct)] ref object __MIDL__IAMCompoundItem0005);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteItemAttribute([In] ref GUIDVB pItemAmid, [In, MarshalAs(UnmanagedType.LPWStr)] string __MIDL__IAMCompoundItem0006);
        /// <summary>
        /// RevokeEffectivity is passed as a raw double, as in RevokeObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PastRevokeObject([In] ref GUIDVB SourceContextID, [In] double RevokeEffectivity);
    }
}
