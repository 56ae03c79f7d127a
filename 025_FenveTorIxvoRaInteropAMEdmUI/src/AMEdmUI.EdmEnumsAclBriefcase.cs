/*
 * Declares the integer constants and COM class wrappers that a .NET caller uses to drive a native
 * document-management UI library through COM interop. The enums give names to numbers that are
 * passed across the COM boundary, so each member's numeric value is part of a binary contract and
 * the names are only a convenience on the managed side. Several enums are bit sets combined with
 * OR, and some reuse the same bit under different names. The two classes are creatable COM
 * wrappers whose extern methods the runtime forwards to the native object.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using FenveTor.IxvoRa.Interop.AMOmlUI;
    /// <summary>
    /// Event dispatch identifiers numbered 1 through 5; a handler matches on these numbers, so
    /// renumbering a member changes which event it corresponds to.
    /// </summary>
    public enum AMEDMCTL_EVENTDISPIDS
    {
        AMEDMCTL_EDID_ONLISTEMPTY = 1,
        AMEDMCTL_EDID_ONLISTDBLCLK = 2,
        AMEDMCTL_EDID_ONOBJECTCHANGED = 3,
        AMEDMCTL_EDID_ONMULTISELECTEMPTY = 4,
        AMEDMCTL_EDID_ONFOCUSCHANGED = 5,
    }

    /// <summary>
    /// Single-bit status values meant to be ORed together, for example AMICS_DISABLED |
    /// AMICS_CHECKED = 0x11; without a [Flags] attribute, ToString on a combination prints the
    /// number rather than the names.
    /// </summary>
    public enum AMEDMITEMS_COMSTATUS
    {
        AMICS_DISABLED = 0x1,
        AMICS_VERB = 0x2,
        AMICS_EXTENSION = 0x4,
        AMICS_SEP = 0x8,
        AMICS_CHECKED = 0x10,
        AMICS_HIDDEN = 0x20,
        AMICS_SHELL = 0x40,
        AMICS_SDWF = 0x80,
        AMICS_SDWF_TRANSITION = 0x100,
        AMICS_PRJCOPY = 0x200,
        AMICS_PRWF = 0x400,
        AMICS_PRWF_TRANSITION = 0x800,
        AMICS_MMR = 0x1000,
        AMICS_SDWF_QCTRANSITION = 0x2000,
    }

    /// <summary>
    /// Sequential selectors 0 through 3 rather than bits, so values are compared for equality and
    /// not masked.
    /// </summary>
    public enum AMEDMITEMS_COMTYPES
    {
        AMICT_NAME = 0x0,
        AMICT_DESCRIPTION = 0x1,
        AMICT_VERB = 0x2,
        AMICT_SUBMENU = 0x3,
    }

    /// <summary>
    /// Verb identifiers are negative, which keeps them apart from any non-negative values. The runs
    /// of members below are not contiguous because some numbers, such as -8 and -30, are skipped.
    /// </summary>
    public enum AMEDMITEMS_VERBS
    {
        AMIV_VIEW = -1,
        /// <summary>
        /// FHidden only hides the member in type-library browsers; AMIV_QUICKVIEW = -2 can still be
        /// passed like any other verb.
        /// </summary>
        [TypeLibVar(TypeLibVarFlags.FHidden)]
        AMIV_QUICKVIEW = -2,
        AMIV_SYNCFILECACHE = -3,
        AMIV_SHOWVERSIONS = -4,
        AMIV_CREATEDRAFT = -5,
        AMIV_SUBMITDRAFT = -6,
        AMIV_REVOKEDRAFT = -7,
        AMIV_CUT = -9,
        AMIV_COPY = -10,
        AMIV_CREATESHORTCUT = -11,
        AMIV_DELETE = -12,
        AMIV_RENAME = -13,
        AMIV_PROPERTIES = -14,
        AMIV_ADD2WP = -15,
        AMIV_REMOVEFROMWP = -16,
        AMIV_REASSIGNTOWP = -17,
        AMIV_RELEASEFROMWP = -18,
        AMIV_ADD2CURWP = -19,
        AMIV_DRAFTPRINT = -20,
        AMIV_REMOVERETOWP = -21,
        AMIV_SETXREFS = -22,
        AMIV_CHANGEFOLDERTYPE = -23,
        AMIV_SHOWXREFS = -24,
        AMIV_COMPARE = -25,
        AMIV_CHANGEDOCTYPE = -26,
        AMIV_SETFIELD = -27,
        AMIV_UPDATETHUMBNAILS = -28,
        AMIV_UPDATETITLEBLOCK = -29,
        AMIV_NEWFN = -31,
        AMIV_REVOKEDOCUMENT = -32,
        AMIV_CHANGETODOPERSON = -33,
        AMIV_CHANGEMANAGER = -34,
        AMIV_ADD2WORKLIST = -35,
        AMIV_ADD2SELECTION = -36,
        AMIV_PROP_FILE2BASE = -29,
        AMIV_PROP_BASE2FILE = -37,
        AMIV_REFS_FILE2BASE = -38,
        AMIV_ATTACHPART = -39,
        AMIV_DETACHPART = -40,
        AMIV_DELETEPART = -41,
        AMIV_PRINTPREVIEW = -42,
        AMIV_UNLOCKFILECACHE = -43,
        AMIV_OFFLINE_PREPARE = -44,
        AMIV_REVERT = -45,
        AMIV_UNLOCKFROMBRC = -47,
        AMIV_UNLOCKFROMGCF = -48,
        AMIV_SENDMAIL = -49,
        AMIV_NEWREVISION = -50,
        AMIV_REASSIGNTODOPER = -51,
        AMIV_REASSIGNMANAGER = -52,
        AMIV_REROUTE = -53,
        AMIV_REASSIGNPRJMANAGER = -54,
        AMIV_RELEASETOMASTER = -55,
        AMIV_DISCARDFROMPROJECT = -56,
        AMIV_LOCKMASTERDOC = -57,
        AMIV_UNLOCKMASTERDOC = -58,
        AMIV_UNLOCKFROMPROJECT = -59,
        AMIV_SUPERSEDBYMASTER = -60,
        AMIV_MERGEDWITHMASTER = -61,
        AMIV_REROUTEPRJ = -62,
        AMIV_ADD2SEARCHRESULTS = -63,
        AMIV_UPDATERENDITION = -64,
        AMIV_UNLOCKRENDITION = -65,
        AMIV_PRINTRENDITION = -66,
        AMIV_LINKTOMASTER = -67,
        AMIV_PRINTPREVIEWRENDITION = -68,
        AMIV_CHANGESUBSCRIPTION = -69,
        AMIV_SYNCRENDITIONS = -70,
        AMIV_UNLINKFROMMASTER = -71,
        AMIV_REQUIREMERGE = -72,
        AMIV_UNDOMAKEOBSOLETE = -73,
        AMIV_DOWNLOADMASTER = -74,
        AMIV_REQUESTOWNERSHIP = -75,
        AMIV_UPLOADMASTER = -76,
        AMIV_RELEASEOWNERSHIP = -77,
        AMIV_CONVERT2HYBRID = -78,
        AMIV_SEND2PORTAL = -79,
        /// <summary>
        /// Each FIRST/LAST pair bounds a block of verb numbers, and FIRST is the more negative end.
        /// A verb v lies in a block when FIRST &lt;= v &lt;= LAST; for example, -1150 satisfies
        /// -1200 &lt;= -1150 &lt;= -1101 and so falls in the SDWFTRAN block.
        /// </summary>
        AMIV_SHELLVERB = -1001,
        AMIV_FIRSTSHELLVERB = -1001,
        AMIV_LASTSHELLVERB = -576,
        AMIV_FIRSTEXTCOM = -1100,
        AMIV_LASTEXTCOM = -1002,
        AMIV_FIRSTSDWFTRAN = -1200,
        AMIV_LASTSDWFTRAN = -1101,
        AMIV_FIRSTPRWFTRAN = -1300,
        AMIV_LASTPRWFTRAN = -1201,
    }

    /// <summary>
    /// Bits meant to be ORed together; FORALL | CANCELED gives 0x5.
    /// </summary>
    public enum AMEDMRUN_CDBRFS
    {
        AMEDMRUN_FORALL = 0x1,
        AMEDMRUN_DODRAFT = 0x2,
        AMEDMRUN_CANCELED = 0x4,
    }

    /// <summary>
    /// AMEDMOPT_APPMODE is 0, meaning no bits are set, so (options &amp; AMEDMOPT_APPMODE) != 0 is
    /// never true; test for it with options == AMEDMOPT_APPMODE instead.
    /// </summary>
    public enum AMEDMUISTORAGEOPTIONS
    {
        AMEDMOPT_APPMODE = 0x0,
        AMEDMOPT_WITH_REFS = 0x1,
        AMEDMOPT_VIEWMODE = 0x2,
        AMEDMOPT_READWRITE = 0x4,
        AMEDMOPT_LOCK_REFS = 0x8,
        AMEDMOPT_BFA_MODE = 0x10,
    }

    /// <summary>
    /// Bits 0x4 through 0x80 carry different names that share one value, so their meaning depends
    /// on which dialog receives the flags, and a switch cannot list two aliases of the same value.
    /// </summary>
    public enum AMEDM_DLG_FLAG
    {
        AMEDM_FLG_POPUP = 0x1,
        AMEDM_FLG_SELECTMODE = 0x2,
        AMEDM_FLG_WP_INITIAL = 0x4,
        AMEDM_FLG_FILTER_STATIC = 0x4,
        AMEDM_FLG_FILTER_HYBRID = 0x4,
        AMEDM_FLG_NOEDIT_DOCNAME = 0x4,
        AMEDM_FLG_WP_INTERMEDIATE = 0x8,
        AMEDM_FLG_FILTER_DYNAMIC = 0x8,
        AMEDM_FLG_FILTER_NONHYBRID = 0x8,
        AMEDM_FLG_NOEDIT_FPR = 0x8,
        AMEDM_FLG_WP_END = 0x10,
        AMEDM_FLG_FILTER_CURRENT = 0x10,
        AMEDM_FLG_FPR_ONLY = 0x10,
        /// <summary>
        /// 0x1C is 0x4 | 0x8 | 0x10, which combines WP_INITIAL, WP_INTERMEDIATE and WP_END.
        /// </summary>
        AMEDM_FLG_WP_ALL = 0x1C,
        AMEDM_FLG_READONLY = 0x20,
        AMEDM_FLG_MAXIMIZE = 0x40,
        AMEDM_FLG_PRINTOPTS = 0x80,
        AMEDM_FLG_FILTER_OBSOLETE = 0x80,
        AMEDM_FLG_DUPLICATOR = 0x80,
        /// <summary>
        /// 0xC0 is 0x40 | 0x80, so EDITPROPS includes the MAXIMIZE bit and the 0x80 bit.
        /// </summary>
        AMEDM_FLG_EDITPROPS = 0xC0,
        AMEDM_FLG_JUSTCREATED = 0x100,
        AMEDM_FLG_MULTISELECT = 0x200,
        AMEDM_FLG_MINIMALUI = 0x400,
        AMEDM_FLG_MARKDISABLED = 0x800,
        /// <summary>
        /// Bits 0xF000 hold a 4-bit code rather than independent bits, so extract it with (flags
        /// &amp; AMEDM_FLG_PRC_MASK) and compare the result; for example, 0x3200 &amp; 0xF000 =
        /// 0x3000, which is PRC_REAMAN. PRC_RELEASE is the code 0.
        /// </summary>
        AMEDM_FLG_PRC_MASK = 0xF000,
        AMEDM_FLG_PRC_RELEASE = 0x0,
        AMEDM_FLG_PRC_NEWREV = 0x1000,
        AMEDM_FLG_PRC_REATODOP = 0x2000,
        AMEDM_FLG_PRC_REAMAN = 0x3000,
        AMEDM_FLG_PRC_REROUTE = 0x4000,
        AMEDM_FLG_PRC_REAPRJMAN = 0x5000,
        AMEDM_FLG_PRC_ADD2TRANS = 0x6000,
        AMEDM_FLG_PRC_REROUTEPRJ = 0x7000,
        /// <summary>
        /// Bits 0xF0000 form a second field, and each BRC value below is a single bit inside it.
        /// </summary>
        AMEDM_FLG_BRC_MASK = 0xF0000,
        AMEDM_FLG_BRC_TRANSMITTALS = 0x10000,
        AMEDM_FLG_BRC_SUBMITTALS = 0x20000,
        AMEDM_FLG_BRC_IMPORT = 0x40000,
    }

    public enum AMEDM_DLG_TYPE
    {
        AMEDM_DLG_WORKPACKAGES = 0x3,
        AMEDM_DLG_WORKLISTS = 0x4,
        AMEDM_DLG_DOCTYPES = 0x5,
        AMEDM_DLG_ASSEMBLY_STRUCTURE = 0x6,
        AMEDM_DLG_WHERE_USED = 0x7,
        AMEDM_DLG_DERIVATIVES = 0x8,
        AMEDM_DLG_BRIEFCASE = 0x9,
        AMEDM_DLG_PRECHECK = 0xA,
        AMEDM_DLG_CWFDLG = 0xB,
        AMEDM_DLG_PROJECTCOPIES = 0xC,
        AMEDM_DLG_ADDTOTRANSMITTAL = 0xD,
    }

    /// <summary>
    /// Request bits and RESULTS_* bits share one integer, so the RESULTS_* bits are read back from
    /// the same value after the dialog is shown.
    /// </summary>
    public enum AMEDM_OFDLG_FLAG
    {
        AMEDM_OFDLG_OPEN = 0x1,
        AMEDM_OFDLG_SAVEAS = 0x2,
        AMEDM_OFDLG_MULTISELECT = 0x40,
        AMEDM_OFDLG_ALLOW_OTHER_VAULT = 0x100,
        AMEDM_OFDLG_ALLOW_OTHER_WP = 0x200,
        AMEDM_OFDLG_ALLOW_HISTORYMODE = 0x400,
        AMEDM_OFDLG_SHOW_LOCKED = 0x800,
        AMEDM_OFDLG_NO_CREATEFILE = 0x1000,
        AMEDM_OFDLG_EXPLORER_PREF_INWA = 0x2000,
        AMEDM_OFDLG_DONTCREATE_WC = 0x4000,
        AMEDM_OFDLG_RESULTS_ISVALID = 0x8000,
        AMEDM_OFDLG_RESULTS_OVERLOADED = 0x10000,
        AMEDM_OFDLG_RESULTS_CANCELED = 0x20000,
        AMEDM_OFDLG_RESULTS_NEWCREATED = 0x40000,
        AMEDM_OFDLG_RESULTS_SUBSCRIBED = 0x100000,
        AMEDM_OFDLG_DONT_SWITCH_TO_ORIGINAL = 0x80000,
        /// <summary>
        /// The top bit does not fit a positive int, so an unchecked cast is needed; the member's
        /// value is int.MinValue, which makes any flag set containing it negative.
        /// </summary>
        AMEDM_OFDLG_SHOW_UPDATE = unchecked((int)0x80000000),
    }

    /// <summary>
    /// Independent option bits; for example, NOCACHESYNC | NOEVENTS = 0x11.
    /// </summary>
    public enum AMEXTENDER_OPTIONS
    {
        AMEXTOP_NOCACHESYNC = 0x1,
        AMEXTOP_NOTITLEBLOCK = 0x2,
        AMEXTOP_PCX_NEWMASTERDOC = 0x4,
        AMEXTOP_CWFX_IGNORE_SECURITY = 0x8,
        AMEXTOP_NOEVENTS = 0x10,
    }

    /// <summary>
    /// Because this is a ComImport class, constructing it with new creates the native COM object
    /// registered under this GUID. Each extern member has no managed body, and the runtime
    /// dispatches every call to that object.
    /// </summary>
    [ComImport, Guid("46780811-DAD9-11D3-A4CE-00E0291B82AD"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMEdmAclServiceClass : FenveTor.IxvoRa.Interop.AMOmlUI.IAMAclService, AMEdmAclService
    {
        /// <summary>
        /// The DispId values fix the dispatch numbers through which late-bound callers reach these
        /// two members.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int get_AccessRights([In, MarshalAs(UnmanagedType.IDispatch)] object Object);

        /// <summary>
        /// The parent window handle is passed as a plain int, and the target object is marshalled
        /// as an IDispatch pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020001)]
        public virtual extern void EditAcl([In] int hParentWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object Object);
    }

    /// <summary>
    /// Wraps a creatable COM object in the same way as the ACL service class; its methods are
    /// forwarded through the IAMEdmBriefcase interface it implements.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("FB53354A-88E0-4130-BEF1-ED7D0E1509FD"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMEdmBriefcaseClass : FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmBriefcase, AMEdmBriefcase
    {
        /// <summary>
        /// The repository and services arguments are marshalled as IDispatch pointers. ThisSiteID
        /// defaults to an empty string that the C# compiler supplies at each call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Init([In] int ParenWindow, [In, MarshalAs(UnmanagedType.IDispatch)] object Repository, [In, MarshalAs(UnmanagedType.IDispatch)] object Services, [In, MarshalAs(UnmanagedType.BStr)] string ThisSiteID = "");

        /// <summary>
        /// All three strings travel as BSTRs, and OpenFlags defaults to 2 when the caller omits it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void OpenBrc([In, MarshalAs(UnmanagedType.BStr)] string BrcName, [In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string Template, [In] int OpenFlags = 2);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void CloseBrc();

        /// <summary>
        /// DocIDs and the result are marshalled as VARIANTs, and DocIDs is passed by ref. AddFlags
        /// defaults to -1, which has every bit set in two's complement.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object AddDocuments([In, MarshalAs(UnmanagedType.Struct)] ref object DocIDs, [In] int AddFlags = -1, [In, MarshalAs(UnmanagedType.BStr)] string TargetSiteID = "");

        /// <summary>
        /// ImportFlags also defaults to -1, meaning every bit is set, and the returned value comes
        /// back as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Import([In, MarshalAs(UnmanagedType.BStr)] string Template, [In] int ImportFlags = -1);

        /// <summary>
        /// Together with set_Property, this forms the accessor pair of an indexed COM property
        /// keyed by a string name; the value comes back as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Property([In, MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// The new value is passed by ref as a VARIANT, so any object that can be marshalled to a
        /// VARIANT can be supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_Property([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object Property);
    }
    
}
