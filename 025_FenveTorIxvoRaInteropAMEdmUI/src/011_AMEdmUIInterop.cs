/*
 * Declares COM interop types: enums of numeric codes and bit masks, and three ComImport classes
 * whose methods are extern and marked InternalCall, so the runtime forwards each call to the COM
 * object named by the class Guid. None of these classes declares a managed field, so any state
 * between calls lives in the COM object. Parameters marked Struct travel as VARIANTs, BStr as BSTR
 * strings and IDispatch as dispatch pointers. Enum values reach the COM methods either as typed
 * parameters or cast to plain int arguments.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;


    /// <summary>
    /// FHidden only sets a type-library flag and has no effect on C# code. No member is zero, so
    /// default(AMIMPORTOPTIONS_ID) matches none of the names.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public enum AMIMPORTOPTIONS_ID {
        IMPORTOPTIONS_ID_BEFOREIMPORTFILE = 1,
        IMPORTOPTIONS_ID_DOCTYPEMAPPING = 2,
        IMPORTOPTIONS_ID_OVERWRITEBEHAVIOR = 3,
        IMPORTOPTIONS_ID_OPTIONS = 4
    }

    /// <summary>
    /// Values with the 256 bit set are the WITHREFS value added to a low code. For example,
    /// COPYWITHREFS 257 is 256 + COPYDOC 1 and DERIVEWITHREFS 258 is 256 + DERIVEDOC 2.
    /// </summary>
    public enum AMIMPORT_DETAILS {
        AMIMPORTDETAILS_NODETAILS = 0,
        AMIMPORTDETAILS_COPYDOC = 1,
        AMIMPORTDETAILS_COPYWITHREFS = 257,
        AMIMPORTDETAILS_DERIVEDOC = 2,
        AMIMPORTDETAILS_DERIVEWITHREFS = 258,
        /// <summary>
        /// 259 is 256 + 3 and 261 is 256 + 5, and neither 3 nor 5 is a named member, so the low
        /// part is not always another name in this enum.
        /// </summary>
        AMIMPORTDETAILS_INVENTORDERIVE = 259,
        AMIMPORTDETAILS_REPLACEDOC = 4,
        AMIMPORTDETAILS_INVENTORREPLACE = 261,
        AMIMPORTDETAILS_CREATEPROJCOPY = 6,
        AMIMPORTDETAILS_COPYTOPROJECT = 7,
        AMIMPORTDETAILS_WITHREFS = 256,
        AMIMPORTDETAILS_RELEASETOMASTER = 8,
        AMIMPORTDETAILS_CREATEPROJCOPYWLOCK = 9,
        /// <summary>
        /// The hex values 0x10 to 0x13 are the plain numbers 16 to 19 and overlap no bit of
        /// WITHREFS 256.
        /// </summary>
        AMIMPORTDETAILS_IMPORTMASTER = 0x10,
        AMIMPORTDETAILS_SWIMPORT = 0x11,
        AMIMPORTDETAILS_CREATEPROJCOPY_WL = 0x12,
        AMIMPORTDETAILS_CREATEPROJCOPY_INFO = 0x13
    }

    /// <summary>
    /// Every member is a distinct single bit, so OR-ing several gives a unique number. Because the
    /// enum has no FlagsAttribute, ToString on such a combination prints the number instead of
    /// names.
    /// </summary>
    public enum AMIMPORT_TYPE {
        AMIMPORT_CREATENEW = 1,
        AMIMPORT_FILES = 2,
        AMIMPORT_COPY = 0x10,
        AMIMPORT_DERIVE = 0x20,
        AMIMPORT_REPLACE = 0x40,
        AMIMPORT_MOVE = 0x80,
        AMIMPORT_CHANGE_DOCTYPE = 0x100,
        AMIMPORT_BRIEFCASE = 0x200
    }

    /// <summary>
    /// Mixes single-bit options with multi-bit fields, and several names share a value. For
    /// duplicates, ToString and Enum.GetName may return any of the sharing names, so compare
    /// numbers, not names.
    /// </summary>
    public enum AMITEMS_FLAGS {
        AMIF_ASYNC = 1,
        AMIF_SHOWPROGRESS = 2,
        AMIF_SINGLMODAL = 4,
        AMIF_RECURSIVE = 8,
        AMIF_SYNCTOLOCAL = 0x10,
        AMIF_SYNCTOREPOSITORY = 0x20,
        AMIF_ASKCONFIRM = 0x40,
        AMIF_LEAVEINDRAFT = 0x80,
        AMIF_MAXIMIZE = 0x100,
        AMIF_ALLRESULTS = 0x200,
        AMIF_EXTENDED = 0x400,
        AMIF_READONLY = 0x800,
        /// <summary>
        /// 0x7000 is a mask over three bits that hold one operation code. For example, 0x4002 &amp;
        /// 0x7000 gives 0x4000, which is DERIVE, while the leftover 0x0002 is SHOWPROGRESS.
        /// </summary>
        AMIF_DOCOPERATION = 0x7000,
        /// <summary>
        /// Being zero, COPY means no bits in the operation field. HasFlag(AMIF_COPY) is therefore
        /// true for every value, so test with (flags &amp; AMIF_DOCOPERATION) == AMIF_COPY instead.
        /// </summary>
        AMIF_COPY = 0,
        AMIF_MOVE = 0x1000,
        AMIF_REPLACE = 0x2000,
        AMIF_CREATEPROJCOPY = 0x3000,
        AMIF_DERIVE = 0x4000,
        AMIF_COPYTOPROJECT = 0x5000,
        AMIF_WITHREFERENCES = 0x8000,
        /// <summary>
        /// COPYWITHREFS equals WITHREFERENCES 0x8000 with a zero operation code, and DERIVEWITHREFS
        /// 0xc000 is 0x8000 | DERIVE 0x4000.
        /// </summary>
        AMIF_COPYWITHREFS = 0x8000,
        AMIF_DERIVEWITHREFS = 0xc000,
        AMIF_CMD_SHELL = 0x10000,
        AMIF_CMD_EXTENTSIONS = 0x20000,
        AMIF_CMD_SDWF = 0x40000,
        AMIF_CMD_OTHERS = 0x380000,
        /// <summary>
        /// 0x3f0000 is SHELL 0x10000 + EXTENTSIONS 0x20000 + SDWF 0x40000 + OTHERS 0x380000. PRWF,
        /// PROJECTCOPY and MMR lie above it and are not part of CMD_ALL.
        /// </summary>
        AMIF_CMD_ALL = 0x3f0000,
        AMIF_CMD_PRWF = 0x400000,
        AMIF_CMD_PROJECTCOPY = 0x800000,
        AMIF_CMD_MMR = 0x1000000,
        AMIF_BRC_DEFAULT = 0,
        /// <summary>
        /// The BRC values and USELWSDBCOPY reuse the bits 0x1000 to 0x4000 of the operation field.
        /// The same number can thus be read as MOVE or CHECKOUT, depending on which group the
        /// caller means.
        /// </summary>
        AMIF_BRC_CHECKOUT = 0x1000,
        AMIF_BRC_UPDATE = 0x2000,
        AMIF_BRC_UNDOCHECKOUT = 0x3000,
        AMIF_BRC_DELETE = 0x4000,
        AMIF_USELWSDBCOPY = 0x1000,
        AMIF_DIRECT_REFS_ONLY = 0x2000000,
        AMIF_SKIPCHECK = 0x10000000,
        AMIF_CHECKONLY = 0x20000000,
        AMIF_NOHYPARTSONIMPORT = 0x40000000,
        /// <summary>
        /// -2147483648 is int.MinValue, the sign bit 0x80000000 of the int underlying type. Any
        /// flag word holding it is negative when viewed as an int.
        /// </summary>
        AMIF_LOCKMASTERDOC = -2147483648
    }

    /// <summary>
    /// Each of these three enums holds only small values starting at zero, in declared order.
    /// </summary>
    public enum AMITEMS_PRM_ADD2_CMD_INDX {
        AMI_ADD2_ID = 0
    }

    public enum AMITEMS_PRM_TYPE_CMD_INDX {
        AMI_TYPE_ID = 0
    }

    public enum AMITEMS_PRM_WF_CMD_INDX {
        AMI_WF_TODOPERSONS = 0,
        AMI_WF_COMMENTS = 1,
        AMI_WF_TARGETSTATEID = 2
    }

    [ComImport]
    [Guid("64C26B6F-E3F2-11D1-B8EC-000021705370")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class AMFolderUIClass : AMFolderUI, IAMEdmUIPersist, IAMEdmUICache, IAMEdmUINew, IAMEdmUINewEx
    {
        /// <summary>
        /// Each extern InternalCall method has no managed body; the runtime marshals the arguments
        /// and invokes the COM method. lpAMServices is optional, so it may be left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Init([MarshalAs(UnmanagedType.IDispatch), In] object lpDispatch, [Optional, MarshalAs(UnmanagedType.IDispatch), In, IDispatchConstant] object lpAMServices);
        /// <summary>
        /// Window handles travel as int, so a handle held as IntPtr has to be converted before the
        /// call. A null lpvOption is marshalled as an empty VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void New([In] int hContainerWnd, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object lpvOption);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsEmpty();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Sync([In] int SyncType = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Empty();
        /// <summary>
        /// Every parameter is optional. DlgType defaults to AMEDMUI_NODLG, and lpFlags is written
        /// back by the COM side. The result is returned as an IDispatch object that the caller must
        /// cast or call late-bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object NewDocument([In, Optional, DefaultParameterValue(0)] int hParentWnd, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDocName, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrFileToImport, [In, Optional, DefaultParameterValue(AMUINEWDLGTYPES.AMEDMUI_NODLG), ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMUINEWDLGTYPES")] AMUINEWDLGTYPES DlgType, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDlgTitle, [Out, Optional, DefaultParameterValue(0)] out int lpFlags);
        /// <summary>
        /// The file names are passed as one VARIANT by reference, so the caller supplies an array
        /// boxed in an object variable. SelectionID defaults to an empty BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ImportFiles([In] int hParentWnd, [In, MarshalAs(UnmanagedType.Struct)] ref object lpvFileNamesArray, [In, MarshalAs(UnmanagedType.BStr)] string SelectionID = "");
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object ScanDocument([In] int hParentWnd, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDocName, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileToImport = "", [In] bool boolLeaveInDraft = true);
        /// <summary>
        /// lpAMSelection is passed in and out as a dispatch pointer, so the COM side may hand back
        /// a different object in the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BatchScan([In, Optional, DefaultParameterValue(0)] int hParentWnd, [In, Optional, DefaultParameterValue(true)] bool boolShowDialog, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, Optional, DefaultParameterValue(false)] bool boolImportImmediately, [In, Optional, DefaultParameterValue(true)] bool boolLeaveInDraft, [In, Optional, DefaultParameterValue(false)] bool boolAddToSelection, [MarshalAs(UnmanagedType.IDispatch), In, Out, Optional, IDispatchConstant] ref object lpAMSelection);
        /// <summary>
        /// amifFlags is a plain int, so an enum value needs a cast. lDocsPerTransaction defaults to
        /// 30 when left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetOptions([In] int amifFlags, [In] int lDocsPerTransaction = 30);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyDocuments([In] int ParentWnd, [In, MarshalAs(UnmanagedType.Struct)] ref object DocIDArray);
        /// <summary>
        /// These explicit IAMEdmUINewEx implementations repeat the public signatures. Calls through
        /// the interface and calls through the class both end in InternalCall methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAMEdmUINewEx.NewDocument([In, Optional, DefaultParameterValue(0)] int hParentWnd, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDocName, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrFileToImport, [In, Optional, DefaultParameterValue(AMUINEWDLGTYPES.AMEDMUI_NODLG), ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMUINEWDLGTYPES")] AMUINEWDLGTYPES DlgType, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDlgTitle, [Out, Optional, DefaultParameterValue(0)] out int lpFlags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMEdmUINewEx.ImportFiles([In] int hParentWnd, [In, MarshalAs(UnmanagedType.Struct)] ref object lpvFileNamesArray, [In, MarshalAs(UnmanagedType.BStr)] string SelectionID = "");
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAMEdmUINewEx.ScanDocument([In] int hParentWnd, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDocName, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileToImport = "", [In] bool boolLeaveInDraft = true);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMEdmUINewEx.BatchScan([In, Optional, DefaultParameterValue(0)] int hParentWnd, [In, Optional, DefaultParameterValue(true)] bool boolShowDialog, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, Optional, DefaultParameterValue(false)] bool boolImportImmediately, [In, Optional, DefaultParameterValue(true)] bool boolLeaveInDraft, [In, Optional, DefaultParameterValue(false)] bool boolAddToSelection, [MarshalAs(UnmanagedType.IDispatch), In, Out, Optional, IDispatchConstant] ref object lpAMSelection);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMEdmUINewEx.SetOptions([In] int amifFlags, [In] int lDocsPerTransaction = 30);
        /// <summary>
        /// In this part of the class, LastResult is declared only as an explicit interface member.
        /// It is read through an IAMEdmUINewEx reference and comes back as a VARIANT boxed in
        /// object.
        /// </summary>
        extern object IAMEdmUINewEx.LastResult { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMEdmUINewEx.CopyDocuments([In] int ParentWnd, [In, MarshalAs(UnmanagedType.Struct)] ref object DocIDArray);
    }

    /// <summary>
    /// Creating this class with new activates the COM object by its Guid. Its first three methods
    /// are declared both publicly and as explicit IAMHookSetup members.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1D67CC80-F5CA-11D3-9795-008048C78564")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMHookSetupClass : IAMHookSetup2, AMHookSetup, IAMHookSetup
    {
        /// <summary>
        /// The methods up to RemoveProcessDialogFlags identify a process by a name string. The
        /// methods after them take an int process ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDefProcessNameContext([In, MarshalAs(UnmanagedType.BStr)] string bstrProcessName, [In] int lFlags, [In, MarshalAs(UnmanagedType.IDispatch)] object vtlLink);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetProcessDialogFlags([In, MarshalAs(UnmanagedType.BStr)] string bstrProcess, [In] int Flgs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveProcessDialogFlags([In, MarshalAs(UnmanagedType.BStr)] string bstrProcess);
        /// <summary>
        /// Both string getters return BSTR values converted to managed strings for the given
        /// process ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetProcessDialogFileName([In] int lProcessID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetProcessDialogAMFSObjectID([In] int lProcessID);
        /// <summary>
        /// GetProcessDialogFlagsEx and SetProcessDialogFlagsEx read and write an int flag word for
        /// the same process ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetProcessDialogFlagsEx([In] int lProcessID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetProcessDialogFlagsEx([In] int lProcessID, [In] int lFlags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetProcessDialogNewTemplateFile([In] int lProcessID, [In, MarshalAs(UnmanagedType.BStr)] string bstrTemplateFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearProcessDialogInfo([In] int lProcessID);
        /// <summary>
        /// Returns a bool from the COM side. ClearProcessDialogInfo takes the same process ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ReserveProcessDialogInfo([In] int lProcessID);
        /// <summary>
        /// These explicit IAMHookSetup members have the same signatures as the public methods
        /// above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMHookSetup.SetDefProcessNameContext([In, MarshalAs(UnmanagedType.BStr)] string bstrProcessName, [In] int lFlags, [In, MarshalAs(UnmanagedType.IDispatch)] object vtlLink);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMHookSetup.SetProcessDialogFlags([In, MarshalAs(UnmanagedType.BStr)] string bstrProcess, [In] int Flgs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMHookSetup.RemoveProcessDialogFlags([In, MarshalAs(UnmanagedType.BStr)] string bstrProcess);
    }

    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    // The shipped third group "4CYDETOR" is no hex number; "4C00" keeps what can be read of it.
    [Guid("9360F88D-DF11-4C00-B440-29D2DE2644A9")]
    public class AMKeyFindDlgClass : IAMKeyFindUI, AMKeyFindDlg
    {
        /// <summary>
        /// FindMoreStep defaults to 250 when left out. Repository and Services are passed as
        /// dispatch pointers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.IDispatch)] object Repository, [In, MarshalAs(UnmanagedType.IDispatch)] object Services, [In] int FindMoreStep = 250);
        /// <summary>
        /// The bool result comes from the COM side, and GoTo is an out BSTR filled by the callee.
        /// PropertyName defaults to the string "0", not a number, and SearchValue travels as a
        /// VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool InvokeDialog([In] int ParentWindow, [MarshalAs(UnmanagedType.BStr)] out string GoTo, [In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SearchValue);
    }


    /// <summary>
    /// Values run from 0 to 11 without gaps, and the trailing comma after the last member is legal
    /// C#.
    /// </summary>
    public enum AMLOCKTYPE {
        /// <summary>
        /// Being zero, NOLOCK is the value of any AMLOCKTYPE field or array element that has not
        /// been assigned.
        /// </summary>
        AMLT_NOLOCK = 0,

        AMLT_THIS = 1,

        AMLT_OTHERLOCK = 2,

        AMLT_OTHERUSER = 3,

        AMLT_BRCLOCK = 4,

        AMLT_BRCUSER = 5,

        AMLT_GCFLOCK = 6,

        AMLT_PRJLOCK = 7,

        AMLT_RNDLOCK = 8,

        AMLT_MMRLOCK = 9,

        AMLT_PKGLOCK = 10,

        AMLT_M360PRJLOCK = 11,
    }
}
