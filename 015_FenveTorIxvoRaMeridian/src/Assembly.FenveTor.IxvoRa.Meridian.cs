/*
 * Declares COM interop interfaces for batch operations and extension hooks, plus the numeric
 * enumerations the scripting layer passes to and from them. The interfaces are ComImport, so their
 * members have no managed bodies: each call goes through the runtime's COM interop, matched by the
 * GUID and, for late-bound IDispatch callers, by each member's DispId. The hook methods mostly
 * come in Before/After pairs. Their Before halves take ref parameters marshaled both in and out,
 * so a value the implementation leaves there goes back to the caller. The enums are plain codes,
 * and those marked Flags are meant to be combined with bitwise OR; several of their members are
 * already such combinations.
 */
namespace FenveTor.IxvoRa.Meridian
{
    namespace Interop
    {
        using System;
        using System.Diagnostics.CodeAnalysis;
        using System.Runtime.InteropServices;
        using System.Runtime.CompilerServices;
    
        /// <summary>
        /// Early-bound calls reach members by vtable slot in declaration order, so reordering or
        /// inserting members shifts every later slot. Late-bound calls go by DispId instead. The
        /// batch counters and positions are getter-only, while the named indexer can be both read
        /// and written.
        /// </summary>
        [Guid("5A793136-16CF-4477-9CE8-A5F4EAA5485D"), ComImport]
        internal interface _IASBatchOperation2 : _IASBatchOperation
        {
            [DispId(0x60020000)]
            int BatchSize { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)] get; }
            [DispId(0x60020001)]
            int BatchIndex { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)] get; }
            [DispId(0x60020002)]
            bool IsFirstInBatch { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020002)] get; }
            [DispId(0x60020003)]
            bool IsLastInBatch { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)] get; }
            [DispId(0x60020004)]
            int CountSucceeded { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)] get; }
            [DispId(0x60020005)]
            int CountFailed { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)] get; }
            [DispId(0x60020006)]
            object this[string Name] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020008)]
            void FailCurrent([In, MarshalAs(UnmanagedType.BStr)] string Message = "");
            [DispId(0x60020009), MethodImpl(MethodImplOptions.InternalCall)]
            void Abort([In, MarshalAs(UnmanagedType.BStr)] string Message = "");
            [DispId(0x6002000a), MethodImpl(MethodImplOptions.InternalCall)]
            void PrintDetails([In, MarshalAs(UnmanagedType.BStr)] string Message);
            /// <summary>
            /// This member's DispId sits in the 0x6003xxxx range, apart from the 0x6002xxxx run
            /// used by the members above it.
            /// </summary>
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
            void AddDocumentToBatch([In, MarshalAs(UnmanagedType.BStr)] string ID);
        }
    
        [Guid("47E651BC-B347-464E-861B-BCC75171DF37"), ComImport]
        internal interface _IBCHybridExtension
        {
            /// <summary>
            /// Abort is marshaled in and out, so the implementation sees the incoming flag and its
            /// change is copied back to the caller. AfterHybridPart receives Action and PartName by
            /// value only.
            /// </summary>
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
            void BeforeHybridPart([In] int Action, [In, MarshalAs(UnmanagedType.BStr)] string PartName, [In, Out] ref bool Abort);
            [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall)]
            void AfterHybridPart([In] int Action, [In, MarshalAs(UnmanagedType.BStr)] string PartName);
        }
    
        [ComImport, Guid("B4BBAC24-A5A5-4692-A667-F0D3B0644E09")]
        internal interface _IICBriefcaseExtension
        {
            /// <summary>
            /// Every hook receives the briefcase as an IDispatch pointer, so the implementation can
            /// only reach its members by late binding through that object.
            /// </summary>
            [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall)]
            void BeforeCreateBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out] ref bool Abort);
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)]
            void BeforeOpenBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out] ref bool Abort);
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020002)]
            void AfterOpenBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
            /// <summary>
            /// Both CheckOut and Abort come back to the caller. The matching AfterInclude receives
            /// the CheckOut value by value, so it cannot change it further.
            /// </summary>
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)]
            void BeforeInclude([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out] ref bool CheckOut, [In, Out] ref bool Abort);
            /// <summary>
            /// Value is a VARIANT passed by reference, so the implementation can replace the value
            /// about to be written; AfterReadProperty uses the same shape for values just read.
            /// </summary>
            [DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall)]
            void BeforeWriteProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value, [In, Out] ref bool Abort);
            [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall)]
            void AfterInclude([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] bool CheckOut);
            /// <summary>
            /// Action is an in/out int rather than an enum, so any integer the implementation
            /// stores is returned unchecked; AfterImport gets the final Action by value.
            /// </summary>
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)]
            void BeforeImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out] ref int Action, [In, Out] ref bool Abort);
            [DispId(0x60020007), MethodImpl(MethodImplOptions.InternalCall)]
            void AfterReadProperty([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value, [In, Out] ref bool Abort);
            [DispId(0x60020008), MethodImpl(MethodImplOptions.InternalCall)]
            void AfterImport([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] int Action);
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020009)]
            void AfterCreateTransmittalSheet([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
            [DispId(0x6002000a), MethodImpl(MethodImplOptions.InternalCall)]
            void AfterUnlocked([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000b)]
            void BeforeSend([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In, Out] ref bool Abort);
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000c)]
            void AfterSend([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
            [DispId(0x6002000d), MethodImpl(MethodImplOptions.InternalCall)]
            void BeforeCloseBrc([In, MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        }
    
        [ComImport, Guid("DAED7136-8528-4A74-9FA4-E4BF86F9ECF8")]
        internal interface _IICPrjWFExtension
        {
            /// <summary>
            /// The workflow transition arrives as a plain interface pointer, while the result goes
            /// back as an IDispatch object that callers must bind late.
            /// </summary>
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            object GetTransitionPages([In, MarshalAs(UnmanagedType.Interface)] IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT);
        }
    }
}

namespace FenveTor.IxvoRa.Meridian.Scripting
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Members take 0 through 4 in declaration order, so inserting one shifts every later value.
    /// </summary>
    public enum SBriefcaseImportMode
    {
        AS_BRCIA_NONE,
        AS_BRCIA_IMPORT,
        AS_BRCIA_UPDATE,
        AS_BRCIA_CHECKIN,
        AS_BRCIA_UNDO
    }

    /// <summary>
    /// Each client kind owns one bit, so values combine with OR. 0x20000 and 0x40000 are not
    /// assigned.
    /// </summary>
    [Flags]
    public enum SClientFlags
    {
        AS_CID_UNKNOWN = 0,
        AS_CID_CLIENT = 1,
        AS_CID_UIEXTENSION = 2,
        AS_CID_OPENSAVEHOOK = 4,
        AS_CID_ACADLINK = 8,
        AS_CID_POWERUSER = 0x10,
        AS_CID_CONFIGURATOR = 0x20,
        AS_CID_AMFS = 0x40,
        AS_CID_ADMINISTRATOR = 0x80,
        AS_CID_ICWLINK = 0x100,
        AS_CID_WEBCLIENT = 0x200,
        AS_CID_SLDWORKSLINK = 0x400,
        AS_CID_INVENTORLINK = 0x800,
        AS_CID_MICROSTATIONLINK = 0x1000,
        AS_CID_TEAMWORKCLIENT = 0x2000,
        AS_CID_OFFICECLIENT = 0x4000,
        AS_CID_AMSYNC = 0x8000,
        AS_CID_AMLINK = 0x10000,
        AS_CID_AMSITE = 0x80000,
        AS_CID_AMSITECONFIG = 0x100000,
        AS_CID_OFFICECLIENT2 = 0x200000,
        /// <summary>
        /// The two AS_CID_FLAG_ bits sit far above every client bit, so either can be ORed onto a
        /// client value without overlapping it; 0x20000800 decomposes into AS_CID_INVENTORLINK plus
        /// AS_CID_FLAG_OFFLINE.
        /// </summary>
        AS_CID_FLAG_XEDM = 0x10000000,
        AS_CID_FLAG_OFFLINE = 0x20000000
    }

    public enum SColumnInfo
    {
        AS_CI_NAME,
        AS_CI_TYPE,
        AS_CI_SIZE,
        AS_CI_ATTR
    }

    /// <summary>
    /// Not a Flags enum: each member is a single code. Implicit values count up from the last
    /// explicit one, so the list runs 1 to 5, skips 6, and then continues from 7;
    /// AS_CONFIRM_WA_CHANGESTATE is 8 and AS_CONFIRM_PRINTSETUP is 42.
    /// </summary>
    public enum SConfirmActionKind
    {
        AS_CONFIRM_DELETE_DOCUMENT_WITHREFS = 1,
        AS_CONFIRM_DELETE_FSOBJECT,
        AS_CONFIRM_MULTIPLE_DELETE_FSOBJECT,
        AS_CONFIRM_DELETE_COLLECTION,
        AS_CONFIRM_DELETE_EMPTYCOLLECTION,
        AS_CONFIRM_DELETE_BASELINE = 7,
        AS_CONFIRM_WA_CHANGESTATE,
        AS_CONFIRM_WA_CHANGESTATE_NOACCESS,
        AS_CONFIRM_REVOKEQC,
        AS_CONFIRM_REVOKEWORKFLOW,
        AS_CONFIRM_REVOKEWC,
        AS_CONFIRM_MULTIPLE_CREATEWC,
        AS_CONFIRM_MULTIPLE_STARTQC,
        AS_CONFIRM_MULTIPLE_SUBMITWC,
        AS_CONFIRM_MULTIPLE_RELEASEQC,
        AS_CONFIRM_OPENDOC_UNDERREVISION,
        AS_CONFIRM_OPENDOC_INWORKAREA,
        AS_CONFIRM_DOC_REPLACECONTENT,
        AS_CONFIRM_DOC_CHANGEXTENTION,
        AS_CONFIRM_CANCEL_BATCH,
        AS_CONFIRM_RELEASE_OTHERUSER,
        AS_CONFIRM_REVOKE_OTHERUSER,
        AS_CONFIRM_DELETE_WA,
        AS_CONFIRM_DISCARD_DOC_WA,
        AS_CONFIRM_SETFIELD,
        AS_CONFIRM_ISSUENEWFILENAME,
        AS_CONFIRM_ADDTO_LOOKUPLIST,
        AS_CONFIRM_REDLINE_RESETEXISTING,
        AS_CONFIRM_DELETE_HYBRIDPART,
        AS_CONFIRM_WFCOMMENT,
        AS_CONFIRM_ALLOW_SKIPWIZARD,
        AS_CONFIRM_DOC_OPENREADONLY,
        AS_CONFIRM_WFCHANGESTATE,
        AS_CONFIRM_COPY_FOLDER,
        AS_CONFIRM_IMPORT_FOLDER,
        AS_CONFIRM_PROJECT_FOLDER,
        AS_CONFIRM_DISCARDFROMPROJECT,
        AS_CONFIRM_ALLOW_SKIPWIZARD_ALL,
        AS_CONFIRM_ADDTOTRANSMITTAL,
        AS_CONFIRM_ADDTOSUBSMITTAL,
        AS_CONFIRM_PRINTSETUP
    }

    /// <summary>
    /// Most members are single bits. The AS_WF_CDWF_ members are already combinations.
    /// </summary>
    [Flags]
    public enum SDocumentWorkflowFlags
    {
        AS_WF_RELEASED = 1,
        AS_WF_INITIATED = 2,
        AS_WF_REFUSED = 4,
        AS_WF_ASSIGNED = 8,
        AS_WF_UNDERCHANGE = 0x10,
        AS_WF_SUBMITTED = 0x20,
        AS_WF_INREVIEW = 0x40,
        AS_WF_REJECTED = 0x80,
        AS_WF_APPROVED = 0x100,
        AS_WF_WORKINGCOPY = 0x200,
        AS_WF_UNCHANGED = 0x400,
        AS_WF_RETIRED = 0x800,
        AS_WF_CDWF = 0x1000,
        /// <summary>
        /// 0x1010 is AS_WF_CDWF (0x1000) ORed with AS_WF_UNDERCHANGE (0x10), and 0x1040 likewise
        /// adds AS_WF_INREVIEW, so bit tests for either component succeed on these values.
        /// </summary>
        AS_WF_CDWF_UNDERCHANGE = 0x1010,
        AS_WF_CDWF_INREVIEW = 0x1040
    }

    [Flags]
    public enum SGroupColumnFlags
    {
        /// <summary>
        /// AS_GRCOL_ALL is zero, and Enum.HasFlag with a zero argument returns true for every
        /// value, so it cannot be tested as a bit. Bit 1 is not used.
        /// </summary>
        AS_GRCOL_ALL,
        AS_GRCOL_NAME = 2,
        AS_GRCOL_DISPNAME = 4,
        AS_GRCOL_DESCRIPTION = 8
    }

    /// <summary>
    /// AS_ID_WITHREFS (0x100) is a modifier bit. 0x101 and 0x102 are AS_ID_COPYDOC and
    /// AS_ID_DERIVEDOC with it added, and 0x103 and 0x105 also carry it.
    /// </summary>
    [Flags]
    public enum SImportDetailsFlags
    {
        AS_ID_NODETAILS,
        AS_ID_COPYDOC = 1,
        AS_ID_COPYWITHREFS = 0x101,
        AS_ID_DERIVEDOC = 2,
        AS_ID_DERIVEWITHREFS = 0x102,
        AS_ID_INVENTORDERIVE = 0x103,
        AS_ID_REPLACEDOC = 4,
        AS_ID_INVENTORREPLACE = 0x105,
        /// <summary>
        /// The low values are not all single bits: 6 contains the bits of 2 and 4, and 7 and 9
        /// contain 1. HasFlag(AS_ID_DERIVEDOC) is therefore also true for AS_ID_CREATEPROJCOPY, and
        /// these codes have to be compared whole.
        /// </summary>
        AS_ID_CREATEPROJCOPY = 6,
        AS_ID_COPYTOPROJECT = 7,
        AS_ID_WITHREFS = 0x100,
        AS_ID_RELEASETOMASTER = 8,
        AS_ID_CREATEPROJCOPYWLOCK = 9
    }

    /// <summary>
    /// AS_IT_NONE is zero and each other member owns one bit, so a value records any mix of how the
    /// document arrived.
    /// </summary>
    [Flags]
    public enum SImportFlags
    {
        AS_IT_NONE,
        AS_IT_CREATED = 1,
        AS_IT_IMPORTED = 2,
        AS_IT_SCANNED = 4,
        AS_IT_BATCHSCAN = 8,
        AS_IT_COPIED = 0x10,
        AS_IT_DERIVED = 0x20,
        AS_IT_REPLACED = 0x40,
        AS_IT_MOVED = 0x80,
        AS_IT_DOCTYPE_CHANGED = 0x100,
        AS_IT_BRIEFCASE = 0x200
    }

    public enum SMailMessageRecipientKind
    {
        AS_MMRT_ORIG,
        AS_MMRT_TO,
        AS_MMRT_CC,
        AS_MMRT_BCC
    }

    [Flags]
    public enum SMailMessageSendFlags
    {
        AS_MMSF_LOGON_UI = 1,
        AS_MMSF_NEW_SESSION = 2,
        AS_MMSF_DIALOG = 8
    }

    /// <summary>
    /// The only member is 1. A default-initialised SMoveMode is 0, which names no member.
    /// </summary>
    public enum SMoveMode
    {
        AS_MVO_SHOWMOVEWIZARD = 1
    }

    [Flags]
    public enum SNewFolderFlags
    {
        AS_NFO_SHOWWIZARD = 1,
        AS_NFO_CREATE_IFNOTEXIST = 2,
        AS_NFO_NOFOLDER_ERROR = 4,
        AS_NFO_FOLDERISPROJECT = 8
    }

    /// <summary>
    /// Plain codes, not flags, declared out of numeric order in a mix of hex and decimal. An
    /// implicit value follows the line above it: AS_PRIVILEGE_BASELINE_DELETE is 4 after CREATE =
    /// 3.
    /// </summary>
    public enum SPrivilegeKind
    {
        AS_PRIVILEGE_BASELINE_CREATE = 3,
        AS_PRIVILEGE_BASELINE_DELETE,
        AS_PRIVILEGE_BASELINE_RENAME,
        AS_PRIVILEGE_BASELINE_VIEW,
        AS_PRIVILEGE_BRIEFCASE_ADD = 0x42,
        AS_PRIVILEGE_BRIEFCASE_CHANGEACTION = 0x45,
        AS_PRIVILEGE_BRIEFCASE_IMPORT = 0x44,
        AS_PRIVILEGE_BRIEFCASE_UNLOCK = 0x43,
        AS_PRIVILEGE_CONFIGURATION_CHANGE = 0,
        AS_PRIVILEGE_CWF_REASSIGN = 0x6d,
        AS_PRIVILEGE_CWF_REROUTE = 110,
        AS_PRIVILEGE_CWF_REROUTE_SCRIPT = 0x6f,
        AS_PRIVILEGE_DOCUMENT_ADVANCEDPROPERTIES = 1,
        AS_PRIVILEGE_DOCUMENT_CHANGE_PROPERTIES = 0x13,
        AS_PRIVILEGE_DOCUMENT_CHANGEREVNUMBER = 0x1a,
        AS_PRIVILEGE_DOCUMENT_CHANGETYPE = 0x19,
        AS_PRIVILEGE_DOCUMENT_COPY = 0x11,
        AS_PRIVILEGE_DOCUMENT_COPYOUTSIDEVAULT = 30,
        AS_PRIVILEGE_DOCUMENT_CREATE = 13,
        /// <summary>
        /// This member is 14 because it follows AS_PRIVILEGE_DOCUMENT_CREATE = 13, not because of
        /// its place in the numeric sequence.
        /// </summary>
        AS_PRIVILEGE_DOCUMENT_DELETE,
        AS_PRIVILEGE_DOCUMENT_DERIVE = 40,
        AS_PRIVILEGE_DOCUMENT_DRAFTPRINT = 0x1b,
        AS_PRIVILEGE_DOCUMENT_EDIT = 0x15,
        AS_PRIVILEGE_DOCUMENT_EDITREDLINESINSIDEWF = 0x29,
        AS_PRIVILEGE_DOCUMENT_EDITREDLINESOUTSIDEWF = 0x17,
        AS_PRIVILEGE_DOCUMENT_LOCK_MASTER = 0x4b,
        AS_PRIVILEGE_DOCUMENT_MOVE = 0x10,
        AS_PRIVILEGE_DOCUMENT_RELEASE_TO_MASTER = 0x4a,
        AS_PRIVILEGE_DOCUMENT_RENAME = 0x12,
        AS_PRIVILEGE_DOCUMENT_REPLACE = 0x27,
        AS_PRIVILEGE_DOCUMENT_SETPROPERTY = 2,
        AS_PRIVILEGE_DOCUMENT_SHOWREVISIONS = 0x18,
        AS_PRIVILEGE_DOCUMENT_UNDELETE = 15,
        AS_PRIVILEGE_DOCUMENT_UPDATE_MASTER = 0x4c,
        AS_PRIVILEGE_DOCUMENT_VIEWCONTENT = 20,
        AS_PRIVILEGE_DOCUMENT_VIEWREDLINES = 0x16,
        AS_PRIVILEGE_DOCUMENT_VIEW_RENDITION = 0x4e,
        AS_PRIVILEGE_DOCUMENT_VIEW_RENDITION_REDLINES = 0x4f,
        AS_PRIVILEGE_DOCUMENT_MANUALLY_UPDATE_RENDITION = 80,
        AS_PRIVILEGE_FOLDER_ASSIGNROLES = 7,
        AS_PRIVILEGE_FOLDER_CREATE = 0x41,
        AS_PRIVILEGE_FOLDER_DELETE = 10,
        AS_PRIVILEGE_FOLDER_LISTCONTENT = 8,
        AS_PRIVILEGE_FOLDER_RENAME = 11,
        AS_PRIVILEGE_FOLDER_UNDELETE = 12,
        AS_PRIVILEGE_GLOBALSEARCHQUERY_CREATE = 0x36,
        AS_PRIVILEGE_GLOBALSEARCHQUERY_DELETE = 0x37,
        AS_PRIVILEGE_GLOBALSEARCHQUERY_EDIT = 0x38,
        AS_PRIVILEGE_HYBRID_ATTACH = 0x1c,
        AS_PRIVILEGE_HYBRID_DETACH = 0x1d,
        AS_PRIVILEGE_WF_CHANGEMANAGER = 0x2f,
        AS_PRIVILEGE_WF_CHANGERELEASEDDOCUMENT = 0x30,
        AS_PRIVILEGE_WF_CHANGETODOPERSON = 0x2b,
        AS_PRIVILEGE_WF_INITIATE = 0x2a,
        AS_PRIVILEGE_WF_RELEASE = 0x2e,
        AS_PRIVILEGE_WF_RELEASEQC = 0x20,
        AS_PRIVILEGE_WF_RELEASEQC_OTHER = 0x23,
        AS_PRIVILEGE_WF_RETIRE = 0x25,
        AS_PRIVILEGE_WF_REVIEW = 0x2c,
        AS_PRIVILEGE_WF_REVOKE = 0x2d,
        AS_PRIVILEGE_WF_REVOKEQC = 0x21,
        AS_PRIVILEGE_WF_REVOKEQC_OTHER = 0x24,
        AS_PRIVILEGE_WF_STARTQC = 0x1f,
        AS_PRIVILEGE_WF_STARTQC_OTHER = 0x22,
        AS_PRIVILEGE_WF_UNRETIRE = 0x26,
        AS_PRIVILEGE_WORKAREA_CREATE = 50,
        AS_PRIVILEGE_WORKAREA_DELETE = 0x33,
        AS_PRIVILEGE_WORKAREA_RENAME = 0x34,
        AS_PRIVILEGE_WORKAREA_VIEW = 0x31
    }

    /// <summary>
    /// AS_PWF_UNKNOWN is zero, so it matches any value under HasFlag. AS_PWF_INREVIEW uses the same
    /// 0x40 as AS_WF_INREVIEW in the document flags.
    /// </summary>
    [Flags]
    public enum SProjectWorkflowFlags
    {
        AS_PWF_RELEASED = 1,
        AS_PWF_INREVIEW = 0x40,
        AS_PWF_PROJWF = 0x1000,
        /// <summary>
        /// 0x1040 is AS_PWF_PROJWF (0x1000) ORed with AS_PWF_INREVIEW (0x40).
        /// </summary>
        AS_PWF_PROJWF_INREVIEW = 0x1040,
        AS_PWF_UNKNOWN = 0
    }

    /// <summary>
    /// Values run from 2 to 6 in declaration order. Zero, the default, names no member.
    /// </summary>
    public enum SQueryKind
    {
        AS_TQ_ITABLE = 2,
        AS_TQ_ETABLE,
        AS_TQ_EQUERY,
        AS_TQ_ESPROC,
        AS_TQ_EBATCH
    }

    /// <summary>
    /// Change notifications occupy bits 0x1 to 0x400, and the two AS_RF_NEW_ members start a
    /// separate group at 0x10000.
    /// </summary>
    [Flags]
    public enum SRefreshFlags
    {
        AS_RF_CHANGED_PROPERTIES = 1,
        AS_RF_CHANGED_DOCCONTENT = 2,
        AS_RF_CHANGED_MANAME = 4,
        AS_RF_CHANGED_WANAME = 8,
        AS_RF_CHANGED_TRANSNAME = 0x10,
        AS_RF_CHANGED_LOOKUPLIST = 0x20,
        AS_RF_CHANGED_WASTATE = 0x40,
        AS_RF_CHANGED_WALIST = 0x80,
        AS_RF_CHANGED_VIEWLIST = 0x100,
        AS_RF_CHANGED_CURRENTFOLDER = 0x200,
        AS_RF_CHANGED_CURRENTVIEW = 0x400,
        AS_RF_NEW_PROPERTY = 0x10000,
        AS_RF_NEW_LOOKUPLIST = 0x20000
    }

    public enum SUrlMode
    {
        /// <summary>
        /// MODE_OPEN shares 0 with this member. Because ToString and Enum.GetName on a duplicated
        /// value may return either name, code that round-trips names must accept both.
        /// </summary>
        AS_URL_FULLPATH,
        AS_URL_RELATIVE,
        // Names the notifications component (036) uses: the link that opens the item in the client, and the web-access link.
        MODE_OPEN = AS_URL_FULLPATH,
        MODE_WEBACCESS = 2
    }

    [Flags]
    public enum SUserColumnFlags
    {
        /// <summary>
        /// AS_UCOL_ALL is zero, so HasFlag(AS_UCOL_ALL) is true for every value. The other members
        /// are single bits from 0x2 up to 0x40.
        /// </summary>
        AS_UCOL_ALL,
        AS_UCOL_NAME = 2,
        AS_UCOL_FULLNAME = 4,
        AS_UCOL_INITIALS = 8,
        AS_UCOL_TITLE = 0x10,
        AS_UCOL_DESCRIPTION = 0x20,
        // Names the EDM domain (034) uses.
        OnlyHumanBeings = 0x40,
    }

    /// <summary>
    /// Colours are packed with red in the low byte and blue in the high byte: AS_WMC_RED is 0xff
    /// and AS_WMC_BLUE is 0xff0000. A value meant for an RGB-ordered API has its outer bytes
    /// swapped.
    /// </summary>
    public enum SWatermarkColor
    {
        AS_WMC_BLACK,
        AS_WMC_BLUE = 0xff0000,
        AS_WMC_CYAN = 0xffff00,
        AS_WMC_DARK_BLUE = 0x800000,
        AS_WMC_DARK_CYAN = 0x808000,
        AS_WMC_DARK_GRAY = 0x808080,
        AS_WMC_DARK_GREEN = 0x8000,
        AS_WMC_DARK_MAGENTA = 0x800080,
        AS_WMC_DARK_RED = 0x80,
        AS_WMC_DARK_YELLOW = 0x4180,
        AS_WMC_GREEN = 0xff00,
        AS_WMC_LIGHT_GRAY = 0xc0c0c0,
        AS_WMC_MAGENTA = 0xff00ff,
        AS_WMC_RED = 0xff,
        AS_WMC_WHITE = 0xffffff,
        AS_WMC_YELLOW = 0xffff
    }

    /// <summary>
    /// Alignment uses two-bit fields: AS_WMS_CENTER_HORZ (3) is left ORed with right, and
    /// AS_WMS_CENTER_VERT (12) is top ORed with bottom. Testing only the left bit therefore also
    /// matches a centred value, so compare the whole masked field.
    /// </summary>
    [Flags]
    public enum SWatermarkStyleFlags
    {
        AS_WMS_LEFT_ALIGNED = 1,
        AS_WMS_RIGHT_ALIGNED = 2,
        AS_WMS_CENTER_HORZ = 3,
        AS_WMS_TOP_ALIGNED = 4,
        AS_WMS_BOTTOM_ALIGNED = 8,
        AS_WMS_CENTER_VERT = 12,
        AS_WMS_FIT = 0x10,
        AS_WMS_BOLD = 0x20,
        AS_WMS_ITALIC = 0x40,
        AS_WMS_UNDERLINED = 0x80,
        AS_WMS_DRAWFRAME = 0x100,
        AS_WMS_DRAWTITLE = 0x200
    }

    /// <summary>
    /// Alignment, bold and italic appear twice. Each second member is the first shifted left by
    /// eight bits, so AS_WMTS_LEFT_ALIGNED (0x4) becomes AS_WMTS_LEFT_ALIGNED2 (0x400), and the two
    /// sets never overlap.
    /// </summary>
    [Flags]
    public enum SWatermarkTitleStyleFlags
    {
        AS_WMTS_HEADER = 1,
        AS_WMTS_FOOTER = 2,
        AS_WMTS_LEFT_ALIGNED = 4,
        AS_WMTS_RIGHT_ALIGNED = 8,
        AS_WMTS_CENTRED = 0x10,
        AS_WMTS_BOLD = 0x20,
        AS_WMTS_ITALIC = 0x40,
        AS_WMTS_LEFT_ALIGNED2 = 0x400,
        AS_WMTS_RIGHT_ALIGNED2 = 0x800,
        AS_WMTS_CENTRED2 = 0x1000,
        AS_WMTS_BOLD2 = 0x2000,
        AS_WMTS_ITALIC2 = 0x4000
    }

    /// <summary>
    /// States are numbered from 1, so a default-initialised SWorkAreaState (0) names no member.
    /// </summary>
    public enum SWorkAreaState
    {
        AS_WAS_INITIAL = 1,
        AS_WAS_INTERMEDIATE,
        AS_WAS_END
    }

    public enum SWorkflowInterlockLocation
    {
        AS_WFIL_PARENT_PROJECT,
        AS_WFIL_CURRENT_PROJECT,
        AS_WFIL_TOPMOST_PROJECT
    }

    /// <summary>
    /// The declared order does not follow the flow of states: the intermediate state is 0, the
    /// begin state 1 and the end state 2.
    /// </summary>
    public enum SWorkflowStateKind
    {
        AS_WST_INTERMEDIATE_STATE,
        AS_WST_BEGIN_STATE,
        AS_WST_END_STATE
    }
}
