/*
 * Declares the managed side of a COM query-set interface so that .NET code can call native set
 * operations. Most of its methods return another IAMCompoundItemQuery, which lets calls chain into
 * navigation, filtering, set algebra and mapping. The rest fill a table view, edit membership, or
 * report a count, an item or an index. The interface is ComImport and IUnknown-based, so the
 * runtime calls each member by its vtable slot. Declaration order, including property getters,
 * must therefore match the native interface exactly; reordering, inserting or removing a member
 * shifts every later slot.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
    /// <summary>
    /// The Guid is the IID the runtime requests through QueryInterface when a COM object is cast to
    /// this interface. A mismatch makes that cast throw InvalidCastException.
    /// </summary>
    [Guid("B34AA9AF-B4A7-71D6-A75B-002018345407"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMCompoundItemQuery {

        /// <summary>
        /// PreserveSig is not set, so a failing HRESULT is thrown as a COMException, and the native
        /// out-value becomes the return value. The result arrives as an interface pointer wrapped
        /// by the runtime. The int flags travel as plain 4-byte values, and amRole and pCtxIDs
        /// arrive as addresses, because ref on a struct marshals as a pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetChildren([In] ref GUIDVB amRole, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fRecurseCollect);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetParents([In] ref GUIDVB amRole, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fRecurseCollect);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetClassObjects([In] int fUseSecurityFilter);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetObjectClasses([In] int fUseSecurityFilter);

        /// <summary>
        /// pPropertyNames is passed as a pointer to a pointer to a null-terminated UTF-16 string,
        /// and pOperators as a pointer to an AMOPERATOR. UnmanagedType.Struct on pPropertyValues
        /// marshals the object as a pointer to a VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetRestrictedSet([In] int fOR, [In] uint ulPropertyCount, [In, MarshalAs(UnmanagedType.LPWStr)] ref string pPropertyNames, [In] ref AMOPERATOR pOperators, [In, MarshalAs(UnmanagedType.Struct)] ref object pPropertyValues, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fReadUncommitted);

        /// <summary>
        /// Results are written into the supplied pTableView rather than returned. If SortOnColumn,
        /// Ascending or DefaultValue are omitted, the caller sends -1, 1 and a null VARIANT. C#
        /// lets callers drop the trailing ref object argument only because the interface is
        /// ComImport.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoQuery([In] uint ulPropertyCount, [In, MarshalAs(UnmanagedType.LPWStr)] ref string pPropertyNames, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In, MarshalAs(UnmanagedType.Interface)] IAMTableViewWrite pTableView, [In] int fGetParentIDs, [In] ref GUIDVB ParentRole, [In] int lNumChildRoles, [In] ref GUIDVB pChildRoles, [Optional, DefaultParameterValue(-1), In] int SortOnColumn, [Optional, DefaultParameterValue(1), In] int Ascending, [Optional, DefaultParameterValue(null), In, MarshalAs(UnmanagedType.Struct)] ref object DefaultValue);

        /// <summary>
        /// [In, Out] on pValues copies the VARIANT back into the caller's object variable after the
        /// native call, so the same variable carries the input and the output.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetUniqueValues([In] uint ulPropertyCount, [In, MarshalAs(UnmanagedType.LPWStr)] ref string pPropertyNames, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fIncludeNotCategorised, [In] int fReadUncommitted, [In, MarshalAs(UnmanagedType.Interface)] IAMTableViewWrite pTableView, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object pValues);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetUnion([In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery pRightQuery);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetIntersection([In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery pRightQuery);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetDifference([In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery pRightQuery);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetInverse();

        /// <summary>
        /// DispId applies only to late-bound IDispatch calls. Here the getter is still called
        /// through its vtable slot between GetInverse and the indexer.
        /// </summary>
        [DispId(1610678283)]
        int Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// IndexerName makes the indexer's getter get_ItemID in metadata, while C# callers still
        /// write query[i].
        /// </summary>
        [IndexerName("ItemID")]
        [DispId(1610678284)]
        GUIDVB this[[In] int Item] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddItem([In] ref GUIDVB ItemID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveItem([In] ref GUIDVB ItemID);

        /// <summary>
        /// Unlike its siblings, this method returns the new set through an out parameter, and the
        /// method itself returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateEmptySet([MarshalAs(UnmanagedType.Interface)] out IAMCompoundItemQuery lplpAMCompoundItemQuery);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateLinkSet([In] ref GUIDVB ParentID, [In] ref GUIDVB Role, [In] int LinkMode, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int lLinkFlags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteLinkSet([In] ref GUIDVB ParentID, [In] ref GUIDVB Role, [In] int lNumCtx, [In] int lNumIsolationCtx, [In] ref GUIDVB pCtxIDs, [In] int lLinkFlags);

        /// <summary>
        /// This property getter takes a parameter and is declared as a plain method, since C#
        /// cannot declare an indexer with a by-ref argument. It yields a raw int rather than a
        /// bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_IsMemberOfSet([In] ref GUIDVB ItemID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReleaseSet([In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fKeepSrcHistory, [In] int fMaintainDstHistory);

        /// <summary>
        /// RootCtxID is passed by value, so its struct is copied into the call, unlike the other
        /// GUIDVB parameters, which are passed by address.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RevokeSet([In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fKeepSrcHistory, [In] double RevokeEffectivity, [In] GUIDVB RootCtxID);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetChildLinks([In] ref GUIDVB amRole, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetParentLinks([In] ref GUIDVB amRole, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetLinkChildren([In] ref GUIDVB amRole, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetLinkParents([In] ref GUIDVB amRole, [In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetObsoleteObjects([In] double fBefore, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void DropObjects();

        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_ObjectIndex([In] ref GUIDVB Item);

        /// <summary>
        /// pPropertyName here is a single LPWStr passed by value. It is valid only for the duration
        /// of the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetUniqueValueMap([In, MarshalAs(UnmanagedType.LPWStr)] string pPropertyName, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fReadUncommitted);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery GetRestrictedMap([In, MarshalAs(UnmanagedType.LPWStr)] string pPropertyName, [In] int fInMap, [In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery pValueMap, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fReadUncommitted);

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery MapValuesToObjects();

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery MapObjectsToValues();

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAMCompoundItemQuery RouteSet([In, MarshalAs(UnmanagedType.LPWStr)] string Route);
    }

}
