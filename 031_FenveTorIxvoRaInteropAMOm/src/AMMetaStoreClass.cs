/*
 * Lets managed code create a COM coclass and call into it without writing any method bodies. Every
 * member here is extern and marked InternalCall, so the runtime routes each call to the underlying
 * COM object and marshals arguments and results across the boundary. Strings go across as BSTRs
 * marked In, so the COM side never writes them back. Interface results come back as
 * runtime-callable wrappers typed to the declared interfaces. The class implements several
 * versioned interfaces, and the members that recur in IAMMetaStore2 through IAMMetaStore5 are
 * declared again explicitly for each version, while a smaller set is public virtual. No state is
 * kept on the managed side: whatever state exists lives in the COM object, and every call reaches
 * that object only through the wrapper the runtime creates when the class is instantiated.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("67CB6C95-B4AD-11D0-A75C-002018345407")]
  [ComImport]
  public partial class AMMetaStoreClass : IAMMetaStore, AMMetaStore, IAMMetaStore2, IAMMetaStore3, IAMRoleBasedSecurityDefinition, IAMMetaStore4, IAMMetaStore5
  {
    /// <summary>
    /// DispId fixes the dispatch identifier that late-bound IDispatch callers use for this member.
    /// It must match the identifier the COM type library assigns to the method. Otherwise a
    /// name-based call through IDispatch resolves to a different member or fails. A null interface
    /// pointer returned by COM arrives here as null, so a caller that does not check can hit a
    /// NullReferenceException on first use.
    /// </summary>
    [DispId(1610743808)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMClass NewClass([MarshalAs(UnmanagedType.BStr), In] string Name);

    [DispId(1610743809)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMComRef NewUIExtension([MarshalAs(UnmanagedType.BStr), In] string Name);

    [DispId(1610743810)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMComRef NewLogicExtension([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// The attributes are listed in a different order from the neighbouring members. Attribute
    /// order on a member has no meaning in C#, so reordering them here or elsewhere changes neither
    /// compilation nor marshaling.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610743811)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMPropertySet NewPropertySet([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// Takes a single BSTR name, like NewClass. The managed side does nothing for an unknown, empty
    /// or null name. Any failing HRESULT from the COM object is turned by interop into a managed
    /// exception, usually a COMException carrying that HRESULT, and it propagates to the caller.
    /// </summary>
    [DispId(1610743816)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMClass GetClassWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610743817)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMComRef GetUIExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [DispId(1610743818)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMComRef GetLogicExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [DispId(1610743819)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern AMPropertySet GetPropertySetWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// Takes a TypeID string rather than a Name. It returns AMTableViewROCollection, the same type
    /// as AllPropertyDefs, not the AMTableViewCollection type returned by the Classes,
    /// UIExtensions, LogicExtensions and PropertySets properties.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(1610743823)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern AMTableViewROCollection GetUIExtensionsWithTypeID([MarshalAs(UnmanagedType.BStr), In] string TypeID);

    /// <summary>
    /// This is an explicit implementation, so it can be reached only through an IAMMetaStore2
    /// reference; a variable typed as the class sees the public NewClass instead. The same
    /// signature is declared again for IAMMetaStore3, 4 and 5. A signature change must therefore be
    /// made in each copy and in each interface, because an explicit implementation that no longer
    /// matches its interface member stops the class from compiling.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMClass IAMMetaStore2.NewClass([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore2.NewUIExtension([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore2.NewLogicExtension([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMPropertySet IAMMetaStore2.NewPropertySet([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// None of the properties in this class is public; every one is an explicit interface
    /// implementation. Code holding the class type must cast to one of the interfaces to read
    /// Classes or any other property. This property declares only a getter, so nothing in this
    /// class assigns the collection.
    /// </summary>
    extern AMTableViewCollection IAMMetaStore2.Classes
    {
      // FSource marks the getter in the type library as returning an object that is a source of
      // events. It is type-library metadata and does not change how the returned interface pointer
      // is marshaled.
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore2.UIExtensions
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore2.LogicExtensions
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore2.PropertySets
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMClass IAMMetaStore2.GetClassWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore2.GetUIExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore2.GetLogicExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMPropertySet IAMMetaStore2.GetPropertySetWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// IDispatch marshaling returns a plain object. The caller gets a late-bound COM object whose
    /// members are reached by name, for example through dynamic or reflection, instead of through a
    /// typed interface. If the COM side returns no object, the result is null.
    /// </summary>
    extern object IAMMetaStore2.MetaStoreHost
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }

    /// <summary>
    /// A read-write string property: the getter returns a BSTR converted to a managed string, and
    /// the setter's value is converted to a BSTR and passed In only. Assigning null sends a null
    /// BSTR, and the COM object decides how to treat it.
    /// </summary>
    extern string IAMMetaStore2.MetaStoreHostCOMClass
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMTableViewROCollection IAMMetaStore2.GetUIExtensionsWithTypeID([MarshalAs(UnmanagedType.BStr), In] string TypeID);

    /// <summary>
    /// AllPropertyDefs returns the read-only collection type, like GetUIExtensionsWithTypeID. The
    /// four properties above it return AMTableViewCollection.
    /// </summary>
    extern AMTableViewROCollection IAMMetaStore2.AllPropertyDefs
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    /// <summary>
    /// Public virtual, so a class-typed variable can call it directly. Unlike the first nine public
    /// members, it has no DispId attribute. Matching explicit declarations for IAMMetaStore3, 4 and
    /// 5 appear further down with the same signature.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern AMLookupList NewLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMLookupList GetLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern AMComplexLookupList NewComplexLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMComplexLookupList GetComplexLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// StandardBehavior returns AMComRef, the same type as the UI and logic extension look-ups. A
    /// caller therefore handles its result through the same interface as those look-ups.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern AMComRef StandardBehavior([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// The IAMMetaStore3 declarations repeat each IAMMetaStore2 member above. They add LookupLists,
    /// ComplexLookupLists, the lookup-list factories and look-ups, UseRoleBasedSecurity and
    /// StandardBehavior, each declared explicitly again.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMClass IAMMetaStore3.NewClass([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore3.NewUIExtension([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore3.NewLogicExtension([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMPropertySet IAMMetaStore3.NewPropertySet([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern AMTableViewCollection IAMMetaStore3.Classes
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore3.UIExtensions
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore3.LogicExtensions
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore3.PropertySets
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMClass IAMMetaStore3.GetClassWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore3.GetUIExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore3.GetLogicExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMPropertySet IAMMetaStore3.GetPropertySetWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern object IAMMetaStore3.MetaStoreHost
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }

    extern string IAMMetaStore3.MetaStoreHostCOMClass
    {
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMTableViewROCollection IAMMetaStore3.GetUIExtensionsWithTypeID([MarshalAs(UnmanagedType.BStr), In] string TypeID);

    extern AMTableViewROCollection IAMMetaStore3.AllPropertyDefs
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMLookupList IAMMetaStore3.NewLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// The class has no public LookupLists, so it can be read only through an IAMMetaStore3,
    /// IAMMetaStore4 or IAMMetaStore5 reference, each of which has its own declaration here.
    /// </summary>
    extern AMTableViewCollection IAMMetaStore3.LookupLists
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMLookupList IAMMetaStore3.GetLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComplexLookupList IAMMetaStore3.NewComplexLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern AMTableViewCollection IAMMetaStore3.ComplexLookupLists
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMComplexLookupList IAMMetaStore3.GetComplexLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// The bool carries no MarshalAs attribute, so COM interop uses the default for interface
    /// members, VARIANT_BOOL. True goes across as -1 and false as 0, and any nonzero value coming
    /// back reads as true. The setter's value is In only.
    /// </summary>
    extern bool IAMMetaStore3.UseRoleBasedSecurity
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      set;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMComRef IAMMetaStore3.StandardBehavior([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// Takes two BSTR arguments, Name and DisplayName. GetPrivilegeWithName below takes only a Name
    /// argument, and NewUserRole and GetUserRoleWithName follow the same two-argument and
    /// one-argument shape.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMPrivilege NewPrivilege([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.BStr), In] string DisplayName);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern AMPrivilege GetPrivilegeWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMUserRole NewUserRole([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.BStr), In] string DisplayName);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AMUserRole GetUserRoleWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// Returns void. The only failure signal is a failing HRESULT, which interop raises as a
    /// managed exception. A normal return says nothing about how many assignments, if any, were
    /// affected.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void RemoveAssignments([MarshalAs(UnmanagedType.BStr), In] string UserOrUsergroup);

    /// <summary>
    /// The IAMMetaStore4 declarations repeat each IAMMetaStore3 member and add
    /// UseVisibilityFiltering. GetRoutedPropertyDefWithName follows them as a public virtual
    /// member, not as an explicit one.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMClass IAMMetaStore4.NewClass([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore4.NewUIExtension([MarshalAs(UnmanagedType.BStr), In] string Name);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMComRef IAMMetaStore4.NewLogicExtension([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMPropertySet IAMMetaStore4.NewPropertySet([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern AMTableViewCollection IAMMetaStore4.Classes
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore4.UIExtensions
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore4.LogicExtensions
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore4.PropertySets
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      get;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMClass IAMMetaStore4.GetClassWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore4.GetUIExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore4.GetLogicExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMPropertySet IAMMetaStore4.GetPropertySetWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern object IAMMetaStore4.MetaStoreHost
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }

    extern string IAMMetaStore4.MetaStoreHostCOMClass
    {
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMTableViewROCollection IAMMetaStore4.GetUIExtensionsWithTypeID([MarshalAs(UnmanagedType.BStr), In] string TypeID);

    extern AMTableViewROCollection IAMMetaStore4.AllPropertyDefs
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMLookupList IAMMetaStore4.NewLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern AMTableViewCollection IAMMetaStore4.LookupLists
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMLookupList IAMMetaStore4.GetLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComplexLookupList IAMMetaStore4.NewComplexLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern AMTableViewCollection IAMMetaStore4.ComplexLookupLists
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComplexLookupList IAMMetaStore4.GetComplexLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern bool IAMMetaStore4.UseRoleBasedSecurity
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      set;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMComRef IAMMetaStore4.StandardBehavior([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// Uses the same VARIANT_BOOL marshaling as UseRoleBasedSecurity. The two flags are separate
    /// properties, and nothing in this class links a change to one with the other.
    /// </summary>
    extern bool IAMMetaStore4.UseVisibilityFiltering
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      set;
    }

    /// <summary>
    /// RPT_DOCUMENTS is a C# optional value that the compiler writes into each call site. A call
    /// through the class type that leaves out the second argument therefore sends RPT_DOCUMENTS,
    /// and changing this default affects callers only after they are recompiled. The enum crosses
    /// to COM as its underlying integer value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern AMPropertyDef GetRoutedPropertyDefWithName([MarshalAs(UnmanagedType.BStr), In] string Name, [In] ROUTEDPROPTYPE TypeOfRoutedProperty = ROUTEDPROPTYPE.RPT_DOCUMENTS);

    /// <summary>
    /// The IAMMetaStore5 declarations repeat each IAMMetaStore4 member and also declare
    /// GetRoutedPropertyDefWithName explicitly.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMClass IAMMetaStore5.NewClass([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore5.NewUIExtension([MarshalAs(UnmanagedType.BStr), In] string Name);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMComRef IAMMetaStore5.NewLogicExtension([MarshalAs(UnmanagedType.BStr), In] string Name);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMPropertySet IAMMetaStore5.NewPropertySet([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// Each version's Classes getter is its own extern declaration. Reading Classes through an
    /// IAMMetaStore2 reference and through an IAMMetaStore5 reference calls through different
    /// interfaces, each obtained from the same COM object.
    /// </summary>
    extern AMTableViewCollection IAMMetaStore5.Classes
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore5.UIExtensions
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore5.LogicExtensions
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    extern AMTableViewCollection IAMMetaStore5.PropertySets
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMClass IAMMetaStore5.GetClassWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore5.GetUIExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMComRef IAMMetaStore5.GetLogicExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMPropertySet IAMMetaStore5.GetPropertySetWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern object IAMMetaStore5.MetaStoreHost
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }

    /// <summary>
    /// Same BSTR get and set as the IAMMetaStore2 to IAMMetaStore4 copies. Whether the copies share
    /// one value is up to the COM object, since none of them keeps a managed field.
    /// </summary>
    extern string IAMMetaStore5.MetaStoreHostCOMClass
    {
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMTableViewROCollection IAMMetaStore5.GetUIExtensionsWithTypeID([MarshalAs(UnmanagedType.BStr), In] string TypeID);

    extern AMTableViewROCollection IAMMetaStore5.AllPropertyDefs
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMLookupList IAMMetaStore5.NewLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern AMTableViewCollection IAMMetaStore5.LookupLists
    {
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMLookupList IAMMetaStore5.GetLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMComplexLookupList IAMMetaStore5.NewComplexLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern AMTableViewCollection IAMMetaStore5.ComplexLookupLists
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      [TypeLibFunc(TypeLibFuncFlags.FSource)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMComplexLookupList IAMMetaStore5.GetComplexLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern bool IAMMetaStore5.UseRoleBasedSecurity
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      set;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    extern AMComRef IAMMetaStore5.StandardBehavior([MarshalAs(UnmanagedType.BStr), In] string Name);

    extern bool IAMMetaStore5.UseVisibilityFiltering
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      set;
    }

    /// <summary>
    /// Carries the same RPT_DOCUMENTS default as the public member. For a call made through an
    /// IAMMetaStore5 reference, C# takes the default from the interface's declaration, not from
    /// this one, so the two can drift apart without any compile error here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern AMPropertyDef IAMMetaStore5.GetRoutedPropertyDefWithName([MarshalAs(UnmanagedType.BStr), In] string Name, [In] ROUTEDPROPTYPE TypeOfRoutedProperty = ROUTEDPROPTYPE.RPT_DOCUMENTS);

    /// <summary>
    /// Returns a BSTR converted to a string, and also writes a ROUTEDPROPTYPE through the out
    /// parameter. The caller must supply a variable for it, and the value set by the COM object is
    /// available only after the call returns. That enum has the same type as the second parameter
    /// of GetRoutedPropertyDefWithName, so it can be passed straight to that method.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetUndecoratedRoutedPropertyName([MarshalAs(UnmanagedType.BStr), In] string RouteToFolderAttribute, out ROUTEDPROPTYPE TypeOfRoutedProperty);
  }
}
