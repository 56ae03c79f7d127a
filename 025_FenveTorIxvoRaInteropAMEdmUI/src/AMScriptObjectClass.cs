/*
 * Wraps a native COM object behind a managed class: the Guid on the class is its class ID, so `new
 * AMScriptObjectClass()` asks COM to create that object. Every member is an extern InternalCall
 * stub with no managed body, so each call goes into the native object, and the MarshalAs
 * attributes decide how arguments cross. Public virtual members serve every listed interface that
 * declares the same signature and has no explicit entry. Explicit entries such as
 * IAMMetaDataService2.SetContext answer only through a reference typed as that interface. In each
 * numbered explicit block shown, a higher-numbered block repeats the lower one's members and adds
 * more. The class has no fields and enforces no call order, so any context or sequencing rule
 * belongs to the native object.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;

    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden), Guid("031B360D-8C05-4375-AA67-91CB79A4D767"), ClassInterface(ClassInterfaceType.None)]
    public partial class AMScriptObjectClass : IAMMetaDataService, AMScriptObject, IAMMetaDataService2, IAMMetaDataService3, IAMMetaDataService4, IAMDocGenericEvents, IAMDocGenericEvents2, IAMDocGenericEvents3, IAMDocGenericEvents4, IAMDocWCEvents, IAMDocSDWFEvents, IAMDocSDWFEvents2, IAMDocSDWFPreEvents, IAMDocWorkAreaEvents, IAMDocCopyMoveEvents, IAMDocCopyMoveEvents2, IAMDocCopyMoveEvents3, IAMBriefCaseEvents, IAMBriefCaseEvents2, IAMBriefCaseEvents3, IAMDocCADLinkEvents, IAMDocCADLinkEvents2, IAMDocHybridEvents, IAMFolderGenericEvents, IICPrjWFEvents, IICPrjWFEvents2, IICPrjCopyEvents, IICTransmittalEvents, IICTransmittalEvents2, IBCExportPackageEvents, IQualeRexPackageEvents, IQualeRexPackageEvents2
    {
        /// <summary>
        /// MethodImpl(InternalCall) on an extern member of a ComImport class tells the runtime to
        /// send the call to the native object's method instead of looking for IL. Nothing here
        /// validates the arguments first. Because these public members are virtual, a managed
        /// subclass could override them. The explicit entries below are not virtual and always
        /// reach the native object. SetContext passes both object arguments as IDispatch pointers,
        /// so whatever is passed must be exposable through IDispatch. ParentWindow crosses as a
        /// plain 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetContext([MarshalAs(UnmanagedType.IDispatch), In] object Object, [In] int ParentWindow, [In, MarshalAs(UnmanagedType.IDispatch)] object Services);
        /// <summary>
        /// GetContext is the read side of the SetContext shape: the same three parameters, each
        /// declared out. The caller's variables are overwritten when the call returns, whatever
        /// they held before. The two IDispatch results arrive as managed wrappers typed object, and
        /// ParentWindow arrives as the int the native side writes. Whether these values match what
        /// an earlier SetContext passed is decided by the native object, not by this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetContext([MarshalAs(UnmanagedType.IDispatch)] out object Object, out int ParentWindow, [MarshalAs(UnmanagedType.IDispatch)] out object Services);
        /// <summary>
        /// LoadMetaData takes and returns nothing, so whatever it loads stays inside the native
        /// object. Managed code learns nothing from the call itself beyond whether it threw.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadMetaData();
        /// <summary>
        /// A bool with no MarshalAs on a COM interop method crosses as VARIANT_BOOL (0 for false,
        /// -1 for true), not as a four-byte Win32 BOOL. The same default applies to every bool in
        /// this class, including RunTime, ReAssign, CheckOut, ReadOnly, ToFile, IsCreated and
        /// ProjectCopyChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveMetaData([In] bool IfModified);
        /// <summary>
        /// The BStr return comes back as a managed string. Page is a VARIANT (object with MarshalAs
        /// Struct) passed by reference but marked [In] only, so no outward direction is declared
        /// for it. Compare BeforeInclude further down, whose VARIANT reference is marked [In, Out].
        /// The caller must still pass a variable, not a literal, because the parameter is ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPageFile([MarshalAs(UnmanagedType.Struct), In] ref object Page);
        /// <summary>
        /// Close takes and returns nothing. Calling it does not release the managed wrapper around
        /// the native object. That wrapper lives until the runtime collects it or
        /// Marshal.ReleaseComObject is called on it, so the object can still be called after Close,
        /// with whatever result the native side gives.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Close();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveAutoProperties();
        /// <summary>
        /// Message has no In attribute, unlike most string parameters in this class. A string
        /// passed by value marshals inward only by default, so it behaves the same as the [In]
        /// form. It crosses as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DebugAssert([MarshalAs(UnmanagedType.BStr)] string Message);
        /// <summary>
        /// From here down to the explicit DebugAssert, the members are explicit implementations of
        /// IAMMetaDataService2. They have no name on the class itself. A caller reaches them by
        /// casting the object to IAMMetaDataService2, which makes the runtime query the native
        /// object for that interface and call through its slots. The methods repeat the public
        /// signatures above; the properties exist only in these explicit blocks.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService2.SetContext([MarshalAs(UnmanagedType.IDispatch), In] object Object, [In] int ParentWindow, [MarshalAs(UnmanagedType.IDispatch), In] object Services);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService2.GetContext([MarshalAs(UnmanagedType.IDispatch)] out object Object, out int ParentWindow, [MarshalAs(UnmanagedType.IDispatch)] out object Services);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService2.LoadMetaData();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService2.SaveMetaData([In] bool IfModified);

        /// <summary>
        /// MetaData has a getter and no setter, so it is read-only through this interface. The
        /// IDispatch pointer comes back typed object, so using it needs either a cast to a known
        /// interface or late binding.
        /// </summary>
        extern object IAMMetaDataService2.MetaData { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// CurrentAutoObject crosses as IUnknown rather than IDispatch, both when read and when
        /// assigned. Any object assigned is passed as a bare IUnknown pointer, and reading it back
        /// yields an object with no richer static type. Whether the getter returns the instance
        /// last set is up to the native side.
        /// </summary>
        extern object IAMMetaDataService2.CurrentAutoObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IUnknown)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IUnknown)] set; }

        /// <summary>
        /// This explicit GetPageFile keeps the same In-only VARIANT reference as the public one, so
        /// both expose the same contract. They are separate entry points, one per interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMMetaDataService2.GetPageFile([MarshalAs(UnmanagedType.Struct), In] ref object Page);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService2.Close();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService2.SaveAutoProperties();

        /// <summary>
        /// TempLocation is a BSTR in both directions: the getter returns a managed string, and the
        /// setter's value crosses as a new BSTR.
        /// </summary>
        extern string IAMMetaDataService2.TempLocation { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// ParentWindow has the same name and int type as the second parameter of SetContext and
        /// GetContext, and here it is both readable and writable. Whether the property and those
        /// calls share one stored value is not visible in this class.
        /// </summary>
        extern int IAMMetaDataService2.ParentWindow { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Repository, Environment and Document are marshaled with MarshalAs Interface. The
        /// returned pointer is therefore handed back as the declared interface type
        /// (AMDocumentRepository, AMEDMEnvironment, AMDocument), so callers can bind early without
        /// a cast. Each has only a getter.
        /// </summary>
        extern AMDocumentRepository IAMMetaDataService2.Repository { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        extern AMEDMEnvironment IAMMetaDataService2.Environment { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        extern AMDocument IAMMetaDataService2.Document { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// RunTime is a read-write bool and crosses as VARIANT_BOOL in both accessors, like the
        /// bool parameters elsewhere in this class.
        /// </summary>
        extern bool IAMMetaDataService2.RunTime { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService2.DebugAssert([MarshalAs(UnmanagedType.BStr)] string Message);

        /// <summary>
        /// ReleaseContext returns a VARIANT as object, and RestoreContext takes a VARIANT by
        /// reference. The shapes let a value from the first be handed to the second. Because the
        /// class holds no fields, the caller must keep that value between the two calls.
        /// RestoreContext marks its reference [In] only, so no replacement is declared to flow
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ReleaseContext();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RestoreContext([MarshalAs(UnmanagedType.Struct), In] ref object Context);
        /// <summary>
        /// The IAMMetaDataService3 block repeats every member of the IAMMetaDataService2 block with
        /// the same marshaling. It adds ExtensionHost, ShareID, Services, ReleaseContext and
        /// RestoreContext, so a reference typed IAMMetaDataService3 can do everything the version 2
        /// reference can.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService3.SetContext([MarshalAs(UnmanagedType.IDispatch), In] object Object, [In] int ParentWindow, [In, MarshalAs(UnmanagedType.IDispatch)] object Services);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService3.GetContext([MarshalAs(UnmanagedType.IDispatch)] out object Object, out int ParentWindow, [MarshalAs(UnmanagedType.IDispatch)] out object Services);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService3.LoadMetaData();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService3.SaveMetaData([In] bool IfModified);

        /// <summary>
        /// This MetaData getter is a separate explicit entry from the version 2 one. A caller
        /// holding IAMMetaDataService3 reaches the native object through this slot, even though the
        /// signature is the same.
        /// </summary>
        extern object IAMMetaDataService3.MetaData { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern object IAMMetaDataService3.CurrentAutoObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IUnknown)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IUnknown)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMMetaDataService3.GetPageFile([MarshalAs(UnmanagedType.Struct), In] ref object Page);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService3.Close();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService3.SaveAutoProperties();

        extern string IAMMetaDataService3.TempLocation { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        extern int IAMMetaDataService3.ParentWindow { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern AMDocumentRepository IAMMetaDataService3.Repository { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        extern AMEDMEnvironment IAMMetaDataService3.Environment { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        extern AMDocument IAMMetaDataService3.Document { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        extern bool IAMMetaDataService3.RunTime { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService3.DebugAssert([MarshalAs(UnmanagedType.BStr)] string Message);

        /// <summary>
        /// ExtensionHost is read-only and comes back as an IDispatch-based object typed object, so
        /// the caller needs late binding or a cast to use it.
        /// </summary>
        extern object IAMMetaDataService3.ExtensionHost { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// ShareID is a read-only BSTR, exposed as a managed string. No setter exists in any of the
        /// blocks shown.
        /// </summary>
        extern string IAMMetaDataService3.ShareID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Services shares its name and IDispatch marshaling with SetContext's third parameter.
        /// Whether it returns that same object is decided natively. It exists only from
        /// IAMMetaDataService3 onward in the explicit blocks shown.
        /// </summary>
        extern object IAMMetaDataService3.Services { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Both the public ReleaseContext and this explicit one have identical signatures. Code
        /// that calls ReleaseContext on a variable of the class type binds to the public member,
        /// while code holding an IAMMetaDataService3 reference lands here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAMMetaDataService3.ReleaseContext();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService3.RestoreContext([MarshalAs(UnmanagedType.Struct), In] ref object Context);
        /// <summary>
        /// The IAMMetaDataService4 block repeats the whole IAMMetaDataService3 block, including
        /// ExtensionHost, ShareID, Services, ReleaseContext and RestoreContext. It adds only
        /// ScripEventsMask.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService4.SetContext([MarshalAs(UnmanagedType.IDispatch), In] object Object, [In] int ParentWindow, [In, MarshalAs(UnmanagedType.IDispatch)] object Services);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService4.GetContext([MarshalAs(UnmanagedType.IDispatch)] out object Object, out int ParentWindow, [MarshalAs(UnmanagedType.IDispatch)] out object Services);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService4.LoadMetaData();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService4.SaveMetaData([In] bool IfModified);

        extern object IAMMetaDataService4.MetaData { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern object IAMMetaDataService4.CurrentAutoObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IUnknown)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IUnknown)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMMetaDataService4.GetPageFile([MarshalAs(UnmanagedType.Struct), In] ref object Page);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService4.Close();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService4.SaveAutoProperties();

        extern string IAMMetaDataService4.TempLocation { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        extern int IAMMetaDataService4.ParentWindow { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern AMDocumentRepository IAMMetaDataService4.Repository { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        extern AMEDMEnvironment IAMMetaDataService4.Environment { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        extern AMDocument IAMMetaDataService4.Document { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        extern bool IAMMetaDataService4.RunTime { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService4.DebugAssert([MarshalAs(UnmanagedType.BStr)] string Message);

        extern object IAMMetaDataService4.ExtensionHost { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern string IAMMetaDataService4.ShareID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern object IAMMetaDataService4.Services { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAMMetaDataService4.ReleaseContext();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMMetaDataService4.RestoreContext([MarshalAs(UnmanagedType.Struct), In] ref object Context);

        /// <summary>
        /// ScripEventsMask is an int with a getter and no setter, so no block shown offers a way to
        /// change it. Its bit layout and range are not declared anywhere in this class.
        /// </summary>
        extern int IAMMetaDataService4.ScripEventsMask { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// GetVaultOption has no explicit counterpart, so this public member serves whichever
        /// listed interface declares it. The option name goes in as a BSTR, and the VARIANT result
        /// comes back converted to a managed value. For example, VT_EMPTY becomes null, VT_NULL
        /// becomes DBNull.Value, and a VT_BSTR becomes a string. Callers should test the runtime
        /// type before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetVaultOption([MarshalAs(UnmanagedType.BStr), In] string OptionName);

        /// <summary>
        /// The public members from here to PrepareCommand come in named quartets (Initialize,
        /// Before, After, Terminate) for Rename, Delete, OpenInApplication, NewDocument, Print,
        /// CalculateFileName, ChangeDocumentType, PrepareForOffline and UpdateThumbnail, plus
        /// Before/After pairs for EditRedlines and ReplaceContent. Nothing in this class chains
        /// them: each call does exactly one native call. The four Rename members all take the same
        /// NewName.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeRename([MarshalAs(UnmanagedType.BStr), In] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeRename([MarshalAs(UnmanagedType.BStr), In] string NewName);
        /// <summary>
        /// AfterRename receives the same NewName as the other Rename members, not an old name. A
        /// handler that needs the previous name must capture it before the call, and this class
        /// keeps no state to do that for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterRename([MarshalAs(UnmanagedType.BStr), In] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateRename([MarshalAs(UnmanagedType.BStr), In] string NewName);
        /// <summary>
        /// The Delete quartet takes no parameters at all, so the native side must already know what
        /// is being deleted. Nothing here passes that information in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateDelete();
        /// <summary>
        /// All four OpenInApplication members take the same AppName string, marshaled inward as a
        /// BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        /// <summary>
        /// In the NewDocument group, only Before and After carry SourceFile, DocType and
        /// DocTemplate; Initialize and Terminate receive Action alone. The ComAliasName attribute
        /// records a type-library alias name for tools and does not change how the enum value
        /// crosses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action);
        /// <summary>
        /// DocType crosses as a typed interface pointer (MarshalAs Interface). SourceFile and
        /// DocTemplate cross as BSTRs. All four parameters are inward only, so nothing chosen here
        /// flows back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action, [MarshalAs(UnmanagedType.BStr), In] string SourceFile, [MarshalAs(UnmanagedType.Interface), In] AMDocumentType DocType, [MarshalAs(UnmanagedType.BStr), In] string DocTemplate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action, [In, MarshalAs(UnmanagedType.BStr)] string SourceFile, [MarshalAs(UnmanagedType.Interface), In] AMDocumentType DocType, [MarshalAs(UnmanagedType.BStr), In] string DocTemplate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action);
        /// <summary>
        /// The Print quartet carries no arguments. Any printer or page choices would have to come
        /// from the native object's own state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterPrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminatePrint();
        /// <summary>
        /// EditRedlines has only a Before/After pair, with no Initialize or Terminate members
        /// anywhere in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeEditRedlines();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterEditRedlines();
        /// <summary>
        /// The CalculateFileName quartet has no parameters and no return values. A name computed
        /// during these calls is not handed back through them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateCalculateFileName();
        /// <summary>
        /// In the ChangeDocumentType group, Before receives only NewType and After only OldType,
        /// while Initialize and Terminate receive nothing. No single call sees both types, so
        /// pairing them requires state kept between Before and After, which this class does not
        /// hold.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeChangeDocumentType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeChangeDocumentType([MarshalAs(UnmanagedType.Interface), In] AMDocumentType NewType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterChangeDocumentType([MarshalAs(UnmanagedType.Interface), In] AMDocumentType OldType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateChangeDocumentType();
        /// <summary>
        /// ReplaceContent is a Before/After pair. Both receive the same SourceFile string, inward
        /// only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeReplaceContent([MarshalAs(UnmanagedType.BStr), In] string SourceFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterReplaceContent([MarshalAs(UnmanagedType.BStr), In] string SourceFile);
        /// <summary>
        /// PrepareForOffline is a quartet with no parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterPrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminatePrepareForOffline();
        /// <summary>
        /// UpdateThumbnail is a quartet with no parameters, so no image data crosses through these
        /// members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateUpdateThumbnail();
        /// <summary>
        /// PropCommand is a plain 32-bit int. No enum or alias is attached to it here, so the set
        /// of valid values is not declared in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnProperties([In] int PropCommand);
        /// <summary>
        /// Batch crosses as IDispatch. CmdID is a VARIANT by reference marked [In] only, so the
        /// caller passes a variable but no outward direction is declared for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PrepareCommand([MarshalAs(UnmanagedType.IDispatch), In] object Batch, [MarshalAs(UnmanagedType.Struct), In] ref object CmdID);
        /// <summary>
        /// The IAMDocGenericEvents2 block covers exactly the public members from InitializeRename
        /// to PrepareCommand. It lacks DocumentFolderSelected, the reference members and
        /// SelectTarget. Attributes such as [In, MarshalAs(...)] and [MarshalAs(...), In] appear in
        /// both orders here; attribute order carries no meaning, so these signatures match the
        /// public ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.InitializeRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforeRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.TerminateRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.InitializeDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforeDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.TerminateDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.InitializeOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforeOpenInApplication([In, MarshalAs(UnmanagedType.BStr)] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.TerminateOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        /// <summary>
        /// The explicit NewDocument members keep the same split as the public ones: Initialize and
        /// Terminate take Action alone, while Before and After also take SourceFile, DocType and
        /// DocTemplate.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.InitializeNewDocument([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforeNewDocument([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action, [In, MarshalAs(UnmanagedType.BStr)] string SourceFile, [MarshalAs(UnmanagedType.Interface), In] AMDocumentType DocType, [MarshalAs(UnmanagedType.BStr), In] string DocTemplate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action, [MarshalAs(UnmanagedType.BStr), In] string SourceFile, [In, MarshalAs(UnmanagedType.Interface)] AMDocumentType DocType, [In, MarshalAs(UnmanagedType.BStr)] string DocTemplate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.TerminateNewDocument([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.InitializePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterPrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.TerminatePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforeEditRedlines();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterEditRedlines();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.InitializeCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforeCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.TerminateCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.InitializeChangeDocumentType();
        /// <summary>
        /// As in the public group, the explicit Before receives the new type and After the old
        /// type. Neither has a ref or out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforeChangeDocumentType([MarshalAs(UnmanagedType.Interface), In] AMDocumentType NewType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterChangeDocumentType([MarshalAs(UnmanagedType.Interface), In] AMDocumentType OldType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.TerminateChangeDocumentType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforeReplaceContent([MarshalAs(UnmanagedType.BStr), In] string SourceFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.InitializePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterPrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.TerminatePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.InitializeUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.BeforeUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.AfterUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.TerminateUpdateThumbnail();
        /// <summary>
        /// This explicit OnProperties carries the same plain int as the public one, so callers
        /// through IAMDocGenericEvents2 get no stronger typing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.OnProperties([In] int PropCommand);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents2.PrepareCommand([MarshalAs(UnmanagedType.IDispatch), In] object Batch, [MarshalAs(UnmanagedType.Struct), In] ref object CmdID);
        /// <summary>
        /// DocumentFolderSelected appears in the explicit blocks of IAMDocGenericEvents3 and
        /// IAMDocGenericEvents4 but not IAMDocGenericEvents2. NewFolder crosses as a typed
        /// IAMFolder interface pointer, inward only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DocumentFolderSelected([MarshalAs(UnmanagedType.Interface), In] IAMFolder NewFolder);
        /// <summary>
        /// Of the four reference members, only BeforeCreateReference takes RefDisplayName as a ref
        /// VARIANT marked [In, Out], so only here can the native side hand back a replaced display
        /// name. After the call, the caller's variable holds whatever the VARIANT held on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeCreateReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [In, MarshalAs(UnmanagedType.Interface)] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In, Out] ref object RefDisplayName);
        /// <summary>
        /// AfterCreateReference takes RefDisplayName by value. A display name replaced during
        /// BeforeCreateReference has to be passed in again by the caller; this class does not carry
        /// it across.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterCreateReference([In, MarshalAs(UnmanagedType.Interface)] AMDocRefType RefType, [MarshalAs(UnmanagedType.Interface), In] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In] object RefDisplayName);
        /// <summary>
        /// BeforeDeleteReference, unlike BeforeCreateReference, takes RefDisplayName by value, so
        /// it declares no way to send a different name back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeDeleteReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [In, MarshalAs(UnmanagedType.Interface)] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In] object RefDisplayName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterDeleteReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [MarshalAs(UnmanagedType.Interface), In] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In] object RefDisplayName);
        /// <summary>
        /// The IAMDocGenericEvents3 block repeats the IAMDocGenericEvents2 block and adds
        /// DocumentFolderSelected and the four create/delete reference members, with the same
        /// directions as their public counterparts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.InitializeRename([MarshalAs(UnmanagedType.BStr), In] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeRename([MarshalAs(UnmanagedType.BStr), In] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.TerminateRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.InitializeDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.TerminateDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.InitializeOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterOpenInApplication([In, MarshalAs(UnmanagedType.BStr)] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.TerminateOpenInApplication([In, MarshalAs(UnmanagedType.BStr)] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.InitializeNewDocument([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeNewDocument([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action, [MarshalAs(UnmanagedType.BStr), In] string SourceFile, [In, MarshalAs(UnmanagedType.Interface)] AMDocumentType DocType, [In, MarshalAs(UnmanagedType.BStr)] string DocTemplate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action, [In, MarshalAs(UnmanagedType.BStr)] string SourceFile, [MarshalAs(UnmanagedType.Interface), In] AMDocumentType DocType, [MarshalAs(UnmanagedType.BStr), In] string DocTemplate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.TerminateNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.InitializePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterPrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.TerminatePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeEditRedlines();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterEditRedlines();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.InitializeCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.TerminateCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.InitializeChangeDocumentType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeChangeDocumentType([MarshalAs(UnmanagedType.Interface), In] AMDocumentType NewType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterChangeDocumentType([MarshalAs(UnmanagedType.Interface), In] AMDocumentType OldType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.TerminateChangeDocumentType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeReplaceContent([MarshalAs(UnmanagedType.BStr), In] string SourceFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.InitializePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterPrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.TerminatePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.InitializeUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.TerminateUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.OnProperties([In] int PropCommand);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.PrepareCommand([MarshalAs(UnmanagedType.IDispatch), In] object Batch, [MarshalAs(UnmanagedType.Struct), In] ref object CmdID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.DocumentFolderSelected([MarshalAs(UnmanagedType.Interface), In] IAMFolder NewFolder);
        /// <summary>
        /// The explicit BeforeCreateReference keeps RefDisplayName as an [In, Out] reference,
        /// matching the public member. Calls through IAMDocGenericEvents3 can therefore see a
        /// replaced value too.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeCreateReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [MarshalAs(UnmanagedType.Interface), In] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In, Out] ref object RefDisplayName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterCreateReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [MarshalAs(UnmanagedType.Interface), In] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In] object RefDisplayName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.BeforeDeleteReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [MarshalAs(UnmanagedType.Interface), In] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In] object RefDisplayName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents3.AfterDeleteReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [MarshalAs(UnmanagedType.Interface), In] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In] object RefDisplayName);
        /// <summary>
        /// SelectTarget takes both arguments by reference with [In, Out]. The native side may
        /// replace the folder and the VARIANT, and on return the caller's TargetFolder refers to
        /// whatever IAMFolder came back. That may be a different object, or null if the native side
        /// cleared it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SelectTarget([MarshalAs(UnmanagedType.Interface), In, Out] ref IAMFolder TargetFolder, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object DialogToShow);
        /// <summary>
        /// The IAMDocGenericEvents4 block repeats the IAMDocGenericEvents3 block and adds only
        /// SelectTarget.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.InitializeRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.TerminateRename([MarshalAs(UnmanagedType.BStr), In] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.InitializeDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.TerminateDelete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.InitializeOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.TerminateOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.InitializeNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action, [MarshalAs(UnmanagedType.BStr), In] string SourceFile, [In, MarshalAs(UnmanagedType.Interface)] AMDocumentType DocType, [In, MarshalAs(UnmanagedType.BStr)] string DocTemplate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action, [In, MarshalAs(UnmanagedType.BStr)] string SourceFile, [In, MarshalAs(UnmanagedType.Interface)] AMDocumentType DocType, [In, MarshalAs(UnmanagedType.BStr)] string DocTemplate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.TerminateNewDocument([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.InitializePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterPrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.TerminatePrint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeEditRedlines();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterEditRedlines();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.InitializeCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.TerminateCalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.InitializeChangeDocumentType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterChangeDocumentType([MarshalAs(UnmanagedType.Interface), In] AMDocumentType OldType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.TerminateChangeDocumentType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeReplaceContent([MarshalAs(UnmanagedType.BStr), In] string SourceFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterReplaceContent([MarshalAs(UnmanagedType.BStr), In] string SourceFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.InitializePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterPrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.TerminatePrepareForOffline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.InitializeUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.TerminateUpdateThumbnail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.OnProperties([In] int PropCommand);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.PrepareCommand([In, MarshalAs(UnmanagedType.IDispatch)] object Batch, [MarshalAs(UnmanagedType.Struct), In] ref object CmdID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.DocumentFolderSelected([In, MarshalAs(UnmanagedType.Interface)] IAMFolder NewFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeCreateReference([In, MarshalAs(UnmanagedType.Interface)] AMDocRefType RefType, [MarshalAs(UnmanagedType.Interface), In] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In, Out] ref object RefDisplayName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterCreateReference([In, MarshalAs(UnmanagedType.Interface)] AMDocRefType RefType, [In, MarshalAs(UnmanagedType.Interface)] AMDocument TargetDocument, [In, MarshalAs(UnmanagedType.Struct)] object RefDisplayName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.BeforeDeleteReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [MarshalAs(UnmanagedType.Interface), In] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In] object RefDisplayName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.AfterDeleteReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [In, MarshalAs(UnmanagedType.Interface)] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In] object RefDisplayName);
        /// <summary>
        /// Through IAMDocGenericEvents4, SelectTarget keeps both parameters as [In, Out]
        /// references, the same as the public member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocGenericEvents4.SelectTarget([MarshalAs(UnmanagedType.Interface), In, Out] ref IAMFolder TargetFolder, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object DialogToShow);
        /// <summary>
        /// BeforeSelectDocumentType has no explicit entry, so the public member serves every listed
        /// interface that declares it. DocTypeList is an [In, Out] VARIANT, so the list the caller
        /// passes may come back replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeSelectDocumentType([Out, In, MarshalAs(UnmanagedType.Struct)] ref object DocTypeList);
        /// <summary>
        /// The Create, Submit and Revoke quartets ending in WC take no parameters and have no
        /// explicit entries in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeCreateWC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeCreateWC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterCreateWC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateCreateWC();
        /// <summary>
        /// The SubmitWC quartet also takes no parameters, so which item is submitted is not passed
        /// through these calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeSubmitWC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeSubmitWC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterSubmitWC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateSubmitWC();
        /// <summary>
        /// The RevokeWC quartet takes no parameters, like the CreateWC and SubmitWC quartets above
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeRevokeWC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeRevokeWC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterRevokeWC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateRevokeWC();
        /// <summary>
        /// In the ChangeWFState group, Initialize and Terminate receive only TargetState, while
        /// Before and After receive SourceState and TargetState. Person and Comment are VARIANT
        /// references: [In, Out] on Initialize and Before, [In] only on After and Terminate. Only
        /// the first two declare a way to send a changed person or comment back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeChangeWFState([In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Person, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeChangeWFState([In] DWF_STATES SourceState, [In] DWF_STATES TargetState, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object Person, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Comment);
        /// <summary>
        /// AfterChangeWFState still takes Person and Comment by reference, so the caller must pass
        /// variables. Both are marked [In] only, though, so no outward direction is declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterChangeWFState([In] DWF_STATES SourceState, [In] DWF_STATES TargetState, [In, MarshalAs(UnmanagedType.Struct)] ref object Person, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateChangeWFState([In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct), In] ref object Person, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// The ChangeWFManager quartet follows the same direction pattern on its single Manager
        /// VARIANT: [In, Out] on Initialize and Before, [In] only on After and Terminate.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeChangeWFManager([MarshalAs(UnmanagedType.Struct), Out, In] ref object Manager);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeChangeWFManager([MarshalAs(UnmanagedType.Struct), Out, In] ref object Manager);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterChangeWFManager([In, MarshalAs(UnmanagedType.Struct)] ref object Manager);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateChangeWFManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager);
        /// <summary>
        /// ChangeWFPerson repeats that pattern for Person and Comment. The first two members may
        /// send values back; the last two only receive them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeChangeWFPerson([MarshalAs(UnmanagedType.Struct), In, Out] ref object Person, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeChangeWFPerson([MarshalAs(UnmanagedType.Struct), Out, In] ref object Person, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterChangeWFPerson([MarshalAs(UnmanagedType.Struct), In] ref object Person, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateChangeWFPerson([MarshalAs(UnmanagedType.Struct), In] ref object Person, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// The RevokeWF quartet takes no parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeRevokeWF();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeRevokeWF();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterRevokeWF();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateRevokeWF();
        /// <summary>
        /// AfterReplaceReleased receives ReplacingDoc as a typed AMDocument interface pointer,
        /// inward only. No Before counterpart exists in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterReplaceReleased([MarshalAs(UnmanagedType.Interface), In] AMDocument ReplacingDoc);
        /// <summary>
        /// The IAMDocSDWFEvents2 block mirrors the public members from InitializeChangeWFState to
        /// AfterReplaceReleased, keeping each parameter's direction. It does not include the wizard
        /// or Pre members that follow.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.InitializeChangeWFState([In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Person, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        /// <summary>
        /// The explicit BeforeChangeWFState keeps both states plus [In, Out] Person and Comment, so
        /// calls through IAMDocSDWFEvents2 have the same outward channel as the public member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.BeforeChangeWFState([In] DWF_STATES SourceState, [In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Person, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.AfterChangeWFState([In] DWF_STATES SourceState, [In] DWF_STATES TargetState, [In, MarshalAs(UnmanagedType.Struct)] ref object Person, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.TerminateChangeWFState([In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct), In] ref object Person, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.InitializeChangeWFManager([MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.BeforeChangeWFManager([MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.AfterChangeWFManager([In, MarshalAs(UnmanagedType.Struct)] ref object Manager);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.TerminateChangeWFManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.InitializeChangeWFPerson([MarshalAs(UnmanagedType.Struct), In, Out] ref object Person, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.BeforeChangeWFPerson([MarshalAs(UnmanagedType.Struct), In, Out] ref object Person, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.AfterChangeWFPerson([MarshalAs(UnmanagedType.Struct), In] ref object Person, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.TerminateChangeWFPerson([MarshalAs(UnmanagedType.Struct), In] ref object Person, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.InitializeRevokeWF();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.BeforeRevokeWF();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.AfterRevokeWF();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.TerminateRevokeWF();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocSDWFEvents2.AfterReplaceReleased([MarshalAs(UnmanagedType.Interface), In] AMDocument ReplacingDoc);
        /// <summary>
        /// InitializeChangeWFStateWizard and TerminateChangeWFStateWizard take both states but no
        /// Person or Comment. They have no explicit entries, so these public members serve any
        /// listed interface that declares them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeChangeWFStateWizard([In] DWF_STATES SourceState, [In] DWF_STATES TargetState);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateChangeWFStateWizard([In] DWF_STATES SourceState, [In] DWF_STATES TargetState);
        /// <summary>
        /// PreInitializeRevokeWF and PreBeforeRevokeWF take no parameters. There are no matching
        /// Pre members for After or Terminate in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PreInitializeRevokeWF();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PreBeforeRevokeWF();
        /// <summary>
        /// Each Assign member receives SubWA as a typed AMWorkPackage interface pointer, inward
        /// only, so none can hand back a different work package.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeAssign([MarshalAs(UnmanagedType.Interface), In] AMWorkPackage SubWA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeAssign([MarshalAs(UnmanagedType.Interface), In] AMWorkPackage SubWA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterAssign([MarshalAs(UnmanagedType.Interface), In] AMWorkPackage SubWA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateAssign([In, MarshalAs(UnmanagedType.Interface)] AMWorkPackage SubWA);
        /// <summary>
        /// The Cancel quartet passes the same ReAssign flag to all four members as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeCancel([In] bool ReAssign);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeCancel([In] bool ReAssign);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterCancel([In] bool ReAssign);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateCancel([In] bool ReAssign);
        /// <summary>
        /// The Release quartet has exactly the same parameter shape as the Cancel quartet. Calling
        /// a member of the wrong quartet still compiles, and only the method name tells them apart.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeRelease([In] bool ReAssign);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeRelease([In] bool ReAssign);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterRelease([In] bool ReAssign);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateRelease([In] bool ReAssign);
        /// <summary>
        /// The Copy, Derive, Replace and Move quartets each pass TargetFolder by value as an inward
        /// IAMFolder. Unlike PrepareCopy and SelectTargetForCopy, none can redirect the folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        /// <summary>
        /// Derive uses the same TargetFolder-by-value shape as Copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateDerive([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        /// <summary>
        /// Replace uses the same TargetFolder-by-value shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateReplace([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        /// <summary>
        /// Move uses the same TargetFolder-by-value shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateMove([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        /// <summary>
        /// The IAMDocCopyMoveEvents2 block mirrors the public Copy, Derive, Replace and Move
        /// quartets and nothing else.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.InitializeCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.BeforeCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.AfterCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.TerminateCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.InitializeDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.BeforeDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.AfterDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.TerminateDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.InitializeReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.BeforeReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.AfterReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.TerminateReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.InitializeMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.BeforeMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.AfterMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents2.TerminateMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        /// <summary>
        /// PrepareCopy takes TargetFolder as an [In, Out] reference. The native side can substitute
        /// another folder, and the caller's variable then refers to the returned IAMFolder.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PrepareCopy([MarshalAs(UnmanagedType.Interface), In, Out] ref IAMFolder TargetFolder);
        /// <summary>
        /// BeforeCopyWithReferences receives both parent documents inward and TargetFolder as an
        /// [In, Out] reference, so the folder can be replaced here as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeCopyWithReferences([MarshalAs(UnmanagedType.Interface), In] AMDocument OldParentDocument, [MarshalAs(UnmanagedType.Interface), In] AMDocument NewParentDocument, [MarshalAs(UnmanagedType.Interface), In, Out] ref IAMFolder TargetFolder);
        /// <summary>
        /// AfterCopyWithReferences receives SourceDocument and both parents but no folder. A folder
        /// chosen during BeforeCopyWithReferences is not passed back in here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] AMDocument SourceDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument);
        /// <summary>
        /// The IAMDocCopyMoveEvents3 block repeats the IAMDocCopyMoveEvents2 block and adds
        /// PrepareCopy, BeforeCopyWithReferences and AfterCopyWithReferences.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.InitializeCopy([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.BeforeCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.AfterCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.TerminateCopy([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.InitializeDerive([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.BeforeDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.AfterDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.TerminateDerive([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.InitializeReplace([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.BeforeReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.AfterReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.TerminateReplace([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.InitializeMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.BeforeMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.AfterMove([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.TerminateMove([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        /// <summary>
        /// The explicit PrepareCopy keeps the [In, Out] folder reference, marked here in the order
        /// Out, In, which means the same thing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.PrepareCopy([MarshalAs(UnmanagedType.Interface), Out, In] ref IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.BeforeCopyWithReferences([MarshalAs(UnmanagedType.Interface), In] AMDocument OldParentDocument, [MarshalAs(UnmanagedType.Interface), In] AMDocument NewParentDocument, [Out, In, MarshalAs(UnmanagedType.Interface)] ref IAMFolder TargetFolder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCopyMoveEvents3.AfterCopyWithReferences([In, MarshalAs(UnmanagedType.Interface)] AMDocument SourceDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In, MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument);
        /// <summary>
        /// SelectTargetForCopy has the same parameter shape as SelectTarget: an [In, Out] IAMFolder
        /// reference and an [In, Out] VARIANT. It has no explicit entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SelectTargetForCopy([MarshalAs(UnmanagedType.Interface), Out, In] ref IAMFolder TargetFolder, [MarshalAs(UnmanagedType.Struct), In, Out] ref object DialogToShow);
        /// <summary>
        /// Every member that takes BriefCase receives it as IDispatch typed object. Using it needs
        /// late binding or a cast. Create has only a Before member, and Open has a Before/After
        /// pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeCreateBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeOpenBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterOpenBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        /// <summary>
        /// The types differ across the Include pair. BeforeInclude gets CheckOut as an [In, Out]
        /// VARIANT that may come back replaced, while AfterInclude gets CheckOut as a bool by
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeInclude([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [MarshalAs(UnmanagedType.Struct), In, Out] ref object CheckOut);
        /// <summary>
        /// This three-parameter BeforeWriteProperty overloads the two-parameter one further down.
        /// C# picks the overload by argument count, and each serves the interfaces that declare its
        /// exact signature. Value is an [In, Out] VARIANT that may come back changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeWriteProperty([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [MarshalAs(UnmanagedType.BStr), In] string PropertyName, [Out, MarshalAs(UnmanagedType.Struct), In] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterInclude([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [In] bool CheckOut);
        /// <summary>
        /// BeforeImport takes Action as an [In, Out] VARIANT, while AfterImport takes Action as a
        /// plain int by value. The two members do not share a type for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Action);
        /// <summary>
        /// This AfterReadProperty, with a BriefCase argument, overloads the two-parameter CAD-link
        /// version. Its Value is [In, Out], so a value read here can come back altered.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterReadProperty([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [MarshalAs(UnmanagedType.BStr), In] string PropertyName, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterImport([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [In] int Action);
        /// <summary>
        /// AfterCreateTransmittal and Unlocked each receive only the BriefCase IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterCreateTransmittal([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Unlocked([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        /// <summary>
        /// BeforeSend and AfterSend each take only the BriefCase. BeforeCloseBrc has no matching
        /// After member in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeSend([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterSend([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeCloseBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        /// <summary>
        /// The IAMBriefCaseEvents2 block mirrors the public members from BeforeCreateBrc to
        /// BeforeCloseBrc, keeping each VARIANT's direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.BeforeCreateBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.BeforeOpenBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.AfterOpenBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.BeforeInclude([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object CheckOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.BeforeWriteProperty([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [MarshalAs(UnmanagedType.BStr), In] string PropertyName, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.AfterInclude([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [In] bool CheckOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.BeforeImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.Struct), Out] ref object Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.AfterReadProperty([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [MarshalAs(UnmanagedType.BStr), In] string PropertyName, [In, MarshalAs(UnmanagedType.Struct), Out] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.AfterImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] int Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.AfterCreateTransmittal([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.Unlocked([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.BeforeSend([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.AfterSend([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents2.BeforeCloseBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        /// <summary>
        /// BeforeIncludeFile passes ReadOnly as a ref bool marked [In, Out], crossing as a
        /// VARIANT_BOOL pointer, so the native side can flip the caller's flag. AfterIncludeFile
        /// receives ReadOnly by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeIncludeFile([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [MarshalAs(UnmanagedType.BStr), In] string File, [In, Out] ref bool ReadOnly);
        /// <summary>
        /// BeforeWriteFileProperty adds a File BSTR in front of PropertyName. Value is an [In, Out]
        /// VARIANT, as in BeforeWriteProperty.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeWriteFileProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [MarshalAs(UnmanagedType.BStr), In] string File, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterIncludeFile([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [MarshalAs(UnmanagedType.BStr), In] string File, [In] bool ReadOnly);
        /// <summary>
        /// The IAMBriefCaseEvents3 block repeats the IAMBriefCaseEvents2 block and adds
        /// BeforeIncludeFile, BeforeWriteFileProperty and AfterIncludeFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.BeforeCreateBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.BeforeOpenBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.AfterOpenBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.BeforeInclude([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [MarshalAs(UnmanagedType.Struct), In, Out] ref object CheckOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.BeforeWriteProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [MarshalAs(UnmanagedType.BStr), In] string PropertyName, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.AfterInclude([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [In] bool CheckOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.BeforeImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.AfterReadProperty([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.AfterImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] int Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.AfterCreateTransmittal([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.Unlocked([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.BeforeSend([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.AfterSend([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.BeforeCloseBrc([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.BeforeIncludeFile([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string File, [Out, In] ref bool ReadOnly);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.BeforeWriteFileProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string File, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMBriefCaseEvents3.AfterIncludeFile([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string File, [In] bool ReadOnly);
        /// <summary>
        /// MatchDocument takes DocumentID as a ref string marshaled as an [In, Out] BSTR. If the
        /// native side writes a new BSTR, the caller's variable receives a new managed string. It
        /// has no explicit entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MatchDocument([MarshalAs(UnmanagedType.IDispatch), In] object BriefCase, [Out, In, MarshalAs(UnmanagedType.BStr)] ref string DocumentID);
        /// <summary>
        /// The UpdateProperties quartet passes the same ToFile flag to each member as a
        /// VARIANT_BOOL. Two property members with the same names as the BriefCase ones sit between
        /// Before and After.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeUpdateProperties([In] bool ToFile);
        /// <summary>
        /// This two-parameter BeforeWriteProperty has no BriefCase argument. It coexists with the
        /// three-parameter public one only because the signatures differ. Value is an [In, Out]
        /// VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeWriteProperty([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object Value);
        /// <summary>
        /// This two-parameter AfterReadProperty likewise overloads the BriefCase version, and its
        /// Value is also [In, Out].
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterReadProperty([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateUpdateProperties([In] bool ToFile);
        /// <summary>
        /// The UpdateReferences quartet takes only ToFile. Per-reference detail comes through
        /// OnUpdateReference instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateUpdateReferences([In] bool ToFile);
        /// <summary>
        /// OnUpdateReference receives RefFile as a BSTR and two VARIANT_BOOL flags, IsCreated and
        /// ToFile, all inward only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnUpdateReference([In, MarshalAs(UnmanagedType.BStr)] string RefFile, [In] bool IsCreated, [In] bool ToFile);
        /// <summary>
        /// The IAMDocCADLinkEvents2 block mirrors the public members from
        /// InitializeUpdateProperties to OnUpdateReference, including the two-parameter property
        /// overloads.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.InitializeUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.BeforeUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.BeforeWriteProperty([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.AfterReadProperty([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.AfterUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.TerminateUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.InitializeUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.BeforeUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.AfterUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.TerminateUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMDocCADLinkEvents2.OnUpdateReference([In, MarshalAs(UnmanagedType.BStr)] string RefFile, [In] bool IsCreated, [In] bool ToFile);
        /// <summary>
        /// BeforeWriteMTBProperties and AfterReadMTBProperties take MTBProperties as a VARIANT by
        /// value. Unlike BeforeWriteProperty's ref Value, they declare no way to hand back a
        /// replacement VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeWriteMTBProperties([MarshalAs(UnmanagedType.Struct), In] object MTBProperties);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterReadMTBProperties([MarshalAs(UnmanagedType.Struct), In] object MTBProperties);
        /// <summary>
        /// InitializeHybridParts and TerminateHybridParts take only an int Action. BeforeHybridPart
        /// and AfterHybridPart add a PartName BSTR, so the pair is called per named part.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeHybridParts([In] int Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeHybridPart([In] int Action, [MarshalAs(UnmanagedType.BStr), In] string PartName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterHybridPart([In] int Action, [In, MarshalAs(UnmanagedType.BStr)] string PartName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateHybridParts([In] int Action);
        /// <summary>
        /// The Convert2Hybrid pair both receive DocTemplateName inward as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeConvert2Hybrid([In, MarshalAs(UnmanagedType.BStr)] string DocTemplateName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterConvert2Hybrid([MarshalAs(UnmanagedType.BStr), In] string DocTemplateName);
        /// <summary>
        /// BeforeNewFolder and AfterNewFolder use the same AMIMPORT_TYPE enum as the NewDocument
        /// members, with ComAliasName recording the alias name only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeNewFolder([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterNewFolder([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);
        /// <summary>
        /// The ChangeFolderType group has the same shape as ChangeDocumentType but uses
        /// AMFolderType. Before sees only NewType and After only OldType.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeChangeFolderType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeChangeFolderType([In, MarshalAs(UnmanagedType.Interface)] AMFolderType NewType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterChangeFolderType([MarshalAs(UnmanagedType.Interface), In] AMFolderType OldType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateChangeFolderType();
        /// <summary>
        /// The ChangeProjectManager group passes Manager and Comment as VARIANT references: [In,
        /// Out] on Initialize and Before, [In] only on After and Terminate.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeChangeProjectManager([MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeChangeProjectManager([MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterChangeProjectManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateChangeProjectManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// The ExecuteTransition group adds PWFT, a typed ICProjectWorkflowTransition pointer, in
        /// front of Manager and Comment. It keeps the same split: [In, Out] on Initialize and
        /// Before, [In] on After and Terminate.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeExecuteTransition([MarshalAs(UnmanagedType.Interface), In] ICProjectWorkflowTransition PWFT, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeExecuteTransition([MarshalAs(UnmanagedType.Interface), In] ICProjectWorkflowTransition PWFT, [In, MarshalAs(UnmanagedType.Struct), Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT, [MarshalAs(UnmanagedType.Struct), In] ref object Manager, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateExecuteTransition([MarshalAs(UnmanagedType.Interface), In] ICProjectWorkflowTransition PWFT, [In, MarshalAs(UnmanagedType.Struct)] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// InitializeWizard and TerminateWizard take only PWFT, with no Manager or Comment.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeWizard([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateWizard([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT);
        /// <summary>
        /// InitializeExpandItem takes ItemProperties and DialogTitle as [In, Out] VARIANTs, and
        /// BeforeExpandItem takes SubItems the same way, so all three may come back replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeExpandItem([Out, In, MarshalAs(UnmanagedType.Struct)] ref object ItemProperties, [MarshalAs(UnmanagedType.Struct), Out, In] ref object DialogTitle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeExpandItem([MarshalAs(UnmanagedType.Struct), Out, In] ref object SubItems);
        /// <summary>
        /// The ProjectReroute group carries three VARIANT references: [In, Out] on Initialize and
        /// Before, [In] on After and Terminate. BeforeProjectReroute names its first parameter
        /// WFState where the others say WFS. COM binds by position, so the name only matters to C#
        /// named-argument calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeProjectReroute([MarshalAs(UnmanagedType.Struct), Out, In] ref object WFS, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Manager, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeProjectReroute([MarshalAs(UnmanagedType.Struct), In, Out] ref object WFState, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Manager, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterProjectReroute([In, MarshalAs(UnmanagedType.Struct)] ref object WFS, [MarshalAs(UnmanagedType.Struct), In] ref object Manager, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateProjectReroute([MarshalAs(UnmanagedType.Struct), In] ref object WFS, [MarshalAs(UnmanagedType.Struct), In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// The IICPrjWFEvents2 block mirrors the public members from InitializeChangeProjectManager
        /// to TerminateProjectReroute, keeping every VARIANT direction, including WFState on the
        /// explicit BeforeProjectReroute.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.InitializeChangeProjectManager([MarshalAs(UnmanagedType.Struct), Out, In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.BeforeChangeProjectManager([MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.AfterChangeProjectManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.TerminateChangeProjectManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.InitializeExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [In, MarshalAs(UnmanagedType.Struct), Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.BeforeExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT, [In, MarshalAs(UnmanagedType.Struct), Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.AfterExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT, [In, MarshalAs(UnmanagedType.Struct)] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.TerminateExecuteTransition([MarshalAs(UnmanagedType.Interface), In] ICProjectWorkflowTransition PWFT, [In, MarshalAs(UnmanagedType.Struct)] ref object Manager, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.InitializeWizard([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.TerminateWizard([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.InitializeExpandItem([In, Out, MarshalAs(UnmanagedType.Struct)] ref object ItemProperties, [MarshalAs(UnmanagedType.Struct), In, Out] ref object DialogTitle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.BeforeExpandItem([Out, In, MarshalAs(UnmanagedType.Struct)] ref object SubItems);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.InitializeProjectReroute([MarshalAs(UnmanagedType.Struct), Out, In] ref object WFS, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.BeforeProjectReroute([In, Out, MarshalAs(UnmanagedType.Struct)] ref object WFState, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.AfterProjectReroute([In, MarshalAs(UnmanagedType.Struct)] ref object WFS, [MarshalAs(UnmanagedType.Struct), In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFEvents2.TerminateProjectReroute([MarshalAs(UnmanagedType.Struct), In] ref object WFS, [MarshalAs(UnmanagedType.Struct), In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// PrepareBrowser takes RootFolder as an [In, Out] IAMFolder reference and DialogTitle as
        /// an [In, Out] VARIANT. The caller may get back a different root and title than it passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PrepareBrowser([MarshalAs(UnmanagedType.Interface), In, Out] ref IAMFolder RootFolder, [MarshalAs(UnmanagedType.Struct), In, Out] ref object DialogTitle);
        /// <summary>
        /// InitializeReleaseToMaster and TerminateReleaseToMaster take nothing. Before and After
        /// receive MasterDoc as a typed AMDocument and ProjectCopyChanged as a VARIANT_BOOL, both
        /// inward only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeReleaseToMaster();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeReleaseToMaster([In, MarshalAs(UnmanagedType.Interface)] AMDocument MasterDoc, [In] bool ProjectCopyChanged);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterReleaseToMaster([In, MarshalAs(UnmanagedType.Interface)] AMDocument MasterDoc, [In] bool ProjectCopyChanged);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateReleaseToMaster();
        /// <summary>
        /// BeforeMasterUpdate and AfterMasterUpdate receive ProjectCopyDoc inward as a typed
        /// AMDocument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeMasterUpdate([In, MarshalAs(UnmanagedType.Interface)] AMDocument ProjectCopyDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterMasterUpdate([In, MarshalAs(UnmanagedType.Interface)] AMDocument ProjectCopyDoc);
        /// <summary>
        /// The DiscardFromProject quartet takes no parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateDiscardFromProject();
        /// <summary>
        /// LinkSubmittal receives one AMDocument, named Transmittal. LinkDocument receives two,
        /// Submittal then Transmittal. Both are typed interface pointers, inward only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LinkSubmittal([In, MarshalAs(UnmanagedType.Interface)] AMDocument Transmittal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LinkDocument([MarshalAs(UnmanagedType.Interface), In] AMDocument Submittal, [MarshalAs(UnmanagedType.Interface), In] AMDocument Transmittal);
        /// <summary>
        /// BeforeSelectRecipients takes DefaultRecipients and AvailableRecipients as [In, Out]
        /// VARIANTs, so either list may come back replaced in the caller's variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeSelectRecipients([In, Out, MarshalAs(UnmanagedType.Struct)] ref object DefaultRecipients, [MarshalAs(UnmanagedType.Struct), In, Out] ref object AvailableRecipients);
        /// <summary>
        /// The IICTransmittalEvents2 block covers only LinkSubmittal, LinkDocument and
        /// BeforeSelectRecipients, with the same directions as the public members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICTransmittalEvents2.LinkSubmittal([MarshalAs(UnmanagedType.Interface), In] AMDocument Transmittal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICTransmittalEvents2.LinkDocument([MarshalAs(UnmanagedType.Interface), In] AMDocument Submittal, [MarshalAs(UnmanagedType.Interface), In] AMDocument Transmittal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICTransmittalEvents2.BeforeSelectRecipients([MarshalAs(UnmanagedType.Struct), In, Out] ref object DefaultRecipients, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object AvailableRecipients);
        /// <summary>
        /// AfterSelectRecipients, unlike the After members of the workflow groups, still declares
        /// its VARIANT as [In, Out], so SelectRecipients may come back changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterSelectRecipients([MarshalAs(UnmanagedType.Struct), Out, In] ref object SelectRecipients);
        /// <summary>
        /// BeforeUpdateTransmittalDB and AfterUpdateTransmittalDB take no parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeUpdateTransmittalDB();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterUpdateTransmittalDB();
        /// <summary>
        /// ExportPackage_ChangeState takes all three arguments as VARIANTs by value, so nothing
        /// flows back. Managed values are converted to VARIANTs by their runtime type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExportPackage_ChangeState([MarshalAs(UnmanagedType.Struct), In] object ExportPackage, [MarshalAs(UnmanagedType.Struct), In] object previousState, [MarshalAs(UnmanagedType.Struct), In] object User);
        /// <summary>
        /// The public member is bound to whichever listed interface declares this signature and has
        /// no explicit entry here. IQualeRexPackageEvents2 gets its own entry two declarations
        /// below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ImportPackage_ChangeState([MarshalAs(UnmanagedType.Struct), In] object ImportPackage, [In, MarshalAs(UnmanagedType.Struct)] object previousState, [MarshalAs(UnmanagedType.Struct), In] object User);
        /// <summary>
        /// The parameter list is identical to the public member above. Only a reference typed
        /// IQualeRexPackageEvents2 reaches this entry; calling through the class type binds to the
        /// public one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IQualeRexPackageEvents2.ImportPackage_ChangeState([In, MarshalAs(UnmanagedType.Struct)] object ImportPackage, [In, MarshalAs(UnmanagedType.Struct)] object previousState, [In, MarshalAs(UnmanagedType.Struct)] object User);
        /// <summary>
        /// AfterReadProperties takes a single VARIANT by value named ImportPackage. Its plural name
        /// keeps it apart from the AfterReadProperty overloads, so no overload resolution is
        /// involved.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterReadProperties([MarshalAs(UnmanagedType.Struct), In] object ImportPackage);
    }
}
