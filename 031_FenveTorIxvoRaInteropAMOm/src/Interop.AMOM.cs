/*
 * Exposes a COM data-store object to managed code as a runtime-callable class. Every member is an
 * extern stub marked InternalCall/Runtime, so no C# logic runs: the runtime forwards each call to
 * the underlying COM object, and a failure HRESULT comes back as a managed exception. The members
 * form two surfaces. The first is a late-bound block with DispIds, bool flags and string keys that
 * returns AMSection. The second is four interface versions (IAMDataStore to IAMDataStore4) that
 * use int flags and Guid/GUIDVB keys and return IAMSection, with later versions adding members.
 * Typical use connects to a named section and works through the returned section object, or runs
 * store-wide operations such as create, destroy, backup, import and version queries, with an
 * optional IAMProgress callback.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, ClassInterface(ClassInterfaceType.None), DefaultMember("Name"), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("67CB6C03-B4AD-11D0-A75C-002018345407")]
    public partial class AMDataStoreClass : DAMDataStore, AMDataStore, IAMDataStore, IAMDataStore2, IAMDataStore3, IAMDataStore4
    {
        /// <summary>
        /// Returns the AMSection for the named section. Name may be omitted, and the empty string
        /// from DefaultParameterValue is then sent as the BSTR. UserMode is a C# bool marshaled as
        /// a 4-byte Win32 BOOL and defaults to true, and TRANSACTIONMODE defaults to
        /// TM_READCOMMITTEDCACHED. A second ConnectToSection below takes an int flag, so the
        /// argument type picks the overload: passing true binds here and yields AMSection, while
        /// passing 1 binds there and yields IAMSection. The DispId values on this block identify
        /// each member for late-bound dispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMSection ConnectToSection([In, Optional, MarshalAs(UnmanagedType.BStr), DefaultParameterValue("")] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext Context, [In, Optional, MarshalAs(UnmanagedType.Bool), DefaultParameterValue(true)] bool UserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// Takes the same parameters and defaults as the previous method, plus a Moment VARIANT
        /// (UnmanagedType.Struct) placed before Context. Because Moment is ref, callers must pass a
        /// variable, for example object m = value; ConnectToSectionAtMoment("S", ref m). In this
        /// form both Name and Moment are optional, unlike the int-flag overload further down.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743811)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMSection ConnectToSectionAtMoment([In, Optional, MarshalAs(UnmanagedType.BStr), DefaultParameterValue("")] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Moment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext Context, [In, Optional, MarshalAs(UnmanagedType.Bool), DefaultParameterValue(true)] bool UserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// Name is required. MaintainHistory defaults to true, but it carries no MarshalAs, unlike
        /// UserMode above. It therefore uses the runtime's default bool marshaling for COM calls
        /// rather than an explicit 4-byte BOOL. Adding or removing that attribute changes what the
        /// COM side receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743812)]
        public virtual extern void CreateSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] bool MaintainHistory = true);
        /// <summary>
        /// Removes the section with the given name. There is no check here: what happens for an
        /// unknown or still-connected name is decided entirely by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743813)]
        public virtual extern void DestroySection([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Reads a version number keyed by a role string. An overload further down keys the same
        /// operation by a GUIDVB struct passed by reference. Passing a string binds here, and
        /// passing a GUIDVB variable binds there.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743815)]
        public virtual extern int GetDataVersionNumber([In, MarshalAs(UnmanagedType.BStr)] string Role);
        /// <summary>
        /// Stores DataVersionNumber under the string Role. A later GetDataVersionNumber with the
        /// same role string is the matching read.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743816)]
        public virtual extern void PutDataVersionNumber([In, MarshalAs(UnmanagedType.BStr)] string Role, [In] int DataVersionNumber);
        /// <summary>
        /// Takes exactly the same arguments as PutDataVersionNumber but has its own DispId, so the
        /// two are distinct calls on the COM object. Swapping one for the other changes which
        /// operation runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743817)]
        public virtual extern void UpdateDataVersionNumber([In, MarshalAs(UnmanagedType.BStr)] string Role, [In] int DataVersionNumber);
        /// <summary>
        /// Identifies its target by a ProgID string. The overload further down takes a CLSID Guid
        /// by reference for the same named operation.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743819)]
        public virtual extern void ResetRegisterBehavior([In, MarshalAs(UnmanagedType.BStr)] string ProgID);
        /// <summary>
        /// Progress is optional and may be left out. When given, the interface pointer is passed
        /// straight to the COM object, which receives progress callbacks through it during the
        /// backup.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743821)]
        public virtual extern void IncrementalBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// Takes the same optional progress sink as IncrementalBackup but has a separate DispId, so
        /// the two are separate operations on the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743822)]
        public virtual extern void FullBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// Takes the source store as AMDataStore and the streams flag as a bool. The overload
        /// further down takes IAMDataStore and an int. This class implements both interfaces, so
        /// passing an AMDataStoreClass with true binds here, while passing it with 1 binds to the
        /// int overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743823)]
        public virtual extern void Import([In, MarshalAs(UnmanagedType.Interface)] AMDataStore SourceDataStore, [In] bool ImportStreamsToo, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// Takes the same optional progress sink as the backup methods. Its DispId sits next to the
        /// backup and import members in this block.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743825)]
        public virtual extern void PrepareForBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// Takes no arguments, so the operation applies to the whole store.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743826)]
        public virtual extern void Upgrade();
        /// <summary>
        /// Adds two required inputs before ImportStreamsToo: a section and a compound item query,
        /// both passed as interface pointers. Only Progress may be omitted. The overload at the end
        /// of the class mirrors this one with IAMDataStore and an int flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743827)]
        public virtual extern void ImportFiltered([In, MarshalAs(UnmanagedType.Interface)] AMDataStore SourceDataStore, [In, MarshalAs(UnmanagedType.Interface)] IAMSection lpAmSectionOfExcludeObjectsQuery, [In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery lpAMExcludeObjects, [In] bool ImportStreamsToo, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);

        /// <summary>
        /// Implemented explicitly, so it is readable only through an IAMDataStore reference, for
        /// example ((IAMDataStore)store).Name. DefaultMember("Name") on the class names this member
        /// as the default for late-bound callers.
        /// </summary>
        extern string IAMDataStore.Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Like Name, this is visible only through an IAMDataStore cast. The BSTR result arrives as
        /// a managed string.
        /// </summary>
        extern string IAMDataStore.Address
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Interface-style form of ConnectToSection. Name is required here, and fUserMode is a raw
        /// int that defaults to 1, where the bool form defaults to true. The result is typed
        /// IAMSection rather than AMSection, so code written against one return type does not
        /// compile against the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IAMSection ConnectToSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// Unlike the dispatch-style form, lpMoment is not optional here, so callers must always
        /// supply a VARIANT variable by reference, even when they use every other default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IAMSection ConnectToSectionAtMoment([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// Overloads the bool CreateSection by flag type: CreateSection("S", 0) binds here and
        /// CreateSection("S", false) binds to the bool form. With only a name, overload resolution
        /// must choose between two candidates that both default their second argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, DefaultParameterValue(1)] int fMaintainHistory);
        /// <summary>
        /// Has the same signature as the public DestroySection(string). Calls made through an
        /// IAMDataStore reference use this explicit implementation, and calls made on the class use
        /// the public one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore.DestroySection([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// The VARIANT result is returned as a plain object. Callers must test its runtime type
        /// before casting, because nothing in this declaration fixes its shape.
        /// </summary>
        extern object IAMDataStore.InstalledSections
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Role is a GUIDVB struct passed by reference with [In] direction. Callers must hold it in
        /// a variable, for example GUIDVB r = ...; GetDataVersionNumber(ref r).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetDataVersionNumber([In] ref GUIDVB Role);
        /// <summary>
        /// Writes the version for a GUIDVB role. This is the struct-keyed counterpart of the
        /// string-keyed PutDataVersionNumber, and the argument type decides which one runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PutDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        /// <summary>
        /// Struct-keyed twin of the string-keyed update. It keeps the same argument order: role
        /// first, then number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void UpdateDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);

        /// <summary>
        /// Returns the server object behind this store as an interface pointer. It is reachable
        /// only through an IAMDataStore reference.
        /// </summary>
        extern IAMServer IAMDataStore.AMServer
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// CLSID is passed by reference, so a Guid variable is required, for example Guid id =
        /// typeof(X).GUID; ResetRegisterBehavior(ref id).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ResetRegisterBehavior([In] ref Guid CLSID);
        /// <summary>
        /// The COM date value is surfaced as a System.DateTime by the runtime. The getter takes no
        /// arguments, and reading it calls into the COM object each time.
        /// </summary>
        extern DateTime IAMDataStore.CreationDate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Explicit IAMDataStore version of IncrementalBackup. It is reached only after a cast,
        /// while calls on the class go to the DispId-tagged public method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore.IncrementalBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// As with IncrementalBackup, the public FullBackup on the class and this interface slot
        /// are separate declarations. Changing one does not change the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore.FullBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// Int-flag, IAMDataStore-typed overload of Import. A caller holding only an IAMDataStore
        /// reference for the source must use this form, because the bool form requires an
        /// AMDataStore.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Import([In, MarshalAs(UnmanagedType.Interface)] IAMDataStore SourceDataStore, [In] int ImportStreamsToo, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// Property form of the section count. IAMDataStore3 later adds a GetNumSections method, so
        /// two routes to the count exist on later interfaces.
        /// </summary>
        extern int IAMDataStore.NumSections
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Explicit IAMDataStore slot for PrepareForBackup, taking the same optional progress sink.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore.PrepareForBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// Parameterless upgrade, reached only through an IAMDataStore reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore.Upgrade();
        /// <summary>
        /// Every IAMDataStore2 member declared with that prefix is implemented explicitly, so it is
        /// reached only through an IAMDataStore2 reference. The declarations repeat IAMDataStore's
        /// signatures unchanged.
        /// </summary>
        extern string IAMDataStore2.Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Same BSTR getter as IAMDataStore.Address, re-declared for the IAMDataStore2 interface.
        /// </summary>
        extern string IAMDataStore2.Address
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Matches the IAMDataStore ConnectToSection signature, including the fUserMode default of
        /// 1 and the TM_READCOMMITTEDCACHED default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IAMSection IAMDataStore2.ConnectToSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// lpMoment is required here too. Only the context, flags, metastore, transaction mode and
        /// error sink may be omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IAMSection IAMDataStore2.ConnectToSectionAtMoment([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// Int-flag section creation reached through IAMDataStore2. fMaintainHistory defaults to 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore2.CreateSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, DefaultParameterValue(1)] int fMaintainHistory);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore2.DestroySection([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Returns the same kind of VARIANT-typed section list as on IAMDataStore, so the same type
        /// check applies before any cast.
        /// </summary>
        extern object IAMDataStore2.InstalledSections
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// GUIDVB-keyed version read on IAMDataStore2. Role still has to be a variable because it
        /// is passed by ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IAMDataStore2.GetDataVersionNumber([In] ref GUIDVB Role);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore2.PutDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore2.UpdateDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        /// <summary>
        /// Server interface getter for callers holding an IAMDataStore2 reference.
        /// </summary>
        extern IAMServer IAMDataStore2.AMServer
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// CLSID-keyed reset on IAMDataStore2. There is no ProgID form in the interface surfaces,
        /// only in the dispatch block.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore2.ResetRegisterBehavior([In] ref Guid CLSID);
        /// <summary>
        /// Date getter for IAMDataStore2, with the same DateTime conversion as on IAMDataStore.
        /// </summary>
        extern DateTime IAMDataStore2.CreationDate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore2.IncrementalBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore2.FullBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// IAMDataStore2's Import still takes the source as IAMDataStore, not IAMDataStore2, so any
        /// store exposing the base interface can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore2.Import([In, MarshalAs(UnmanagedType.Interface)] IAMDataStore SourceDataStore, [In] int ImportStreamsToo, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        extern int IAMDataStore2.NumSections
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Backup preparation slot for IAMDataStore2, taking an optional progress sink.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore2.PrepareForBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore2.Upgrade();
        /// <summary>
        /// Adds a Reserved int, defaulting to 1, between fUserMode and lpMetaStore. Positional
        /// callers moving from ConnectToSection must shift every later argument one place, or
        /// lpMetaStore lands in the wrong slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IAMSection ConnectToSection2([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, DefaultParameterValue(1)] int Reserved, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// Same Reserved insertion as ConnectToSection2, with a required lpMoment ahead of it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IAMSection ConnectToSectionAtMoment2([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, DefaultParameterValue(1)] int Reserved, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// fWorkIsolationMode is required and comes before fMaintainHistory. CreateSectionEx("S",
        /// 1) therefore sets the isolation flag and leaves history at its default of 1. It does not
        /// set history the way CreateSection("S", 1) does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateSectionEx([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int fWorkIsolationMode, [In, Optional, DefaultParameterValue(1)] int fMaintainHistory);
        /// <summary>
        /// The IAMDataStore3 members repeat the IAMDataStore2 set and add the numbered connect
        /// methods and CreateSectionEx. Each is explicit, so it is reached only through an
        /// IAMDataStore3 reference.
        /// </summary>
        extern string IAMDataStore3.Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string IAMDataStore3.Address
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Same signature and defaults as the IAMDataStore and IAMDataStore2 ConnectToSection
        /// slots, reached through IAMDataStore3.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IAMSection IAMDataStore3.ConnectToSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IAMSection IAMDataStore3.ConnectToSectionAtMoment([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.CreateSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, DefaultParameterValue(1)] int fMaintainHistory);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.DestroySection([In, MarshalAs(UnmanagedType.BStr)] string Name);
        extern object IAMDataStore3.InstalledSections
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// GUIDVB-keyed version read for callers holding an IAMDataStore3 reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IAMDataStore3.GetDataVersionNumber([In] ref GUIDVB Role);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.PutDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.UpdateDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        extern IAMServer IAMDataStore3.AMServer
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.ResetRegisterBehavior([In] ref Guid CLSID);
        extern DateTime IAMDataStore3.CreationDate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.IncrementalBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.FullBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// The source is typed as the base IAMDataStore, as in the earlier interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.Import([In, MarshalAs(UnmanagedType.Interface)] IAMDataStore SourceDataStore, [In] int ImportStreamsToo, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        extern int IAMDataStore3.NumSections
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.PrepareForBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.Upgrade();
        /// <summary>
        /// IAMDataStore3 slot for ConnectToSection2. The Reserved parameter sits in the same
        /// position as in the public method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IAMSection IAMDataStore3.ConnectToSection2([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, DefaultParameterValue(1)] int Reserved, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// IAMDataStore3 slot for the moment-based connect with Reserved. lpMoment is still
        /// required.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IAMSection IAMDataStore3.ConnectToSectionAtMoment2([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, DefaultParameterValue(1)] int Reserved, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// IAMDataStore3 slot for CreateSectionEx. The isolation flag is required and history
        /// defaults to 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore3.CreateSectionEx([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int fWorkIsolationMode, [In, Optional, DefaultParameterValue(1)] int fMaintainHistory);
        /// <summary>
        /// Method counterpart of the NumSections property. Both return an int count, and the method
        /// is the one IAMDataStore4 re-declares.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetNumSections();
        /// <summary>
        /// Marked FRestricted and FHidden in the type library, so it is hidden from type-library
        /// browsers. It takes no arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        public virtual extern void UpgradeOML();
        /// <summary>
        /// Returns a DATASTORE_VERSION_STATES value and also fills two out ints. Callers need
        /// variables for both, for example int edm, oml; var s = store.GetVersionInfo(out edm, out
        /// oml).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern DATASTORE_VERSION_STATES GetVersionInfo(out int EDMDataVersionNumber, out int OMLDataVersionNumber);
        /// <summary>
        /// Returns the same enum type as GetVersionInfo but without the two out numbers, for
        /// callers that need only the state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern DATASTORE_VERSION_STATES GetVersionStatus();
        /// <summary>
        /// Takes a single DATASTORE_OPERATION_STATES value. It is hidden and restricted like
        /// UpgradeOML.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        public virtual extern void AddDataStoreState([In] DATASTORE_OPERATION_STATES State);
        /// <summary>
        /// Counterpart to AddDataStoreState, taking the same single enum value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        public virtual extern void RemoveDataStoreState([In] DATASTORE_OPERATION_STATES State);
        /// <summary>
        /// Returns a raw uint, not DATASTORE_OPERATION_STATES. Code comparing the result against
        /// values passed to AddDataStoreState must cast between the two types.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        public virtual extern uint GetDataStoreStates();
        /// <summary>
        /// The IAMDataStore4 members repeat the IAMDataStore3 set and add the count, upgrade,
        /// version and state members, all implemented explicitly for IAMDataStore4 references.
        /// </summary>
        extern string IAMDataStore4.Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string IAMDataStore4.Address
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Same connect signature as in the earlier interfaces: Name is required and fUserMode
        /// defaults to 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IAMSection IAMDataStore4.ConnectToSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IAMSection IAMDataStore4.ConnectToSectionAtMoment([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.CreateSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, DefaultParameterValue(1)] int fMaintainHistory);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.DestroySection([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// VARIANT-typed section list on IAMDataStore4. The same runtime type check applies before
        /// use.
        /// </summary>
        extern object IAMDataStore4.InstalledSections
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Struct-keyed version read reached through IAMDataStore4.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IAMDataStore4.GetDataVersionNumber([In] ref GUIDVB Role);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.PutDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.UpdateDataVersionNumber([In] ref GUIDVB Role, [In] int DataVersionNumber);
        extern IAMServer IAMDataStore4.AMServer
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.ResetRegisterBehavior([In] ref Guid CLSID);
        extern DateTime IAMDataStore4.CreationDate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.IncrementalBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.FullBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        /// <summary>
        /// Import through IAMDataStore4. The source is still typed as the base IAMDataStore.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.Import([In, MarshalAs(UnmanagedType.Interface)] IAMDataStore SourceDataStore, [In] int ImportStreamsToo, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        extern int IAMDataStore4.NumSections
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.PrepareForBackup([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.Upgrade();
        /// <summary>
        /// IAMDataStore4 slot for the connect with the Reserved int, using the same argument
        /// positions as the public ConnectToSection2.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IAMSection IAMDataStore4.ConnectToSection2([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, DefaultParameterValue(1)] int Reserved, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// IAMDataStore4 slot for the moment-based variant with the Reserved int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IAMSection IAMDataStore4.ConnectToSectionAtMoment2([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object lpMoment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMContext lpAMContext, [In, Optional, DefaultParameterValue(1)] int fUserMode, [In, Optional, DefaultParameterValue(1)] int Reserved, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMMetaStore lpMetaStore, [In, Optional, DefaultParameterValue(TRANSACTIONMODE.TM_READCOMMITTEDCACHED)] TRANSACTIONMODE TRANSACTIONMODE, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// IAMDataStore4 slot for CreateSectionEx, keeping the isolation flag first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDataStore4.CreateSectionEx([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int fWorkIsolationMode, [In, Optional, DefaultParameterValue(1)] int fMaintainHistory);
        /// <summary>
        /// Explicit slot for the section-count method. Calls on the class itself go to the public
        /// GetNumSections.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IAMDataStore4.GetNumSections();
        /// <summary>
        /// Hidden, restricted OML upgrade reached only through an IAMDataStore4 reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        extern void IAMDataStore4.UpgradeOML();
        /// <summary>
        /// Explicit version query with two out ints. Its signature matches the public
        /// GetVersionInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern DATASTORE_VERSION_STATES IAMDataStore4.GetVersionInfo(out int EDMDataVersionNumber, out int OMLDataVersionNumber);
        /// <summary>
        /// Explicit state-only version query for IAMDataStore4 references.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern DATASTORE_VERSION_STATES IAMDataStore4.GetVersionStatus();
        /// <summary>
        /// Explicit slot for adding a single operation state value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        extern void IAMDataStore4.AddDataStoreState([In] DATASTORE_OPERATION_STATES State);
        /// <summary>
        /// Explicit slot for removing a single operation state value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        extern void IAMDataStore4.RemoveDataStoreState([In] DATASTORE_OPERATION_STATES State);
        /// <summary>
        /// Explicit state getter. Like the public one, it returns an unsigned integer rather than
        /// the enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        extern uint IAMDataStore4.GetDataStoreStates();
        /// <summary>
        /// Overload of ImportFiltered that takes an IAMDataStore source and an int streams flag. As
        /// with Import, passing true selects the AMDataStore/bool form above and passing 1 selects
        /// this one. The section and query arguments are required in both.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ImportFiltered([In, MarshalAs(UnmanagedType.Interface)] IAMDataStore SourceDataStore, [In, MarshalAs(UnmanagedType.Interface)] IAMSection lpAmSectionOfExcludeObjectsQuery, [In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery lpAMExcludeObjects, [In] int ImportStreamsToo, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
    }
}
