// Members of the AMOm type library's interfaces that the vault API (015) calls and this part's declarations lacked.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
    // The common base of the collection interfaces: count, item by index or key, index of a key.
    public partial interface IAMTableViewCollectionBase
    {
        /// <summary>
        /// Declared as a method, not a property, so callers write Count() here, while
        /// AMPropertyCollection below has a Count property instead.
        /// </summary>
        int Count();
        /// <summary>
        /// Key and the result both travel as VARIANTs, so one object can carry either an int index
        /// or a string key; since Key goes by ref, the caller needs a local, for example object key
        /// = 2; var item = coll.Item(ref key);
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] ref object Key);
        /// <summary>
        /// A parameterized read appears in C# as a get_ method because a C# property cannot take a
        /// ref argument; it takes the same VARIANT key as Item and returns the position as an int.
        /// </summary>
        int get_Index([In, MarshalAs(UnmanagedType.Struct)] ref object Key);
    }

    public partial interface IAMTableViewCollection : IAMTableViewCollectionBase
    {
    }

    public partial interface IAMTableViewROCollection : IAMTableViewCollectionBase
    {
    }

    public partial interface IAMServerInfo2
    {
        int VersionNumber { get; }
        int BuildNumber { get; }
    }

    // The dispatch interface of the server object.
    public partial interface DAMServer
    {
    }

    public partial interface IAMSection
    {
        /// <summary>
        /// The collection comes back typed only as object, marshaled from IDispatch, so the caller
        /// casts it to the collection interface it expects for the Kind it passed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetTableViewCollection([In] int Kind);
        /// <summary>
        /// Turns the string form of an object ID into the GUIDVB struct that the other section
        /// members take by ref; GetLongIDFromShortID on IAMExtendedSection does the reverse.
        /// </summary>
        GUIDVB GetShortIDFromLongID([In, MarshalAs(UnmanagedType.BStr)] string ObjectID);
        /// <summary>
        /// The three sequence members are keyed by the pair of ObjectID and Name; ObjectID goes by
        /// ref, so it must be held in a variable, not passed as the direct result of a call such as
        /// GetShortIDFromLongID.
        /// </summary>
        void ResetSequence([In] ref GUIDVB ObjectID, [In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int Value);
        int get_NextSequenceNumber([In] ref GUIDVB ObjectID, [In, MarshalAs(UnmanagedType.BStr)] string Name);
        int get_SequenceNumber([In] ref GUIDVB ObjectID, [In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// The returned query implements IDisposable, so a caller can hold it in a using block.
        /// </summary>
        IAMObjectQuery get_NewQuery([In] int Kind, [In] int Flags);
        TRANSACTIONMODE TRANSACTIONMODE { get; }
    }

    public partial interface IAMExtendedSection
    {
        /// <summary>
        /// Marshaled as IUnknown, unlike the IDispatch-typed object members elsewhere here, so the
        /// caller gets a bare object and must cast it to a COM interface to use it.
        /// </summary>
        object CompoundItemService { [return: MarshalAs(UnmanagedType.IUnknown)] get; }
        GUIDVB GetContextOfObject([In] ref GUIDVB ObjectID);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLongIDFromShortID([In] ref GUIDVB ObjectID);
        AMObject GetObject([In] ref GUIDVB ObjectID);
    }

    public partial interface DAMSection
    {
        /// <summary>
        /// Both come back as IDispatch objects typed object; callers cast them to the interface
        /// they need.
        /// </summary>
        object SectionHost { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        object MetaStore { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    public partial interface IAMContext
    {
        string ID { [return: MarshalAs(UnmanagedType.BStr)] get; }
        bool IsUserContext { get; }
        /// <summary>
        /// Returned as object marshaled from IDispatch, so walking up the chain needs a cast at
        /// each step.
        /// </summary>
        object ParentContext { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    public partial interface IAMObject : IDisposable
    {
        /// <summary>
        /// IAMObject extends IDisposable, so an object typed by it can sit in a using block;
        /// AMObjectClass supplies Dispose as a runtime call.
        /// </summary>
        string LongID { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    public partial interface AMObject
    {
        object LaunchedObject { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    public partial interface IAMObjectQuery : IDisposable
    {
    }

    public partial interface IAMCompoundItem : IDisposable
    {
    }

    public partial interface IAMDataStore : IDisposable
    {
    }

    public partial interface IAMExtendedObject
    {
        /// <summary>
        /// Takes the same three leading arguments as SetAttribute, while GetAttribute takes the
        /// name alone.
        /// </summary>
        void DeleteAttribute([In] int PropertyLocation, [In] int PropertyEffectivityType, [In, MarshalAs(UnmanagedType.BStr)] string AttributeName);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAttribute([In, MarshalAs(UnmanagedType.BStr)] string AttributeName);
        /// <summary>
        /// Returns an int, not a bool, unlike the flags on DAMProperty.
        /// </summary>
        int IsLocked();
        /// <summary>
        /// The value goes by ref as a VARIANT, so it must be held in a local object first, for
        /// example object v = 5;.
        /// </summary>
        void SetAttribute([In] int PropertyLocation, [In] int PropertyEffectivityType, [In, MarshalAs(UnmanagedType.BStr)] string AttributeName, [In, MarshalAs(UnmanagedType.Struct)] ref object Value);
    }

    public partial interface IAMComRef
    {
        /// <summary>
        /// All members but Name and the two collections can be written; OwningClasses comes back as
        /// the read-only collection type and PropertySets as the writable one, and both share
        /// Count, Item and get_Index through the base interface.
        /// </summary>
        string CLSID { get; set; }
        string CodeBase { get; set; }
        string DisplayName { get; set; }
        string FileVersion { get; set; }
        int Flags { get; set; }
        string Name { get; }
        string TypeID { get; set; }
        IAMTableViewROCollection OwningClasses { get; }
        IAMTableViewCollection PropertySets { get; }
    }

    public partial interface DAMProperty
    {
        bool IsChanged { get; }
        bool IsDeleted { get; }
        bool IsReadOnly { get; }
    }

    public partial interface DAMPropertyDef2
    {
        int Location { get; set; }
    }

    public partial interface IAMPrivilege2
    {
        /// <summary>
        /// All three are ints with get and set, IsDTSAware included, so a caller stores numbers
        /// rather than true or false.
        /// </summary>
        int IsDTSAware { get; set; }
        int PrivilegeGroup { get; set; }
        int PrivilegeMode { get; set; }
    }

    public partial interface IAMPropertySet
    {
        string Name { get; }
    }

    public partial interface IAMPropertySet3
    {
        /// <summary>
        /// Export sits on IAMPropertySet3 while Name sits on IAMPropertySet; AMPropertySetClass
        /// implements both, so one object answers both casts.
        /// </summary>
        bool Export { get; set; }
    }

    public partial interface IICUserDB
    {
        /// <summary>
        /// Both return the untyped IICCollection; IICUserDB6 offers the same names typed as
        /// IICUsers and IICGroups.
        /// </summary>
        IICCollection Users { get; }
        IICCollection Groups { get; }
    }

    public partial interface IAMMetaStore
    {
        AMClass GetClassWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }

    public partial interface AMPropertyCollection
    {
        /// <summary>
        /// NewProperty returns its new item typed only as object, so the caller casts it.
        /// </summary>
        int Count { get; }
        string Name { get; }
        object PropertySet { get; }
        object NewProperty([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int PropertyEffectivityType);
    }
    // The same members on the classes that implement those interfaces.
    public partial class AMContextClass
    {
        /// <summary>
        /// Each member is extern with InternalCall and has no body, so the runtime supplies the
        /// call; as explicit implementations they are reachable only through the interface, so
        /// ((IAMContext)context).ID compiles while context.ID does not.
        /// </summary>
        extern string IAMContext.ID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern bool IAMContext.IsUserContext { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern object IAMContext.ParentContext { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class AMObjectClass
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.DeleteAttribute(int PropertyLocation, int PropertyEffectivityType, string AttributeName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.SetAttribute(int PropertyLocation, int PropertyEffectivityType, string AttributeName, ref object Value);
        extern object AMObject.LaunchedObject { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern string IAMObject.LongID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Dispose is implemented explicitly, so it is reached through IDisposable, as a using
        /// block does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IDisposable.Dispose();
    }

    public partial class AMPrivilegeClass
    {
        extern int IAMPrivilege2.IsDTSAware { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern int IAMPrivilege2.PrivilegeGroup { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern int IAMPrivilege2.PrivilegeMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class AMPropertyCollectionClass
    {
        extern int AMPropertyCollection.Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern string AMPropertyCollection.Name { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern object AMPropertyCollection.PropertySet { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object AMPropertyCollection.NewProperty(string Name, int PropertyEffectivityType);
    }

    public partial class AMPropertyDefClass
    {
        extern int DAMPropertyDef2.Location { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class AMPropertySetClass
    {
        extern string IAMPropertySet.Name { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern bool IAMPropertySet3.Export { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class AMComRefClass
    {
        extern string IAMComRef.CLSID { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAMComRef.CodeBase { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAMComRef.DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAMComRef.FileVersion { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern int IAMComRef.Flags { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAMComRef.Name { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern string IAMComRef.TypeID { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern IAMTableViewROCollection IAMComRef.OwningClasses { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern IAMTableViewCollection IAMComRef.PropertySets { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class AMPropertyClass
    {
        extern bool DAMProperty.IsChanged { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern bool DAMProperty.IsDeleted { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern bool DAMProperty.IsReadOnly { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class ICUserDBHostClass
    {
        extern IICCollection IICUserDB.Users { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern IICCollection IICUserDB.Groups { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class AMDataStoreClass
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IDisposable.Dispose();
    }

    public partial class AMTableViewCollectionClass
    {
        /// <summary>
        /// Public and virtual instead of explicit, so get_Index can be called on the class instance
        /// directly, not only through the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_Index([In, MarshalAs(UnmanagedType.Struct)] ref object Key);
    }

    public partial class AMTableViewROCollectionClass
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_Index([In, MarshalAs(UnmanagedType.Struct)] ref object Key);
    }
}
