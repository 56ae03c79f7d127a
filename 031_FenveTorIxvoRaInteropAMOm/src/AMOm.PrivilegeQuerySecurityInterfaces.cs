/*
 * Declares COM interop interfaces and event delegates through which managed code calls a native
 * object model: privileges, extension and behavior registration, object queries, object security,
 * services, engine parameters and progress. Every interface member carries InternalCall with the
 * Runtime code type, so the runtime forwards each call to the COM object and no managed body
 * exists. Dual interfaces can also be reached late-bound through IDispatch by DispId, while the
 * IUnknown-only ones are bound purely by vtable slot, so member order inside each interface must
 * not change. Methods returning IAMObjectQuery can be chained before a void method that takes an
 * IAMTableView is called.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    // using Bdm;  -- nothing here uses the Bdm type library, which is not available (left as a comment)
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    [ComImport, DefaultMember("Name"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("C47DC6D6-C445-4555-A17E-EB90DC62C35B")]
    public partial interface IAMPrivilege2 : IAMPrivilege
    {
        /// <summary>
        /// DispId 0 is the IDispatch default-value id, which matches DefaultMember("Name") on the
        /// interface, so late-bound callers that read the object itself get Name. Read-only,
        /// marshaled back as a BSTR.
        /// </summary>
        [DispId(0)]
        string Name { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Getter and setter share one DispId, forming a property get/put pair under IDispatch; the
        /// string goes both ways as a BSTR.
        /// </summary>
        [DispId(0x60020001)]
        string DisplayName { [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Same get/put pairing as DisplayName, under its own DispId.
        /// </summary>
        [DispId(0x60020003)]
        string Category { [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Read-only, unlike Category, so SubCategory cannot be assigned from managed code through
        /// this interface.
        /// </summary>
        [DispId(0x60020005)]
        string SubCategory { [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Marshaled as an interface pointer in both directions, so assigning an IAMObject hands
        /// the native side a COM reference rather than a BSTR or VARIANT.
        /// </summary>
        [DispId(0x60020006)]
        IAMObject AssociatedObject { [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }

    /// <summary>
    /// Dual interface with a single registration method; the section and the component reference
    /// both cross as interface pointers.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("68CB6CF0-B4AD-11D0-A75C-002018345407")]
    public interface IAMRegisterExtension
    {
        /// <summary>
        /// Both arguments are In only, so nothing the native side does to them is copied back into
        /// these parameters.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RegisterExtension([MarshalAs(UnmanagedType.Interface), In] AMSection Section, [MarshalAs(UnmanagedType.Interface), In] AMComRef ComRef);
    }

    [ComImport, Guid("B34AA9B0-B4A7-61D7-A75B-002018345407"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public partial interface IAMObjectQuery
    {
        /// <summary>
        /// IUnknown-only interface, so calls bind by vtable slot in declaration order; the DispIds
        /// on its properties play no part in early-bound calls. The role goes by reference, and
        /// fContextIndependent defaults to 0 when omitted.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IAMObjectQuery GetChildren([In] ref GUIDVB amRole, [In] int fContextIndependent = 0);

        /// <summary>
        /// Mirror of GetChildren with the same by-reference role and the same int flag defaulting
        /// to 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IAMObjectQuery GetParents([In] ref GUIDVB amRole, [In] int fContextIndependent = 0);

        /// <summary>
        /// Takes no role, only the context flag; like the navigation methods it returns another
        /// IAMObjectQuery to chain on.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IAMObjectQuery GetClassObjects([In] int fContextIndependent = 0);

        /// <summary>
        /// ulPropertyCount is unsigned, so a negative count cannot be passed; property names come
        /// in as an IDispatch object while operators and values go by reference, the values as a
        /// VARIANT. fOR and both trailing flags are ints defaulting to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IAMObjectQuery GetRestrictedSet([In] int fOR, [In] uint ulPropertyCount, [In, MarshalAs(UnmanagedType.IDispatch)] object propertyNames, [In] ref AMOPERATOR pOperators, [In, MarshalAs(UnmanagedType.Struct)] ref object pPropertyValues, [In] int fContextIndependent = 0, [In] int fReadUncommitted = 0);

        /// <summary>
        /// Same shape as GetRestrictedSet, but property names are passed as a by-reference BSTR
        /// instead of an IDispatch collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IAMObjectQuery GetSimpleRestrictedSet([In] int fOR, [In] uint ulPropertyCount, [In, MarshalAs(UnmanagedType.BStr)] ref string propertyNames, [In] ref AMOPERATOR pOperators, [In, MarshalAs(UnmanagedType.Struct)] ref object pPropertyValues, [In] int fContextIndependent = 0, [In] int fReadUncommitted = 0);

        /// <summary>
        /// Returns nothing and takes an IAMTableView plus IDispatch property names. Optional
        /// defaults such as SortOn = -1 and Ascending = true are compiled into callers, so changing
        /// them here only takes effect once callers are rebuilt.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoQuery([In, MarshalAs(UnmanagedType.Interface)] IAMTableView objectTable, [In, MarshalAs(UnmanagedType.IDispatch)] object propertyNames, [In] int SortOn = -1, [In] bool Ascending = true);

        /// <summary>
        /// Names go as a by-reference BSTR with an explicit count, and the last argument is
        /// marshaled as a raw IUnknown rather than a typed interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoSimpleQuery([In] uint ulPropertyCount, [In, MarshalAs(UnmanagedType.BStr)] ref string pPropertyNames, [In, MarshalAs(UnmanagedType.IUnknown)] object lpUnk);

        /// <summary>
        /// Same table-view-plus-names shape as DoQuery, with three int flags that all default to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetUniqueValues([In, MarshalAs(UnmanagedType.Interface)] IAMTableView objectTable, [In, MarshalAs(UnmanagedType.IDispatch)] object propertyNames, [In] int fContextIndependent = 0, [In] int fIncludeNotCategorised = 0, [In] int fReadUncommitted = 0);

        /// <summary>
        /// pValues is In and Out, so the VARIANT passed by reference is marshaled to the native
        /// side and back, and the caller's variable can hold a different value afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetSimpleUniqueValues([In, MarshalAs(UnmanagedType.Interface)] IAMTableView pTableView, [In, MarshalAs(UnmanagedType.Struct), Out] ref object pValues, [In] uint ulPropertyCount, [In, MarshalAs(UnmanagedType.BStr)] ref string pPropertyNames, [In] int fContextIndependent = 0, [In] int fIncludeNotCategorised = 0, [In] int fReadUncommitted = 0);

        /// <summary>
        /// Combines this query with pRightQuery; since the result is again an IAMObjectQuery,
        /// union, intersection and difference can be nested.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IAMObjectQuery GetUnion([In, MarshalAs(UnmanagedType.Interface)] IAMObjectQuery pRightQuery);

        /// <summary>
        /// Same signature as GetUnion, taking the right-hand query as an interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IAMObjectQuery GetIntersection([In, MarshalAs(UnmanagedType.Interface)] IAMObjectQuery pRightQuery);

        /// <summary>
        /// Argument order matters here: this query is the left operand and pRightQuery the right.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IAMObjectQuery GetDifference([In, MarshalAs(UnmanagedType.Interface)] IAMObjectQuery pRightQuery);

        /// <summary>
        /// Takes no arguments and returns another IAMObjectQuery to chain on.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IAMObjectQuery GetInverse();

        /// <summary>
        /// Read-only property whose getter is a vtable slot in this IUnknown interface; the DispId
        /// does not affect early-bound calls.
        /// </summary>
        [DispId(0x6001000D)]
        IAMCompoundItemQuery CompoundItemQuery { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// fOwning is the only int flag here that defaults to 1 rather than 0; the role goes by
        /// reference like the navigation methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CreateLinkSet([In, MarshalAs(UnmanagedType.Interface)] IAMObject ParentObject, [In] ref GUIDVB Role, [In] int fOwning = 1);

        /// <summary>
        /// Counterpart of CreateLinkSet with the same parent and role arguments but no ownership
        /// flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DeleteLinkSet([In, MarshalAs(UnmanagedType.Interface)] IAMObject ParentObject, [In] ref GUIDVB Role);

        /// <summary>
        /// Read-only int property with a getter only.
        /// </summary>
        [DispId(0x60010010)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Returns an int for the item id passed by reference.
        /// </summary>
        [DispId(0x60010011), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] // C# has no by-ref indexer: its getter, as a method.
        int get_IsMemberOfSet([In] ref GUIDVB ItemID);

        /// <summary>
        /// lNumCtx gives the count, pCtxIDs is passed by reference, and both history flags are ints
        /// with no defaults, so callers must supply all four.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ReleaseSet([In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fKeepSrcHistory, [In] int fMaintainDstHistory);

        /// <summary>
        /// Unlike the other members, CtxID is passed by value rather than by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RevokeSet([In] GUIDVB CtxID, [In] int fKeepSrcHistory);

        /// <summary>
        /// Parameterless and returns another IAMObjectQuery, so it fits anywhere in a chain.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IAMObjectQuery ContextFilter();

        /// <summary>
        /// The link-based variants share the GetChildren signature: a by-reference role and a
        /// context flag defaulting to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IAMObjectQuery GetChildLinks([In] ref GUIDVB amRole, [In] int fContextIndependent = 0);

        /// <summary>
        /// Same signature as GetChildLinks, in the parent direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IAMObjectQuery GetParentLinks([In] ref GUIDVB amRole, [In] int fContextIndependent = 0);

        /// <summary>
        /// Same by-reference role and flag as the other link navigation methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IAMObjectQuery GetLinkChildren([In] ref GUIDVB amRole, [In] int fContextIndependent = 0);

        /// <summary>
        /// Same by-reference role and flag as GetLinkChildren.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IAMObjectQuery GetLinkParents([In] ref GUIDVB amRole, [In] int fContextIndependent = 0);

        /// <summary>
        /// Only the context flag, defaulting to 0, like GetClassObjects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IAMObjectQuery GetObjectClasses([In] int fContextIndependent = 0);
    }

    /// <summary>
    /// IUnknown-only interface whose accessors are written as explicit get_/set_ methods so each
    /// one takes its own vtable slot in declaration order.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("77CB6B0E-B4AD-11D0-A75C-002018345407")]
    public interface IAMObjectSecurity
    {
        /// <summary>
        /// Setter comes before its getter; since slots follow declaration order, swapping them
        /// would send calls to the wrong native entry. Data crosses as a by-reference VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ObjectSecurityData([In, MarshalAs(UnmanagedType.Struct)] ref object ObjectSecurityData);
        /// <summary>
        /// SpecialName marks this and its setter as accessor methods; the value comes back as a
        /// VARIANT in an object.
        /// </summary>
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)]
        object get_ObjectSecurityData();

        /// <summary>
        /// Read-only access rights returned as an AMACCESSRIGHTS value.
        /// </summary>
        [DispId(0x60010002)]
        AMACCESSRIGHTS ObjectAccessRights { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Per-role custom data: the role goes by reference and the data as a VARIANT, again setter
        /// before getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_CustomSecurityData([In] ref GUIDVB Role, [In, MarshalAs(UnmanagedType.Struct)] ref object CustomSecurityData);
        /// <summary>
        /// Reads the custom VARIANT for the given role.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object get_CustomSecurityData([In] ref GUIDVB Role);

        /// <summary>
        /// Rights for a role, read through the same by-reference role as the custom data methods.
        /// </summary>
        [DispId(0x60010005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] // C# has no by-ref indexer: its getter, as a method.
        AMACCESSRIGHTS get_CustomAccessRights([In] ref GUIDVB Role);

        /// <summary>
        /// Inheritance data keyed by role, following the same setter-then-getter order as the
        /// custom data.
        /// </summary>
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_InheritanceSecurityData([In] ref GUIDVB Role, [In, MarshalAs(UnmanagedType.Struct)] ref object InheritanceSecurityData);
        /// <summary>
        /// Reads the inheritance VARIANT for the given role.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        object get_InheritanceSecurityData([In] ref GUIDVB Role);
        /// <summary>
        /// Last slot of the interface, giving inheritance rights for a role.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        AMACCESSRIGHTS get_InheritanceAccessRights([In] ref GUIDVB Role);
    }

    /// <summary>
    /// IUnknown-only service interface with a description, argument lookup, registration and a
    /// hidden write-only key.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("CD277A24-A062-11D0-8697-00004B2068BC")]
    public interface IAMOmlService
    {
        /// <summary>
        /// Read-only description returned as a BSTR.
        /// </summary>
        [DispId(0x60010000)]
        string Description { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Arguments is an out VARIANT, so the caller's variable is only written by the call and
        /// need not be set first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetArguments([In, MarshalAs(UnmanagedType.BStr)] string DataStore, [MarshalAs(UnmanagedType.Struct)] out object Arguments);

        /// <summary>
        /// Takes the store name as a BSTR and the arguments as a by-reference VARIANT, the same
        /// form GetArguments returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Register([In, MarshalAs(UnmanagedType.BStr)] string DataStore, [In, MarshalAs(UnmanagedType.Struct)] ref object Arguments);

        /// <summary>
        /// Write-only property; FHidden hides it from type-library browsers without blocking calls.
        /// </summary>
        [DispId(0x60010003)]
        string InstalledDataStoresKey { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// Dual interface with a single password-change method.
    /// </summary>
    [ComImport, Guid("77CB6B1E-B4AD-21D0-A75C-002018345407"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMOracleEngineParameters
    {
        /// <summary>
        /// All three strings go In as BSTRs, and nothing is returned.
        /// </summary>
        [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ChangePassword([In, MarshalAs(UnmanagedType.BStr)] string Instance, [In, MarshalAs(UnmanagedType.BStr)] string OldPassword, [In, MarshalAs(UnmanagedType.BStr)] string NewPassword);
    }

    /// <summary>
    /// Dual interface with two write-only int properties for reporting progress.
    /// </summary>
    [ComImport, Guid("77CB6B09-B4AD-11D0-A75C-002018345407"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMProgress
    {
        /// <summary>
        /// Setter only, with the DispId repeated on the accessor so IDispatch callers reach the
        /// put.
        /// </summary>
        [DispId(0x60020000)]
        int TotalCount { [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// Setter only, like TotalCount, so callers cannot read progress back through this
        /// interface.
        /// </summary>
        [DispId(0x60020001)]
        int CurrentProgress { [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
    }

    /// <summary>
    /// Not exposed to COM. Ok is a ref parameter, so a handler can change it and the raising code
    /// sees the new value.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMPropertyEvents_PropertyAccessedEventHandler([In, MarshalAs(UnmanagedType.Interface)] AMProperty Property, [Out, In] ref bool Ok);

    /// <summary>
    /// Handler receives the object id as a string and the property as an interface.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMPropertyEvents_PropertyChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string ObjectID, [In, MarshalAs(UnmanagedType.Interface)] AMProperty Property);

    /// <summary>
    /// OldValue arrives as a by-reference VARIANT next to the property.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMPropertyEvents_PropertyModifiedEventHandler([In, MarshalAs(UnmanagedType.Interface)] AMProperty Property, [In, MarshalAs(UnmanagedType.Struct)] ref object OldValue);

    /// <summary>
    /// Dual interface with one registration method that takes a section.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("68CB6CB1-B4AD-11D0-A75C-002018345407")]
    public interface IAMRegisterBehavior
    {
        /// <summary>
        /// The section is passed as an interface pointer.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RegisterSystemBehaviors([In, MarshalAs(UnmanagedType.Interface)] AMSection Section);
    }

    /// <summary>
    /// Derived COM interface that redeclares the base method so it keeps the first slot before the
    /// members it adds.
    /// </summary>
    [ComImport, Guid("F4EC3659-7CCD-4210-BEB9-3CA8CA57EC83"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMRegisterBehavior2 : IAMRegisterBehavior
    {
        /// <summary>
        /// The new keyword hides the inherited declaration while keeping the same DispId.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void RegisterSystemBehaviors([In, MarshalAs(UnmanagedType.Interface)] AMSection Section);

        /// <summary>
        /// IndexerName makes the getter appear as RegistrationStatusSystemBehaviors to other
        /// languages, while C# callers index by section; it returns an int and has no setter.
        /// </summary>
        [DispId(0x60030000), IndexerName("RegistrationStatusSystemBehaviors")]
        int this[[In, MarshalAs(UnmanagedType.Interface)] AMSection Section] { [DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Counterpart of RegisterSystemBehaviors, declared last so it follows the indexer in slot
        /// order.
        /// </summary>
        [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnregisterSystemBehaviors([In, MarshalAs(UnmanagedType.Interface)] AMSection Section);
    }
}
