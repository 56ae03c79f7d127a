namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    // Left out of the build: these 16 enums repeat, under their type-library tag names, the enums
    // built in AMEdmUI.EdmEnumsAclBriefcase.cs, AMEdmUI.OpenReportSdwfSelections.cs,
    // 011_AMEdmUIInterop.cs, FenveTor.AMEdmUI.cs and AMEdmUI.ObjectBrowser.cs. The six after them
    // stand only here and carry the names the code uses.
#if AMEDMUI_TAG_NAMED_REPEATS
    public enum _AMEDMITEMS_COMSTATUS
    {
        AMICS_DISABLED = 1,
        AMICS_VERB = 2,
        AMICS_EXTENSION = 4,
        AMICS_SEP = 8,
        AMICS_CHECKED = 16,
        AMICS_HIDDEN = 32,
        AMICS_SHELL = 64,
        AMICS_SDWF = 128,
        AMICS_SDWF_TRANSITION = 256,
        AMICS_PRJCOPY = 512,
        AMICS_PRWF = 1024,
        AMICS_PRWF_TRANSITION = 2048,
        AMICS_MMR = 4096,
        AMICS_SDWF_QCTRANSITION = 8192,
    }

    public enum _AMEDMITEMS_COMTYPES
    {
        AMICT_NAME = 0,
        AMICT_DESCRIPTION = 1,
        AMICT_VERB = 2,
        AMICT_SUBMENU = 3,
    }

    public enum _AMEDMITEMS_VERBS
    {
        AMIV_VIEW = -1,
        [System.Runtime.InteropServices.TypeLibVar(System.Runtime.InteropServices.TypeLibVarFlags.FHidden)]
        AMIV_QUICKVIEW = -2,
        AMIV_SYNCFILECACHE = -3,
        AMIV_SHOWVERSIONS = -4,
        AMIV_CREATEDRAFT = -5,
        AMIV_SUBMITDRAFT = -6,
        AMIV_REVOKEDRAFT = -7,
        /// <summary>
        /// -8, -30 and -46 are not used, so verb values are not contiguous.
        /// </summary>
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
        /// <summary>
        /// This has the same value as UPDATETITLEBLOCK, so a switch over these verbs cannot have
        /// case labels for both.
        /// </summary>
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
        /// Shell verbs take the range -1001 to -576. Extension commands, SDWF transitions and PRWF
        /// transitions then follow in blocks of 100 further down, so a verb's range identifies its
        /// source.
        /// </summary>
        AMIV_SHELLVERB = -1001,
        AMIV_FIRSTSHELLVERB = -1001,
        /// <summary>
        /// This range's upper end goes past -1000 to -576, so it is wider than the other blocks.
        /// </summary>
        AMIV_LASTSHELLVERB = -576,
        AMIV_FIRSTEXTCOM = -1100,
        AMIV_LASTEXTCOM = -1002,
        AMIV_FIRSTSDWFTRAN = -1200,
        AMIV_LASTSDWFTRAN = -1101,
        AMIV_FIRSTPRWFTRAN = -1300,
        AMIV_LASTPRWFTRAN = -1201,
    }

    public enum _AMEDMUISTORAGEOPTIONS
    {
        /// <summary>
        /// APPMODE is zero, so it is the default when no other storage option bit is set.
        /// </summary>
        AMEDMOPT_APPMODE = 0,
        AMEDMOPT_WITH_REFS = 1,
        AMEDMOPT_VIEWMODE = 2,
        AMEDMOPT_READWRITE = 4,
        AMEDMOPT_LOCK_REFS = 8,
        AMEDMOPT_BFA_MODE = 16,
    }

    public enum _AMEDM_DLG_FLAG
    {
        AMEDM_FLG_POPUP = 1,
        AMEDM_FLG_SELECTMODE = 2,
        /// <summary>
        /// The values 4, 8, 16 and 128 are reused by several dialogs, so a flag only means what its
        /// name says when the dialog that gets it reads it that way. Never test one of these
        /// against another's name.
        /// </summary>
        AMEDM_FLG_WP_INITIAL = 4,
        AMEDM_FLG_FILTER_STATIC = 4,
        AMEDM_FLG_FILTER_HYBRID = 4,
        AMEDM_FLG_NOEDIT_DOCNAME = 4,
        AMEDM_FLG_WP_INTERMEDIATE = 8,
        AMEDM_FLG_FILTER_DYNAMIC = 8,
        AMEDM_FLG_FILTER_NONHYBRID = 8,
        AMEDM_FLG_NOEDIT_FPR = 8,
        AMEDM_FLG_WP_END = 16,
        AMEDM_FLG_FILTER_CURRENT = 16,
        AMEDM_FLG_FPR_ONLY = 16,
        /// <summary>
        /// Equals WP_INITIAL, WP_INTERMEDIATE and WP_END combined (4+8+16).
        /// </summary>
        AMEDM_FLG_WP_ALL = 28,
        AMEDM_FLG_READONLY = 32,
        AMEDM_FLG_MAXIMIZE = 64,
        AMEDM_FLG_PRINTOPTS = 128,
        AMEDM_FLG_FILTER_OBSOLETE = 128,
        AMEDM_FLG_DUPLICATOR = 128,
        /// <summary>
        /// Covers both 64 and 128, so setting it also sets MAXIMIZE and the bit shared by
        /// PRINTOPTS, FILTER_OBSOLETE and DUPLICATOR.
        /// </summary>
        AMEDM_FLG_EDITPROPS = 192,
        AMEDM_FLG_JUSTCREATED = 256,
        AMEDM_FLG_MULTISELECT = 512,
        AMEDM_FLG_MINIMALUI = 1024,
        AMEDM_FLG_MARKDISABLED = 2048,
        /// <summary>
        /// The four bits 4096-61440 hold one process code, not independent flags; mask with this
        /// value and compare, so RELEASE is the case where the field is 0. For example, REROUTE
        /// (16384) equals 4 times 4096.
        /// </summary>
        AMEDM_FLG_PRC_MASK = 61440,
        AMEDM_FLG_PRC_RELEASE = 0,
        AMEDM_FLG_PRC_NEWREV = 4096,
        AMEDM_FLG_PRC_REATODOP = 8192,
        AMEDM_FLG_PRC_REAMAN = 12288,
        AMEDM_FLG_PRC_REROUTE = 16384,
        AMEDM_FLG_PRC_REAPRJMAN = 20480,
        AMEDM_FLG_PRC_ADD2TRANS = 24576,
        AMEDM_FLG_PRC_REROUTEPRJ = 28672,
        /// <summary>
        /// The bits 65536-983040 form a separate briefcase field beside the process field, and
        /// neither overlaps the lower option bits.
        /// </summary>
        AMEDM_FLG_BRC_MASK = 983040,
        AMEDM_FLG_BRC_TRANSMITTALS = 65536,
        AMEDM_FLG_BRC_SUBMITTALS = 131072,
        AMEDM_FLG_BRC_IMPORT = 262144,
    }

    public enum _AMEDM_OFDLG_FLAG
    {
        AMEDM_OFDLG_OPEN = 1,
        AMEDM_OFDLG_SAVEAS = 2,
        AMEDM_OFDLG_MULTISELECT = 64,
        AMEDM_OFDLG_ALLOW_OTHER_VAULT = 256,
        AMEDM_OFDLG_ALLOW_OTHER_WP = 512,
        AMEDM_OFDLG_ALLOW_HISTORYMODE = 1024,
        AMEDM_OFDLG_SHOW_LOCKED = 2048,
        AMEDM_OFDLG_NO_CREATEFILE = 4096,
        AMEDM_OFDLG_EXPLORER_PREF_INWA = 8192,
        AMEDM_OFDLG_DONTCREATE_WC = 16384,
        /// <summary>
        /// Values from 32768 up report how the dialog ended rather than how it is configured. Note
        /// that 524288 comes before 1048576 in value even though it is listed after it.
        /// </summary>
        AMEDM_OFDLG_RESULTS_ISVALID = 32768,
        AMEDM_OFDLG_RESULTS_OVERLOADED = 65536,
        AMEDM_OFDLG_RESULTS_CANCELED = 131072,
        AMEDM_OFDLG_RESULTS_NEWCREATED = 262144,
        AMEDM_OFDLG_RESULTS_SUBSCRIBED = 1048576,
        AMEDM_OFDLG_DONT_SWITCH_TO_ORIGINAL = 524288,
        /// <summary>
        /// The sign bit, so a mask with it set is negative in int arithmetic.
        /// </summary>
        AMEDM_OFDLG_SHOW_UPDATE = -2147483648,
    }

    /// <summary>
    /// Not shown in type-library browsers because of FHidden, but still public and usable from
    /// code.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public enum _AMIMPORTOPTIONS_ID
    {
        IMPORTOPTIONS_ID_BEFOREIMPORTFILE = 1,
        IMPORTOPTIONS_ID_DOCTYPEMAPPING = 2,
        IMPORTOPTIONS_ID_OVERWRITEBEHAVIOR = 3,
        IMPORTOPTIONS_ID_OPTIONS = 4,
    }

    public enum _AMIMPORT_DETAILS
    {
        AMIMPORTDETAILS_NODETAILS = 0,
        AMIMPORTDETAILS_COPYDOC = 1,
        /// <summary>
        /// The 256 bit marks "with references", so COPYWITHREFS is COPYDOC + 256 and DERIVEWITHREFS
        /// is DERIVEDOC + 256. The low byte alone gives the base action.
        /// </summary>
        AMIMPORTDETAILS_COPYWITHREFS = 257,
        AMIMPORTDETAILS_DERIVEDOC = 2,
        AMIMPORTDETAILS_DERIVEWITHREFS = 258,
        /// <summary>
        /// 259 and 261 have the references bit set on bases 3 and 5, which do not exist as plain
        /// actions.
        /// </summary>
        AMIMPORTDETAILS_INVENTORDERIVE = 259,
        AMIMPORTDETAILS_REPLACEDOC = 4,
        AMIMPORTDETAILS_INVENTORREPLACE = 261,
        AMIMPORTDETAILS_CREATEPROJCOPY = 6,
        AMIMPORTDETAILS_COPYTOPROJECT = 7,
        AMIMPORTDETAILS_WITHREFS = 256,
        AMIMPORTDETAILS_RELEASETOMASTER = 8,
        AMIMPORTDETAILS_CREATEPROJCOPYWLOCK = 9,
        AMIMPORTDETAILS_IMPORTMASTER = 16,
        AMIMPORTDETAILS_SWIMPORT = 17,
        AMIMPORTDETAILS_CREATEPROJCOPY_WL = 18,
        AMIMPORTDETAILS_CREATEPROJCOPY_INFO = 19,
    }

    public enum _AMIMPORT_TYPE
    {
        AMIMPORT_CREATENEW = 1,
        AMIMPORT_FILES = 2,
        AMIMPORT_COPY = 16,
        AMIMPORT_DERIVE = 32,
        AMIMPORT_REPLACE = 64,
        AMIMPORT_MOVE = 128,
        AMIMPORT_CHANGE_DOCTYPE = 256,
        AMIMPORT_BRIEFCASE = 512,
    }

    public enum _AMITEMS_FLAGS
    {
        AMIF_ASYNC = 1,
        AMIF_SHOWPROGRESS = 2,
        AMIF_SINGLMODAL = 4,
        AMIF_RECURSIVE = 8,
        AMIF_SYNCTOLOCAL = 16,
        AMIF_SYNCTOREPOSITORY = 32,
        AMIF_ASKCONFIRM = 64,
        AMIF_LEAVEINDRAFT = 128,
        AMIF_MAXIMIZE = 256,
        AMIF_ALLRESULTS = 512,
        AMIF_EXTENDED = 1024,
        AMIF_READONLY = 2048,
        /// <summary>
        /// The bits 4096-28672 hold one document operation code, with COPY as the zero case. Mask
        /// with this value and compare rather than testing bits one by one; CREATEPROJCOPY (12288)
        /// holds both the MOVE and REPLACE bits.
        /// </summary>
        AMIF_DOCOPERATION = 28672,
        AMIF_COPY = 0,
        AMIF_MOVE = 4096,
        AMIF_REPLACE = 8192,
        AMIF_CREATEPROJCOPY = 12288,
        AMIF_DERIVE = 16384,
        AMIF_COPYTOPROJECT = 20480,
        /// <summary>
        /// The same bit as COPYWITHREFS. DERIVEWITHREFS is 49152 = DERIVE 16384 + 32768.
        /// </summary>
        AMIF_WITHREFERENCES = 32768,
        AMIF_COPYWITHREFS = 32768,
        AMIF_DERIVEWITHREFS = 49152,
        AMIF_CMD_SHELL = 65536,
        AMIF_CMD_EXTENTSIONS = 131072,
        AMIF_CMD_SDWF = 262144,
        AMIF_CMD_OTHERS = 3670016,
        /// <summary>
        /// Equals SHELL + EXTENSIONS + SDWF + OTHERS (65536+131072+262144+3670016). PRWF,
        /// PROJECTCOPY and MMR sit above it, so they are not included in it.
        /// </summary>
        AMIF_CMD_ALL = 4128768,
        AMIF_CMD_PRWF = 4194304,
        AMIF_CMD_PROJECTCOPY = 8388608,
        AMIF_CMD_MMR = 16777216,
        /// <summary>
        /// The briefcase codes and USELWSDBCOPY reuse the operation field values 0-16384, so their
        /// meaning depends on the call that gets them.
        /// </summary>
        AMIF_BRC_DEFAULT = 0,
        AMIF_BRC_CHECKOUT = 4096,
        AMIF_BRC_UPDATE = 8192,
        AMIF_BRC_UNDOCHECKOUT = 12288,
        AMIF_BRC_DELETE = 16384,
        AMIF_USELWSDBCOPY = 4096,
        AMIF_DIRECT_REFS_ONLY = 33554432,
        AMIF_SKIPCHECK = 268435456,
        AMIF_CHECKONLY = 536870912,
        AMIF_NOHYPARTSONIMPORT = 1073741824,
        /// <summary>
        /// This is the sign bit (0x80000000), so combined flag values containing it are negative.
        /// </summary>
        AMIF_LOCKMASTERDOC = -2147483648,
    }

    public enum _AMLOCKTYPE
    {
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

    public enum _AMNEWDOCFLAGS
    {
        AMNEWDOC_MOVED = 1,
        AMNEWDOC_RENAMED = 2,
        AMNEWDOC_INBATCH = 4,
        AMNEWDOC_FORALL = 8,
        AMNEWDOC_NOCALCFN = 16,
        AMNEWDOC_NOCHANGEFPR = 32,
    }

    public enum _AMOB_DLGTYPES
    {
        AMOB_DLGTYPE_FOLDER = 0,
        AMOB_DLGTYPE_ASSIGN2WA = 1,
        AMOB_DLGTYPE_UNDELETE = 2,
        AMOB_DLGTYPE_SELECTDOCREFS = 3,
        AMOB_DLGTYPE_SELECTSINGLEDOC = 4,
        AMOB_DLGTYPE_FOLDER_RO = 5,
        AMOB_DLGTYPE_PROJECT = 6,
        AMOB_DLGTYPE_SELECTDOCSFORTRANSMITTAL = 7,
        AMOB_DLGTYPE_SELECTDOCSFORSUBMISSION = 8,
    }

    public enum _AMSELSCTL_EVENTDISPIDS
    {
        AMSELSCTL_EDID_ONLISTEMPTY = 1,
        AMSELSCTL_EDID_ONLISTDBLCLK = 2,
        AMSELSCTL_EDID_ONLISTITEMCHANGED = 3,
    }

    public enum _AMSELSCTL_EVENTFLAGS
    {
        AMSELSCTL_ITEM_NORMAL = 0,
        AMSELSCTL_ITEM_LOCKED = 1,
    }

    public enum _AMSELUI_FILTER
    {
        AMSELUI_FILTER_NONE = 0,
        AMSELUI_FILTER_STATIC = 1,
        AMSELUI_FILTER_DYNAMIC = 2,
    }

#endif
    public enum AMUICACHESYNCTYPES
    {
        AMUICACHE_DEFAULT = 0,
        AMUICACHE_DONOTHING = 1,
        AMUICACHE_TOLOCAL = 2,
        AMUICACHE_TOREPOSITORY = 3,
        AMUICACHE_CONFLICT = 4,
        /// <summary>
        /// These are CONFLICT (4) combined with the TOLOCAL (2) or TOREPOSITORY (3) bits, so
        /// CONFLICT can be checked with a bitwise AND.
        /// </summary>
        AMUICACHE_CONFLICT_TOLOCAL = 6,
        AMUICACHE_CONFLICT_TOREPOSITORY = 7,
        AMUICACHE_IFTOLOCAL = 8,
        AMUICACHE_IFTOREPOSITORY = 9,
        AMUICACHE_PENDINGOWNER = 10,
    }

    public enum AMUINEWDLGTYPES
    {
        AMEDMUI_NODLG = 0,
        AMEDMUI_WIZARDDLG = 1,
        AMEDMUI_TYPEDLG = 2,
        AMEDMUI_TYPEONLYDLG = 3,
        AMEDMUI_FILEDLG = 4,
        /// <summary>
        /// TYPEANDFILEDLG is TYPEDLG + FILEDLG (2+4).
        /// </summary>
        AMEDMUI_TYPEANDFILEDLG = 6,
        AMEDMUI_TRANSMITTAL = 8,
        AMEDMUI_SUBMITTAL = 16,
        /// <summary>
        /// CREATETRANSMITTALDLG is TRANSMITTAL + TYPEONLYDLG (8+3), and CREATESUBMITTALDLG is
        /// SUBMITTAL + TYPEONLYDLG (16+3).
        /// </summary>
        AMEDMUI_CREATETRANSMITTALDLG = 11,
        AMEDMUI_CREATESUBMITTALDLG = 19,
    }

    public enum AMVERSCTL_EVENTDISPIDS
    {
        AMVERSCTL_EDID_ONOBJECTCHANGED = 1,
        AMVERSCTL_EDID_ONGOTODOCUMENT = 2,
    }

    public enum AM_TITLE_BLOCK_UPDATE_FLAGS
    {
        AMTBUF_READTB_CHECKED_IN_WEBACCESS = 1,
        AMTBUF_WRITETB_DWF_DIF_STATE = 2,
        AMTBUF_WRITETB_WC_SUBMITTED = 4,
        AMTBUF_WRITETB_NEWDOC_FROM_TEMPLATE = 8,
        AMTBUF_WRITETB_WA_DIF_STATE = 16,
        AMTBUF_WRITETB_WA_RELEASED = 32,
        AMTBUF_REFUPD_CHECKED_IN_WEBACCESS = 64,
        AMTBUF_WRITETB_CHECKED_OUT_WEBACCESS = 128,
        AMTBUF_READTB_ON_FILE_IMPORT = 256,
        /// <summary>
        /// -1 sets every bit, so it matches every other flag in this enum.
        /// </summary>
        AMTBUF_WRITETB_ALWAYS = -1,
        /// <summary>
        /// The name 044 uses for every flag; the same value as AMTBUF_WRITETB_ALWAYS.
        /// </summary>
        AM_TITLE_BOCK_UPDATE_FLAG_ALL = -1,
    }

    public enum COPYEXTENDER_OPTIONS
    {
        COPYOPTION_NONE = 0,
        COPYOPTION_COPYHOTSPOTS = 1,
    }

    public enum IMPORTOPTIONS_OverwriteFlags
    {
        /// <summary>
        /// Zero is the default and has no bit, so it is selected only when none of the other flags
        /// are set.
        /// </summary>
        IMPORTOPTIONS_OverwriteFlags_ShowDialog = 0,
        IMPORTOPTIONS_OverwriteFlags_Replace = 1,
        IMPORTOPTIONS_OverwriteFlags_Revision = 2,
        IMPORTOPTIONS_OverwriteFlags_NewFile = 4,
        IMPORTOPTIONS_OverwriteFlags_SkipFile = 8,
    }
}
