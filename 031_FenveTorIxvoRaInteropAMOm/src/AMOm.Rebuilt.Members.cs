/*
 * Extends partial COM interop declarations of the AMOm object model with members for contexts,
 * metastores, data stores, property definitions, property and table-view events, table-view counts
 * and role-based security. The interface blocks are signature lists: each merges at compile time
 * with the other declarations of the same interface, and calls go through whatever COM object sits
 * behind the reference, with strings crossing as BSTR and objects as interface pointers. The class
 * blocks declare extern members with no managed body, so the runtime supplies each get, set, add
 * and remove. Members without an interface prefix are public virtual; those prefixed with an
 * interface name are explicit implementations.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
    // Members AMContextClass implements for IAMContext2 that its declaration here lacks (copied from the class).
    public partial interface IAMContext2
    {
        /// <summary>
        /// Both properties return the AMContext coclass interface, which derives from IAMContext,
        /// so the parent or user context can be used as an IAMContext without a cast.
        /// </summary>
        FenveTor.IxvoRa.Interop.AMOm.AMContext UserContext { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMContext ParentContext { get; }
        /// <summary>
        /// Name crosses as a BSTR and Flags as the CTX_FLAGS enum; lpAMContextClass is [Optional],
        /// so C# callers may pass only Name and Flags. The new sub-context comes back as a COM
        /// interface pointer typed AMContext.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext NewSubContext([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS Flags, [In()] [Optional()] [MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMClass lpAMContextClass);
        /// <summary>
        /// GetSubContext finds a child by its ID string, while RemoveSubContext below takes the
        /// AMContext object itself, so a caller holding only an ID resolves it here before removing
        /// it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext GetSubContext([In()] [MarshalAs(UnmanagedType.BStr)] string ID);
        void RemoveSubContext([In()] [MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMContext SubContext);
        /// <summary>
        /// AccessRights returns the [Flags] enum AMACCESSRIGHTS, which declares no named values, so
        /// callers test bits on the raw value, e.g. ((int)ctx.AccessRights &amp; 1) != 0 checks the
        /// lowest bit.
        /// </summary>
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights { get; }
        /// <summary>
        /// Flags is read and written with the same CTX_FLAGS type that NewSubContext takes as its
        /// second argument.
        /// </summary>
        FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS Flags { get; set; }
        /// <summary>
        /// Looks up a context by the BSTR UserName; GetUserContextForUser2 on IAMContext3 takes the
        /// same name plus a WorkIsolationMode switch.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext GetUserContextForUser([In()] [MarshalAs(UnmanagedType.BStr)] string UserName);
    }

    // Members AMContextClass implements for IAMContext3 that its declaration here lacks (copied from the class).
    public partial interface IAMContext3
    {
        /// <summary>
        /// IAMContext3 repeats IAMContext2's eight members with identical signatures and adds only
        /// GetUserContextForUser2 at the end; a call through an IAMContext3 reference binds to
        /// these declarations.
        /// </summary>
        FenveTor.IxvoRa.Interop.AMOm.AMContext UserContext { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMContext ParentContext { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext NewSubContext([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS Flags, [In()] [Optional()] [MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMClass lpAMContextClass);
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext GetSubContext([In()] [MarshalAs(UnmanagedType.BStr)] string ID);
        void RemoveSubContext([In()] [MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMContext SubContext);
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS Flags { get; set; }
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext GetUserContextForUser([In()] [MarshalAs(UnmanagedType.BStr)] string UserName);
        /// <summary>
        /// WorkIsolationMode has no MarshalAs, so in COM calls it takes bool's default marshaling
        /// as a VARIANT_BOOL, where true crosses as -1 and false as 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext GetUserContextForUser2([In()] [MarshalAs(UnmanagedType.BStr)] string UserName, [In()] bool WorkIsolationMode);
    }

    // Members AMContextClass implements for IAMContext4 that its declaration here lacks (copied from the class).
    public partial interface IAMContext4
    {
        /// <summary>
        /// IAMContext4 lists exactly the same nine members as IAMContext3, in the same order and
        /// with the same signatures, so code written against either interface calls the same
        /// methods by name.
        /// </summary>
        FenveTor.IxvoRa.Interop.AMOm.AMContext UserContext { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMContext ParentContext { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext NewSubContext([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS Flags, [In()] [Optional()] [MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMClass lpAMContextClass);
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext GetSubContext([In()] [MarshalAs(UnmanagedType.BStr)] string ID);
        void RemoveSubContext([In()] [MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMContext SubContext);
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS Flags { get; set; }
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext GetUserContextForUser([In()] [MarshalAs(UnmanagedType.BStr)] string UserName);
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMContext GetUserContextForUser2([In()] [MarshalAs(UnmanagedType.BStr)] string UserName, [In()] bool WorkIsolationMode);
    }

    // Members AMMetaStoreClass implements for IAMMetaStore2 that its declaration here lacks (copied from the class).
    public partial interface IAMMetaStore2
    {
        /// <summary>
        /// NewClass and GetClassWithName take the same BSTR Name and both return AMClass; the four
        /// collection properties return AMTableViewCollection, which also carries BeforeAdd,
        /// AfterAdd, BeforeRemove, AfterRemove and ItemMoved through
        /// IAMTableViewCollectionEvents_Event.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMClass NewClass([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertySet NewPropertySet([MarshalAs(UnmanagedType.BStr), In] string Name);
        AMTableViewCollection Classes { get; }
        AMTableViewCollection UIExtensions { get; }
        AMTableViewCollection LogicExtensions { get; }
        AMTableViewCollection PropertySets { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMClass GetClassWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertySet GetPropertySetWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
    }

    // Members AMMetaStoreClass implements for IAMMetaStore3 that its declaration here lacks (copied from the class).
    public partial interface IAMMetaStore3
    {
        /// <summary>
        /// IAMMetaStore3 starts with IAMMetaStore2's eight members in the same order, then adds two
        /// groups of three for lookup lists and complex lookup lists, each group holding a New
        /// method, a collection and a GetWithName lookup.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMClass NewClass([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertySet NewPropertySet([MarshalAs(UnmanagedType.BStr), In] string Name);
        AMTableViewCollection Classes { get; }
        AMTableViewCollection UIExtensions { get; }
        AMTableViewCollection LogicExtensions { get; }
        AMTableViewCollection PropertySets { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMClass GetClassWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertySet GetPropertySetWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        /// <summary>
        /// A list made with NewLookupList is an AMLookupList, whose Name, Values and AddValue
        /// members come from IAMLookupList; GetLookupListWithName returns the same type by name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLookupList NewLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);
        AMTableViewCollection LookupLists { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLookupList GetLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComplexLookupList NewComplexLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);
        AMTableViewCollection ComplexLookupLists { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComplexLookupList GetComplexLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
    }

    // Members AMDataStoreClass implements for IAMDataStore that its declaration here lacks (copied from the class).
    public partial interface IAMDataStore
    {
        /// <summary>
        /// All three take only an [Optional] IAMProgress interface pointer, so each can be called
        /// with no arguments, e.g. store.FullBackup().
        /// </summary>
        void IncrementalBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        void FullBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        void PrepareForBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
    }

    // Members AMDataStoreClass implements for IAMDataStore2 that its declaration here lacks (copied from the class).
    public partial interface IAMDataStore2
    {
        /// <summary>
        /// Only Name is required. Left out, fUserMode becomes 1 and TRANSACTIONMODE becomes
        /// TM_READCOMMITTEDCACHED through DefaultParameterValue, while lpAMContext, lpMetaStore and
        /// lpAMAsyncErrorSink are [Optional] interface pointers. The result is an IAMSection, which
        /// is IDisposable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectToSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// lpMoment is a required VARIANT passed by ref, so the moment must sit in an object
        /// variable before the call, e.g. object m = value; ConnectToSectionAtMoment(name, ref m);
        /// the optional parameters after it match ConnectToSection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectToSectionAtMoment([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// The three version-number members key on a GUIDVB Role passed by ref, so the role must be
        /// held in a variable; [In] marks it as input only, and the number itself is a plain int.
        /// </summary>
        int GetDataVersionNumber([In] ref GUIDVB Role);
        void PutDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        void UpdateDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        void IncrementalBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        void FullBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// ImportStreamsToo is an int flag rather than a bool, and SourceDataStore is typed
        /// IAMDataStore, so any data store reference can be passed as the source.
        /// </summary>
        void Import([In, MarshalAs(UnmanagedType.Interface)] IAMDataStore SourceDataStore, [In] int ImportStreamsToo, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        void PrepareForBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
    }

    // Members AMDataStoreClass implements for IAMDataStore3 that its declaration here lacks (copied from the class).
    public partial interface IAMDataStore3
    {
        /// <summary>
        /// IAMDataStore3 repeats IAMDataStore2's nine members in the same order before adding
        /// ConnectToSection2 and ConnectToSectionAtMoment2.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectToSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectToSectionAtMoment([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        int GetDataVersionNumber([In] ref GUIDVB Role);
        void PutDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        void UpdateDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        void IncrementalBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        void FullBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        void Import([In, MarshalAs(UnmanagedType.Interface)] IAMDataStore SourceDataStore, [In] int ImportStreamsToo, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        void PrepareForBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// ConnectToSection2 inserts int Reserved, default 1, between fUserMode and lpMetaStore, so
        /// positional arguments shift: a ConnectToSection(name, ctx, 1, store) call becomes
        /// ConnectToSection2(name, ctx, 1, 1, store). Named arguments such as lpMetaStore: store
        /// avoid the shift.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectToSection2([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, DefaultParameterValue(1)] int Reserved, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// Same Reserved insertion as ConnectToSection2, placed after the required ref lpMoment and
        /// the optional context and fUserMode.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectToSectionAtMoment2([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, DefaultParameterValue(1)] int Reserved, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
    }

    // Members AMDataStoreClass implements for IAMDataStore4 that its declaration here lacks (copied from the class).
    public partial interface IAMDataStore4
    {
        /// <summary>
        /// IAMDataStore4 repeats IAMDataStore3's eleven members in order and adds four for version
        /// and operation state.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectToSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectToSectionAtMoment([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        int GetDataVersionNumber([In] ref GUIDVB Role);
        void PutDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        void UpdateDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        void IncrementalBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        void FullBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        void Import([In, MarshalAs(UnmanagedType.Interface)] IAMDataStore SourceDataStore, [In] int ImportStreamsToo, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        void PrepareForBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectToSection2([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, DefaultParameterValue(1)] int Reserved, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectToSectionAtMoment2([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, DefaultParameterValue(1)] int Reserved, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// GetVersionInfo hands back two numbers through out parameters and a
        /// DATASTORE_VERSION_STATES result, e.g. var s = ds.GetVersionInfo(out int edm, out int
        /// oml); GetVersionStatus returns the same state type without the numbers.
        /// </summary>
        DATASTORE_VERSION_STATES GetVersionInfo(out int EDMDataVersionNumber, out int OMLDataVersionNumber);
        DATASTORE_VERSION_STATES GetVersionStatus();
        /// <summary>
        /// The state added and removed is of type DATASTORE_OPERATION_STATES, a different enum from
        /// the DATASTORE_VERSION_STATES the two members above return.
        /// </summary>
        void AddDataStoreState([In] DATASTORE_OPERATION_STATES State);
        void RemoveDataStoreState([In] DATASTORE_OPERATION_STATES State);
    }

    // Members AMPropertyDefClass implements for DAMPropertyDef2 that its declaration here lacks (copied from the class).
    public partial interface DAMPropertyDef2
    {
        /// <summary>
        /// PropertySet is read-only, while Type and PropertyEffectivityType can be set; they use
        /// the same AMPROPERTYTYPES and AMPROPERTYEFFECTIVITYTYPES enums that
        /// IAMPropertySet.NewPropertyDefEx takes.
        /// </summary>
        AMPropertySet PropertySet { get; }
        AMPROPERTYTYPES Type { get; set; }
        AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType { get; set; }
    }

    // The events of IAMPropertyEvents_Event, which the class lists but did not declare.
    public partial class AMPropertyCollectionClass
    {
        /// <summary>
        /// The three events have no accessor bodies; being extern, their add and remove come from
        /// the runtime. Their names and delegate types match IAMPropertyEvents_Event, so they can
        /// stand as its implicit public implementations.
        /// </summary>
        public virtual extern event IAMPropertyEvents_PropertyAccessedEventHandler PropertyAccessed;
        public virtual extern event IAMPropertyEvents_PropertyChangedEventHandler PropertyChanged;
        public virtual extern event IAMPropertyEvents_PropertyModifiedEventHandler PropertyModified;
    }

    // The events of IAMTableViewCollectionEvents_Event, which the class lists but did not declare.
    public partial class AMTableViewCollectionClass
    {
        /// <summary>
        /// These five events match IAMTableViewCollectionEvents_Event by name and delegate type,
        /// and AMTableViewCollection inherits that interface, so a handler such as an
        /// IAMTableViewCollectionEvents_BeforeAddEventHandler can be attached through the class or
        /// through an AMTableViewCollection reference.
        /// </summary>
        public virtual extern event IAMTableViewCollectionEvents_BeforeAddEventHandler BeforeAdd;
        public virtual extern event IAMTableViewCollectionEvents_AfterAddEventHandler AfterAdd;
        public virtual extern event IAMTableViewCollectionEvents_BeforeRemoveEventHandler BeforeRemove;
        public virtual extern event IAMTableViewCollectionEvents_AfterRemoveEventHandler AfterRemove;
        public virtual extern event IAMTableViewCollectionEvents_ItemMovedEventHandler ItemMoved;
    }

    // The IAMTableView members the collection classes did not declare.
    public partial class AMTableViewROCollectionClass
    {
        /// <summary>
        /// Each accessor carries InternalCall itself because attributes on a property do not apply
        /// to its get and set methods; the property is then an extern call with no managed body.
        /// CacheResults is the only one of the three with a setter.
        /// </summary>
        public virtual extern int RowCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int ColumnCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool CacheResults { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class AMTableViewCollectionClass
    {
        /// <summary>
        /// This second partial block of AMTableViewCollectionClass merges with the events block
        /// above into one class, adding the same three table-view members declared for the
        /// read-only collection class.
        /// </summary>
        public virtual extern int RowCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int ColumnCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool CacheResults { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    // Members of IAMRoleBasedEnclosure, IAMRoleBasedSecuredObject2 and IAMRoleBasedSecurityDefinition that
    // 015 calls and these classes did not declare.
    public partial class AMObjectClass
    {
        /// <summary>
        /// Assignments and InheritFromParent match IAMRoleBasedEnclosure by name and type; the
        /// getter's return is marshaled as an interface pointer, so the assignments arrive as an
        /// AMTableViewCollection wrapper.
        /// </summary>
        public virtual extern AMTableViewCollection Assignments { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        public virtual extern bool InheritFromParent { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Declared as an explicit implementation, this EnclosureObject is reachable only through
        /// an IAMRoleBasedSecuredObject2 reference, e.g.
        /// ((IAMRoleBasedSecuredObject2)obj).EnclosureObject, and adds no public member to the
        /// class.
        /// </summary>
        extern IAMObject IAMRoleBasedSecuredObject2.EnclosureObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    public partial class AMContextClass
    {
        /// <summary>
        /// AMContextClass gets the same two enclosure members as AMObjectClass, with the same
        /// marshaling on the Assignments getter.
        /// </summary>
        public virtual extern AMTableViewCollection Assignments { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        public virtual extern bool InheritFromParent { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class AMMetaStoreClass
    {
        /// <summary>
        /// All three are explicit IAMRoleBasedSecurityDefinition implementations, so a metastore
        /// must be cast first, e.g. ((IAMRoleBasedSecurityDefinition)store).UserRoles; the setter
        /// of RequiredChangePrivilege marshals its value as an interface pointer.
        /// </summary>
        extern AMTableViewCollection IAMRoleBasedSecurityDefinition.Privileges { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        extern AMTableViewCollection IAMRoleBasedSecurityDefinition.UserRoles { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        extern AMPrivilege IAMRoleBasedSecurityDefinition.RequiredChangePrivilege { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.Interface)] set; }
    }
}
