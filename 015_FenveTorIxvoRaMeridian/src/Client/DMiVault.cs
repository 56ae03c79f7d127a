/*
 * Declares the numeric codes used for vault items: command identifiers, command state and kind
 * codes, option bit sets, lock, dialog, rendition-status, storage and title-block codes. Most
 * enums keep their AM-prefixed members beside shorter aliases that other modules reference, as the
 * inline notes say. Many aliases share a value with an existing member, so converting such a value
 * back to a name may yield either spelling. Flags enums combine by bitwise OR, but a few members
 * are multi-bit codes or masks rather than single bits. Those should be tested with equality after
 * masking, not HasFlag.
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
    using System;
    using System.Runtime.Versioning;

    /// <summary>
    /// Command identifiers are negative. Single commands sit between -1 and -73 with gaps, and the
    /// FIRST/LAST pairs further down bound ranges, so an identifier belongs to a range when FIRST
    /// &lt;= id &lt;= LAST.
    /// </summary>
    public enum ItemCommand
    {
        AMIV_VIEW = -1,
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
        AMIV_REMOVEFROMWP = -0x10,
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
        /// Has the same value as AMIV_UPDATETITLEBLOCK, so the two cannot be told apart at run time
        /// and cannot both appear as case labels in one switch.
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
        /// <summary>
        /// AMIV_SHELLVERB and AMIV_FIRSTSHELLVERB are the same value, and shell verbs occupy -1001
        /// through -900.
        /// </summary>
        AMIV_SHELLVERB = -1001,
        AMIV_FIRSTSHELLVERB = -1001,
        AMIV_LASTSHELLVERB = -900,
        /// <summary>
        /// The ranges adjoin without overlapping: extension commands end at -1002, just below the
        /// shell verbs starting at -1001, and each later range ends one below the start of the
        /// previous one.
        /// </summary>
        AMIV_FIRSTEXTCOM = -1100,
        AMIV_LASTEXTCOM = -1002,
        /// <summary>
        /// GetItems, declared last without an initializer, takes AMIV_LASTPRWFTRAN + 1 = -1200, the
        /// same value as AMIV_FIRSTSDWFTRAN, so it falls inside the SDWF transition range.
        /// </summary>
        AMIV_FIRSTSDWFTRAN = -1200,
        AMIV_LASTSDWFTRAN = -1101,
        AMIV_FIRSTPRWFTRAN = -1300,
        AMIV_LASTPRWFTRAN = -1201,
        // Names the vault module (009) uses.
        GetItems,
    }

    /// <summary>
    /// Single-bit state flags from 0x1 to 0x800. Disabled and Invisible alias AMICS_DISABLED and
    /// AMICS_HIDDEN, and TakesArgument uses the next free bit, 0x1000.
    /// </summary>
    [Flags]
    public enum ItemCommandFlags
    {
        AMICS_DISABLED = 1,
        AMICS_VERB = 2,
        AMICS_EXTENSION = 4,
        AMICS_SEP = 8,
        AMICS_CHECKED = 0x10,
        AMICS_HIDDEN = 0x20,
        AMICS_SHELL = 0x40,
        AMICS_SDWF = 0x80,
        AMICS_SDWF_TRANSITION = 0x100,
        AMICS_PRJCOPY = 0x200,
        AMICS_PRWF = 0x400,
        AMICS_PRWF_TRANSITION = 0x800,
        // Names the EDM domain (034) uses.
        Disabled = AMICS_DISABLED,
        Invisible = AMICS_HIDDEN,
        TakesArgument = 0x1000,
    }

    /// <summary>
    /// Members without initializers count from 0, so AMICT_NAME through AMICT_SUBMENU are 0 to 3.
    /// Name aliases 0, and Argument takes 4, the next unused code.
    /// </summary>
    public enum ItemCommandKind
    {
        AMICT_NAME,
        AMICT_DESCRIPTION,
        AMICT_VERB,
        AMICT_SUBMENU,
        // Names the EDM domain (034) uses.
        Name = AMICT_NAME,
        Argument = 4,
    }

    /// <summary>
    /// Backed by long because several members do not fit in an int, from AMIF_LOCKMASTERDOC
    /// (0x80000000) up to 0x1000000000.
    /// </summary>
    [Flags]
    public enum ItemOptionFlags : long
    {
        AMIF_ALLRESULTS = 0x200L,
        AMIF_ASKCONFIRM = 0x40L,
        AMIF_ASYNC = 1L,
        /// <summary>
        /// The BRC members behave as codes in bits 0x1000 to 0x4000 rather than independent flags.
        /// AMIF_BRC_UNDOCHECKOUT 0x3000 contains both AMIF_BRC_CHECKOUT 0x1000 and AMIF_BRC_UPDATE
        /// 0x2000, so HasFlag(AMIF_BRC_CHECKOUT) is true for it.
        /// </summary>
        AMIF_BRC_CHECKOUT = 0x1000L,
        /// <summary>
        /// Zero, like AMIF_COPY, so HasFlag on it is always true.
        /// </summary>
        AMIF_BRC_DEFAILT = 0L,
        AMIF_BRC_DELETE = 0x4000L,
        AMIF_BRC_UNDOCHECKOUT = 0x3000L,
        AMIF_BRC_UPDATE = 0x2000L,
        AMIF_CHECKONLY = 0x20000000L,
        /// <summary>
        /// 0x3f0000 is exactly SHELL 0x10000 | EXTENTSIONS 0x20000 | SDWF 0x40000 | OTHERS
        /// 0x380000. PRWF, PROJECTCOPY and MMR lie above it and are not included.
        /// </summary>
        AMIF_CMD_ALL = 0x3f0000L,
        AMIF_CMD_EXTENTSIONS = 0x20000L,
        AMIF_CMD_MMR = 0x1000000L,
        AMIF_CMD_OTHERS = 0x380000L,
        AMIF_CMD_PROJECTCOPY = 0x800000L,
        AMIF_CMD_PRWF = 0x400000L,
        AMIF_CMD_SDWF = 0x40000L,
        AMIF_CMD_SHELL = 0x10000L,
        AMIF_COPY = 0L,
        AMIF_COPYTOPROJECT = 0x5000L,
        AMIF_COPYWITHREFS = 0x8000L,
        AMIF_CREATEPROJCOPY = 0x3000L,
        AMIF_DERIVE = 0x4000L,
        /// <summary>
        /// 0xc000 is AMIF_DERIVE 0x4000 plus AMIF_WITHREFERENCES 0x8000, the bit also named
        /// AMIF_COPYWITHREFS.
        /// </summary>
        AMIF_DERIVEWITHREFS = 0xc000L,
        /// <summary>
        /// 0x7000 covers bits 0x1000, 0x2000 and 0x4000, so (options &amp; AMIF_DOCOPERATION)
        /// isolates the copy-operation code. For 0x5000 | AMIF_RECURSIVE it yields 0x5000, which is
        /// AMIF_COPYTOPROJECT, and a result of 0 is AMIF_COPY.
        /// </summary>
        AMIF_DOCOPERATION = 0x7000L,
        AMIF_EXTENDED = 0x400L,
        AMIF_LEAVEINDRAFT = 0x80L,
        AMIF_LOCKMASTERDOC = 0x80000000L,
        AMIF_MAXIMIZE = 0x100L,
        AMIF_MOVE = 0x1000L,
        AMIF_NOHYPARTSONIMPORT = 0x40000000L,
        AMIF_READONLY = 0x800L,
        AMIF_RECURSIVE = 8L,
        AMIF_REPLACE = 0x2000L,
        AMIF_SHOWPROGRESS = 2L,
        AMIF_SINGLMODAL = 4L,
        AMIF_SKIPCHECK = 0x10000000L,
        AMIF_SYNCTOLOCAL = 0x10L,
        AMIF_SYNCTOREPOSITORY = 0x20L,
        /// <summary>
        /// Shares 0x1000 with AMIF_MOVE and AMIF_BRC_CHECKOUT, so a set bit alone does not tell
        /// which of these names was meant.
        /// </summary>
        AMIF_USELWSDBCOPY = 0x1000L,
        AMIF_WITHREFERENCES = 0x8000L,
        // Names the EDM domain (034) uses.
        NoPrompts = 0x100000000L,
        NoDoubleClick = 0x200000000L,
        NoUI = 0x400000000L,
        // Names the vault module (009) uses.
        Recursive = AMIF_RECURSIVE,
        /// <summary>
        /// The alias groups reuse bits: GetItems equals NoPrompts (0x100000000) and ThroughSWP
        /// equals NoDoubleClick (0x200000000), so each pair is indistinguishable in a value.
        /// </summary>
        GetItems = 0x100000000L,
        ThroughSWP = 0x200000000L,
        // Names the package part (010) uses.
        Opt_ModifyingOnly = 0x800000000L,
        Opt_NonInteractiveCopy = 0x1000000000L,
    }

    [Flags]
    public enum ItemResultFlags
    {
        AMF_NEW = 1,
        AMF_FOLDER = 2,
        AMF_HYPART = 4,
        AMF_ESIG = 8
    }

    /// <summary>
    /// Values run 0 to 9 although declared out of order. None aliases AMLT_NOLOCK, so 0 may print
    /// as either name.
    /// </summary>
    public enum LockKind
    {
        AMLT_BRCLOCK = 4,
        AMLT_BRCUSER = 5,
        AMLT_GCFLOCK = 6,
        AMLT_MMRLOCK = 9,
        AMLT_NOLOCK = 0,
        AMLT_OTHERLOCK = 2,
        AMLT_OTHERUSER = 3,
        AMLT_PRJLOCK = 7,
        AMLT_RNDLOCK = 8,
        AMLT_THIS = 1,
        // Name the package part (010) uses.
        None = AMLT_NOLOCK,
    }

    /// <summary>
    /// Not marked Flags, yet AMEDMUI_TYPEANDFILEDLG 6 equals AMEDMUI_TYPEDLG 2 plus AMEDMUI_FILEDLG
    /// 4.
    /// </summary>
    public enum NewDialogKind
    {
        AMEDMUI_FILEDLG = 4,
        AMEDMUI_NODLG = 0,
        AMEDMUI_TYPEANDFILEDLG = 6,
        AMEDMUI_TYPEDLG = 2,
        AMEDMUI_TYPEONLYDLG = 3,
        AMEDMUI_WIZARDDLG = 1
    }

    [Flags]
    public enum NewDocFlags
    {
        None = 0,
        AMNEWDOC_FORALL = 8,
        AMNEWDOC_INBATCH = 4,
        AMNEWDOC_MOVED = 1,
        AMNEWDOC_NOCALCFN = 0x10,
        AMNEWDOC_NOCHANGEFPR = 0x20,
        AMNEWDOC_RENAMED = 2
    }

    public enum OBDialogKind
    {
        AMOB_DLGTYPE_ASSIGN2WA = 1,
        AMOB_DLGTYPE_FOLDER = 0,
        AMOB_DLGTYPE_FOLDER_RO = 5,
        AMOB_DLGTYPE_PROJECT = 6,
        AMOB_DLGTYPE_SELECTDOCREFS = 3,
        AMOB_DLGTYPE_SELECTDOCSFORTRANSMITTAL = 7,
        AMOB_DLGTYPE_SELECTSINGLEDOC = 4,
        AMOB_DLGTYPE_UNDELETE = 2
    }

    /// <summary>
    /// Implicit values are 0, 1 and 2. Outdated, OutOfDate and Update all alias 1, so ToString on
    /// an outdated status may return any of the four names for 1.
    /// </summary>
    public enum RenditionStatusKind
    {
        BC_RS_MISSING,
        BC_RS_OUTDATED,
        BC_RS_UPTODATE,
        // Names the vault module (009) uses.
        Outdated = BC_RS_OUTDATED,
        OutOfDate = BC_RS_OUTDATED,
        UpToDate = BC_RS_UPTODATE,
        Update = BC_RS_OUTDATED,
    }

    /// <summary>
    /// AMEDMOPT_APPMODE and flags_Default are both 0, meaning no option bit set, and NoAutoCheckin
    /// takes the next free bit, 0x20.
    /// </summary>
    [Flags]
    public enum StorageOptionFlags
    {
        AMEDMOPT_APPMODE = 0,
        AMEDMOPT_BFA_MODE = 0x10,
        AMEDMOPT_LOCK_REFS = 8,
        AMEDMOPT_READWRITE = 4,
        AMEDMOPT_VIEWMODE = 2,
        AMEDMOPT_WITH_REFS = 1,
        // Name the notifications component (036) uses: no option set.
        flags_Default = AMEDMOPT_APPMODE,
        // Names the vault module (009) uses.
        NoAutoCheckin = 0x20,
    }

    [Flags]
    public enum TitleBlockUpdateFlags
    {
        AMTBUF_UNDEFINED = 0,
        AMTBUF_READTB_CHECKED_IN_WEBACCESS = 1,
        AMTBUF_WRITETB_DWF_DIF_STATE = 2,
        AMTBUF_WRITETB_WC_SUBMITTED = 4,
        AMTBUF_WRITETB_NEWDOC_FROM_TEMPLATE = 8,
        AMTBUF_WRITETB_WA_DIF_STATE = 0x10,
        AMTBUF_WRITETB_WA_RELEASED = 0x20,
        AMTBUF_REFUPD_CHECKED_IN_WEBACCESS = 0x40,
        AMTBUF_WRITETB_CHECKED_OUT_WEBACCESS = 0x80,
        AMTBUF_READTB_ON_FILE_IMPORT = 0x100,
        /// <summary>
        /// All bits are set, so every HasFlag test on a value holding AMTBUF_WRITETB_ALWAYS is
        /// true, and OR-ing it with any other member still gives -1.
        /// </summary>
        AMTBUF_WRITETB_ALWAYS = -1
    }
}
