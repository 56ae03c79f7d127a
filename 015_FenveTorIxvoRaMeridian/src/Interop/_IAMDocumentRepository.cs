/*
 * Declares a managed COM binding for a document repository object, which managed code uses to open
 * and close a repository and to reach its folders, documents, baselines, work packages, work
 * lists, selections, searches, sequences and property values. The runtime supplies every method
 * body, so each call goes straight into the COM object. Each call returns that object's HRESULT as
 * an int instead of throwing, so callers check that value before using out parameters. Objects
 * handed back by one call, such as a folder, a search query or a result collection, are the typed
 * inputs of other calls. The interface holds no state of its own; any session state lives in the
 * COM object behind it.
 */
namespace FenveTor.IxvoRa.Meridian.Interop
{
    using FenveTor.IxvoRa.Interop.AMEdm;
    using FenveTor.IxvoRa.Interop.AMOm;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes the runtime ask the COM object for this interface through
    /// QueryInterface instead of treating it as managed code. With no InterfaceType attribute the
    /// interface is dual: slots 0 to 2 are IUnknown, 3 to 6 are IDispatch, and the members below
    /// fill slots from 7 onward in declaration order. Reordering, inserting or removing a member
    /// shifts every later slot and makes calls reach the wrong native method. The TypeLibType flags
    /// mark the interface dual, callable through IDispatch and not extensible at run time.
    /// </summary>
    [ComImport, ComConversionLoss, TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("77CB6C00-B4AD-51D1-A75C-002018345407")]
    internal interface _IAMDocumentRepository
    {
        /// <summary>
        /// This member takes vtable slot 7, the first slot after IDispatch. When C# callers leave
        /// them out, DataStoreName and SectionName arrive as empty BSTRs and UserMode arrives as
        /// true through DefaultParameterValue. Omitted interface arguments are passed as null and
        /// an omitted TRANSACTIONMODE as its zero value. Because every parameter is optional, a
        /// bare OpenRepository() call compiles, and the COM object decides what those defaults
        /// mean.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int OpenRepository([In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string DataStoreName, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string SectionName, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Moment, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMWorkPackage WorkPackage, [In, Optional, DefaultParameterValue(true)] bool UserMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMEDMEnvironment Environment, [In, Optional] TRANSACTIONMODE TransactionMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMAsyncErrorSink lpAMAsyncErrorSink);
        /// <summary>
        /// The clone comes back through an out parameter typed as AMDocumentRepository, not as this
        /// interface, and this member occupies slot 8.
        /// </summary>
        [DispId(0x60020001), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int Clone([MarshalAs(UnmanagedType.Interface)] out AMDocumentRepository Clone);
        /// <summary>
        /// Commit defaults to true when it is omitted, so a caller who wants to close without
        /// committing must pass false explicitly.
        /// </summary>
        [DispId(0x60020002), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int CloseRepository([In, Optional, DefaultParameterValue(true)] bool Commit);
        /// <summary>
        /// ReOpen has the same true default for Commit as CloseRepository, so leaving the argument
        /// out commits.
        /// </summary>
        [DispId(0x60020003), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int ReOpen([In, Optional, DefaultParameterValue(true)] bool Commit);
        /// <summary>
        /// Invalidate takes no arguments, so its outcome shows only in the returned HRESULT. Zero
        /// or a positive value means success and a negative value means failure, and
        /// Marshal.ThrowExceptionForHR turns a failure code into an exception for callers that
        /// prefer one.
        /// </summary>
        [DispId(0x60020004), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int Invalidate();
        /// <summary>
        /// For a BStr out parameter the marshaler copies the returned BSTR into a managed string
        /// and frees the native copy, so callers never release it themselves.
        /// </summary>
        [DispId(0x60020005), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_User([MarshalAs(UnmanagedType.BStr)] out string User);
        /// <summary>
        /// DispId 0 is the IDispatch value member, so late-bound callers that read the object's
        /// default value get this name.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_Name([MarshalAs(UnmanagedType.BStr)] out string Name);
        /// <summary>
        /// This getter and the setter below share DispId 0x60020007 because IDispatch tells
        /// property get from property put by invoke flags, not by id. In the vtable they still take
        /// two separate slots, getter first.
        /// </summary>
        [DispId(0x60020007), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_DisplayName([MarshalAs(UnmanagedType.BStr)] out string DisplayName);
        /// <summary>
        /// The setter passes DisplayName in as a BSTR that the marshaler allocates for the call and
        /// frees afterwards.
        /// </summary>
        [DispId(0x60020007), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int set_DisplayName([In, MarshalAs(UnmanagedType.BStr)] string DisplayName);
        /// <summary>
        /// The out value has the same interface type that OpenRepository accepts as its optional
        /// Environment argument.
        /// </summary>
        [DispId(0x60020009), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_Environment([Out, MarshalAs(UnmanagedType.Interface)] out AMEDMEnvironment Environment);
        /// <summary>
        /// UnmanagedType.Struct marshals the value as a VARIANT, and the managed side receives it
        /// as a boxed value whose runtime type depends on the VARIANT's contents, so callers test
        /// that type before casting.
        /// </summary>
        [DispId(0x6002000a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_Moment([MarshalAs(UnmanagedType.Struct)] out object Moment);
        /// <summary>
        /// DateTime marshals by default as an OLE Automation DATE, a floating-point day count whose
        /// fraction holds the time of day; for example, a fraction of 0.25 is 06:00.
        /// </summary>
        [DispId(0x6002000b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_MomentDate(out DateTime MomentDate);
        /// <summary>
        /// The returned IAMFolder is the type that NewFolder and NewDocument take as their parent.
        /// </summary>
        [DispId(0x6002000c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_Root([Out, MarshalAs(UnmanagedType.Interface)] out IAMFolder Root);
        /// <summary>
        /// The ObjectID string goes in as a BSTR, and the object comes back as the IAMFSObject
        /// interface.
        /// </summary>
        [DispId(0x6002000d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetFSObject([In, MarshalAs(UnmanagedType.BStr)] string ObjectID, [MarshalAs(UnmanagedType.Interface)] out IAMFSObject FSObject);
        /// <summary>
        /// The FSource type-library flag here, as on get_Selections, only affects type information
        /// and does not change how the call is marshaled.
        /// </summary>
        [DispId(0x6002000e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FSource)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_Baselines([MarshalAs(UnmanagedType.Interface)] out AMTableViewCollection Baselines);
        /// <summary>
        /// NewBaseline is one of three members that yield an AMBaseline, together with GetBaseline,
        /// which looks one up by string ID, and GetBaselineByMoment, which looks one up by
        /// DateTime.
        /// </summary>
        [DispId(0x6002000f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int NewBaseline([MarshalAs(UnmanagedType.Interface)] out AMBaseline Baseline);
        /// <summary>
        /// The ID goes in as a BSTR, and the AMBaseline comes back through the out parameter.
        /// </summary>
        [DispId(0x60020010), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetBaseline([In, MarshalAs(UnmanagedType.BStr)] string ID, [MarshalAs(UnmanagedType.Interface)] out AMBaseline Baseline);
        /// <summary>
        /// ParentFolder is not optional, so a parent folder, for example the one from get_Root, has
        /// to be supplied.
        /// </summary>
        [DispId(0x60020011), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int NewFolder([In, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [MarshalAs(UnmanagedType.Interface)] out IAMFolder NewFolder);
        /// <summary>
        /// ParentFolder and Type are required, while Template is optional and is passed as null
        /// when omitted. Template sits before the out parameter, so C# callers skip it by naming
        /// the NewDocument argument.
        /// </summary>
        [DispId(0x60020012), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int NewDocument([In, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In, MarshalAs(UnmanagedType.Interface)] AMDocumentType Type, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMDocumentTemplate Template, [MarshalAs(UnmanagedType.Interface)] out AMDocument NewDocument);
        /// <summary>
        /// The same AMWorkPackage type is accepted by the WorkPackage argument of OpenRepository
        /// and by RemoveSubWorkPackage.
        /// </summary>
        [DispId(0x60020013), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_CurrentWorkPackage([Out, MarshalAs(UnmanagedType.Interface)] out AMWorkPackage CurrentWorkPackage);
        /// <summary>
        /// Read-only AMTableViewROCollection results like this one are also what ExecuteQuery
        /// returns and what MakeSelection accepts.
        /// </summary>
        [DispId(0x60020014), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_MainWorkPackages([MarshalAs(UnmanagedType.Interface)] out AMTableViewROCollection MainWorkPackages);
        /// <summary>
        /// SubWorkPackages is returned as an AMTableViewROCollection, the same read-only collection
        /// type as MainWorkPackages.
        /// </summary>
        [DispId(0x60020015), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_SubWorkPackages([Out, MarshalAs(UnmanagedType.Interface)] out AMTableViewROCollection SubWorkPackages);
        /// <summary>
        /// A work package template is required as input, and the new AMWorkPackage comes back
        /// through the out parameter.
        /// </summary>
        [DispId(0x60020016), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int NewSubWorkPackage([In, MarshalAs(UnmanagedType.Interface)] AMWorkPackageTemplate WorkPackageTemplate, [MarshalAs(UnmanagedType.Interface)] out AMWorkPackage NewSubWorkPackage);
        /// <summary>
        /// GetSubWorkPackage turns an ID into the AMWorkPackage object that RemoveSubWorkPackage
        /// needs.
        /// </summary>
        [DispId(0x60020017), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetSubWorkPackage([In, MarshalAs(UnmanagedType.BStr)] string ID, [Out, MarshalAs(UnmanagedType.Interface)] out AMWorkPackage SubWorkPackage);
        /// <summary>
        /// RemoveSubWorkPackage takes the work package object rather than its ID.
        /// </summary>
        [DispId(0x60020018), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int RemoveSubWorkPackage([In, MarshalAs(UnmanagedType.Interface)] AMWorkPackage SubWorkPackage);
        /// <summary>
        /// The current work list comes back as an AMWorkList, the same type that GetWorkList
        /// returns for a given ID.
        /// </summary>
        [DispId(0x60020019), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_CurrentWorkList([MarshalAs(UnmanagedType.Interface)] out AMWorkList CurrentWorkList);
        /// <summary>
        /// WorkLists comes back as a read-only AMTableViewROCollection.
        /// </summary>
        [DispId(0x6002001a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_WorkLists([Out, MarshalAs(UnmanagedType.Interface)] out AMTableViewROCollection WorkLists);
        /// <summary>
        /// The out value is typed as DAMServer.
        /// </summary>
        [DispId(0x6002001b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_AMServer([MarshalAs(UnmanagedType.Interface)] out DAMServer AMServer);
        /// <summary>
        /// IDToPath and PathToID have mirrored signatures, each taking one BSTR and returning the
        /// other form as a BSTR.
        /// </summary>
        [DispId(0x6002001c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int IDToPath([In, MarshalAs(UnmanagedType.BStr)] string ID, [MarshalAs(UnmanagedType.BStr)] out string Path);
        /// <summary>
        /// Path goes in as a BSTR, and the ID comes back through the out string.
        /// </summary>
        [DispId(0x6002001d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int PathToID([In, MarshalAs(UnmanagedType.BStr)] string Path, [MarshalAs(UnmanagedType.BStr)] out string ID);
        /// <summary>
        /// The IAMSearchQuery returned here is the query object that ExecuteQuery takes as its
        /// first argument.
        /// </summary>
        [DispId(0x6002001e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int NewSearchQuery([MarshalAs(UnmanagedType.Interface)] out IAMSearchQuery NewSearchQuery);
        /// <summary>
        /// Selections is returned as an AMTableViewCollection, the same collection type as
        /// get_Baselines.
        /// </summary>
        [DispId(0x6002001f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FSource)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_Selections([MarshalAs(UnmanagedType.Interface)] out AMTableViewCollection Selections);
        /// <summary>
        /// NewSelection is one of three ways to get an AMSelection, together with lookup by ID in
        /// GetSelection and building one from a result collection in MakeSelection.
        /// </summary>
        [DispId(0x60020020), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int NewSelection([MarshalAs(UnmanagedType.Interface)] out AMSelection NewSelection);
        /// <summary>
        /// The ID goes in as a BSTR, and the matching AMSelection comes back through the out
        /// parameter.
        /// </summary>
        [DispId(0x60020021), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetSelection([In, MarshalAs(UnmanagedType.BStr)] string ID, [MarshalAs(UnmanagedType.Interface)] out AMSelection Selection);
        /// <summary>
        /// A typical flow runs NewSearchQuery, then ExecuteQuery, then optionally MakeSelection on
        /// the result. An omitted ColumnPropertySet or Scope is passed as a DispatchWrapper around
        /// null because of IDispatchConstant, so the COM side receives a null IDispatch. An omitted
        /// SortOn is passed as -3.
        /// </summary>
        [DispId(0x60020022), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int ExecuteQuery([In, MarshalAs(UnmanagedType.Interface)] IAMSearchQuery SearchQuery, [In, Optional, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch)] object ColumnPropertySet, [In, Optional, DefaultParameterValue(-3)] int SortOn, [In, Optional, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch)] object Scope, [MarshalAs(UnmanagedType.Interface)] out AMTableViewROCollection Documents);
        /// <summary>
        /// MakeSelection accepts the read-only collection type that ExecuteQuery and
        /// GetHistoryObjects return.
        /// </summary>
        [DispId(0x60020023), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int MakeSelection([In, MarshalAs(UnmanagedType.Interface)] AMTableViewROCollection Documents, [MarshalAs(UnmanagedType.Interface)] out AMSelection Selection);
        /// <summary>
        /// ValueArray is a ref VARIANT that defaults to null. ColumnPropertySet and SortOn follow
        /// the same omission rules as in ExecuteQuery, and the result is an IAMTableView rather
        /// than a collection.
        /// </summary>
        [DispId(0x60020024), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetNavigationItems([In, MarshalAs(UnmanagedType.Interface)] AMNavigationView NavigationView, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object ValueArray, [In, Optional, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch)] object ColumnPropertySet, [In, Optional, DefaultParameterValue(-3)] int SortOn, [MarshalAs(UnmanagedType.Interface)] out IAMTableView NavigationItems);
        /// <summary>
        /// Under COM interop, bool marshals by default as a 2-byte VARIANT_BOOL, and the marshaler
        /// converts it to a managed bool.
        /// </summary>
        [DispId(0x60020025), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_UsesExternalEnvironment(out bool UsesExternalEnvironment);
        /// <summary>
        /// Refresh takes no arguments and reports only through its HRESULT.
        /// </summary>
        [DispId(0x60020026), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int Refresh();
        /// <summary>
        /// CreationDate arrives as an OLE Automation DATE, converted in the same way as
        /// get_MomentDate.
        /// </summary>
        [DispId(0x60020027), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_CreationDate(out DateTime CreationDate);
        /// <summary>
        /// The single IAMProgress argument is optional and is passed as null when omitted.
        /// </summary>
        [DispId(0x60020028), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int Reserved([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Reserved);
        /// <summary>
        /// ContextPath comes back as a BSTR, which the marshaler frees after copying it into a
        /// managed string.
        /// </summary>
        [DispId(0x60020029), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_ContextPath([MarshalAs(UnmanagedType.BStr)] out string ContextPath);
        /// <summary>
        /// IsUserMode reports a bool value of the same type as the UserMode argument of
        /// OpenRepository.
        /// </summary>
        [DispId(0x6002002a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_IsUserMode(out bool IsUserMode);
        /// <summary>
        /// Unlike get_Moment, which returns a VARIANT, this lookup takes the moment as a DateTime
        /// marshaled as a DATE.
        /// </summary>
        [DispId(0x6002002b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetBaselineByMoment([In] DateTime Moment, [MarshalAs(UnmanagedType.Interface)] out AMBaseline Baseline);
        /// <summary>
        /// This getter and the next take a SequenceName input as well as their out value, so C# can
        /// call them only as methods, not as properties.
        /// </summary>
        [DispId(0x6002002c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_SequenceNumber([In, MarshalAs(UnmanagedType.BStr)] string SequenceName, out int SequenceNumber);
        /// <summary>
        /// NextSequenceNumber comes back as a 32-bit int for the named sequence.
        /// </summary>
        [DispId(0x6002002d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_NextSequenceNumber([In, MarshalAs(UnmanagedType.BStr)] string SequenceName, out int NextSequenceNumber);
        /// <summary>
        /// ResetSequence takes the sequence name and the new number as plain inputs and has no out
        /// value.
        /// </summary>
        [DispId(0x6002002e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int ResetSequence([In, MarshalAs(UnmanagedType.BStr)] string SequenceName, [In] int NewSequenceNumber);
        /// <summary>
        /// GetAnyWorkPackage has the same signature as GetSubWorkPackage, a BSTR ID in and an
        /// AMWorkPackage out.
        /// </summary>
        [DispId(0x6002002f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetAnyWorkPackage([In, MarshalAs(UnmanagedType.BStr)] string ID, [MarshalAs(UnmanagedType.Interface)] out AMWorkPackage WorkPackage);
        /// <summary>
        /// Object goes in as IDispatch and Properties as a ref VARIANT. ErrorPos is an optional
        /// in/out int, and the loaded values come back as a single VARIANT.
        /// </summary>
        [DispId(0x60020030), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int LoadPropertyValues([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, MarshalAs(UnmanagedType.Struct)] ref object Properties, [In, Out, Optional] ref int ErrorPos, [MarshalAs(UnmanagedType.Struct)] out object Values);
        /// <summary>
        /// Properties and Values both go in as ref VARIANTs, and any per-property error codes come
        /// back as one VARIANT.
        /// </summary>
        [DispId(0x60020031), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int SavePropertyValues([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, MarshalAs(UnmanagedType.Struct)] ref object Properties, [In, MarshalAs(UnmanagedType.Struct)] ref object Values, [MarshalAs(UnmanagedType.Struct)] out object ErrorCodes);
        /// <summary>
        /// ServerTime comes back as a DATE converted to a DateTime, as in the other date getters.
        /// </summary>
        [DispId(0x60020032), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_ServerTime(out DateTime ServerTime);
        /// <summary>
        /// AMFSSharePath comes back as a BSTR through the out string.
        /// </summary>
        [DispId(0x60020033), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_AMFSSharePath([MarshalAs(UnmanagedType.BStr)] out string AMFSSharePath);
        /// <summary>
        /// The bool AMFSPath input is passed alongside the out Path string.
        /// </summary>
        [DispId(0x60020034), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_Path([In] bool AMFSPath, [MarshalAs(UnmanagedType.BStr)] out string Path);
        /// <summary>
        /// The log file name goes in as a BSTR, and the result is only the HRESULT.
        /// </summary>
        [DispId(0x60020035), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int CreateRecoveryLogFile([In, MarshalAs(UnmanagedType.BStr)] string LogFileName);
        /// <summary>
        /// Here the setter is declared before the getter and both share DispId 0x60020036. Swapping
        /// these two declarations would swap their vtable slots.
        /// </summary>
        [DispId(0x60020036), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int set_OtherWLSecurityData([In, MarshalAs(UnmanagedType.Struct)] ref object OtherWLSecurityData);
        /// <summary>
        /// The getter returns OtherWLSecurityData as a VARIANT.
        /// </summary>
        [DispId(0x60020036), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_OtherWLSecurityData([MarshalAs(UnmanagedType.Struct)] out object OtherWLSecurityData);
        /// <summary>
        /// The AMACCESSRIGHTS enum marshals as its underlying integer value.
        /// </summary>
        [DispId(0x60020038), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_OtherWLAccessRights(out AMACCESSRIGHTS OtherWLAccessRights);
        /// <summary>
        /// IsRevoked comes back as a VARIANT_BOOL converted to a managed bool.
        /// </summary>
        [DispId(0x60020039), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_IsRevoked(out bool IsRevoked);
        /// <summary>
        /// HistoryObjects comes back as a read-only collection that MakeSelection can accept.
        /// </summary>
        [DispId(0x6002003a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetHistoryObjects([In] DateTime Before, [MarshalAs(UnmanagedType.Interface)] out AMTableViewROCollection HistoryObjects);
        /// <summary>
        /// Both Before and StorageOnly are required; neither has a default value.
        /// </summary>
        [DispId(0x6002003b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int RemoveHistory([In] DateTime Before, [In] bool StorageOnly);
        /// <summary>
        /// The marshaler wraps the returned IUnknown in a runtime callable wrapper, and casting it
        /// to an interop interface performs a QueryInterface.
        /// </summary>
        [DispId(0x6002003c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_AMLicense([MarshalAs(UnmanagedType.IUnknown)] out object AMLicense);
        /// <summary>
        /// The ID goes in as a BSTR, and the matching AMWorkList comes back through the out
        /// parameter.
        /// </summary>
        [DispId(0x6002003d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetWorkList([In, MarshalAs(UnmanagedType.BStr)] string ID, [MarshalAs(UnmanagedType.Interface)] out AMWorkList WorkList);
        /// <summary>
        /// IsOpen reports a bool through the out parameter.
        /// </summary>
        [DispId(0x6002003e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_IsOpen(out bool IsOpen);
        /// <summary>
        /// Each size is split into 32-bit halves, which callers combine as ((ulong)high &lt;&lt;
        /// 32) | low; for example, high 1 and low 0 gives 4294967296. The first three parameters
        /// are optional in/out refs, while AvailableAllocationSizeLow is a plain out.
        /// </summary>
        [DispId(0x6002003f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetDiskSizes([In, Out, Optional] ref uint TotalAllocationSizeHigh, [In, Out, Optional] ref uint TotalAllocationSizeLow, [In, Out, Optional] ref uint AvailableAllocationSizeHigh, out uint AvailableAllocationSizeLow);
        /// <summary>
        /// DataStoreName defaults to an empty BSTR and the IAMProgress argument to null when
        /// omitted.
        /// </summary>
        [DispId(0x60020040), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int Upgrade([In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string DataStoreName, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress lpAMProgress);
        /// <summary>
        /// The getter and setter share DispId 0x60020041, and the getter takes the earlier vtable
        /// slot.
        /// </summary>
        [DispId(0x60020041), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_RequireChangeThroughSubWP(out bool RequireChangeThroughSubWP);
        /// <summary>
        /// The setter passes RequireChangeThroughSubWP in as a VARIANT_BOOL.
        /// </summary>
        [DispId(0x60020041), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int set_RequireChangeThroughSubWP([In] bool RequireChangeThroughSubWP);
        /// <summary>
        /// One call returns three separate BSTR outs, each freed by the marshaler after it is
        /// copied into a managed string.
        /// </summary>
        [DispId(0x60020043), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetDBDriverVersionInfo([MarshalAs(UnmanagedType.BStr)] out string DllName, [MarshalAs(UnmanagedType.BStr)] out string VersionNr, [MarshalAs(UnmanagedType.BStr)] out string Description);
    }
}
