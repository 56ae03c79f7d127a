/*
 * Declares integer constants for COM interop: two bit-flag sets (AMCLIENT_FEATURES and
 * AMCLIENT_RESTRICTIONS), a run of consecutive indices from zero, and a set of numbered kinds. The
 * flag enums have no [Flags] attribute, so their values are combined and tested with bitwise
 * operators on the underlying int. Members marked FHidden keep their values but are hidden in
 * type-library browsers.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    
    
    /// <summary>
    /// <para>Enum  AMCLIENT_FEATURES</para>
    /// </summary>
    public enum AMCLIENT_FEATURES {
        
        /// <summary>
        /// Each feature is a single bit, so a feature set is an OR of members; for example,
        /// WORKAREAS | HISTORY is 3.
        /// </summary>
        AMCLIENT_FEATURE_WORKAREAS = 1,
        
        AMCLIENT_FEATURE_HISTORY = 2,
        
        AMCLIENT_FEATURE_UIEXTENSIONS = 4,
        
        [System.Runtime.InteropServices.TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FHidden)]
        AMCLIENT_FEATURE_SWS = 8,
        
        [System.Runtime.InteropServices.TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FHidden)]
        AMCLIENT_FEATURE_FPR = 16,
        
        AMCLIENT_FEATURE_EXTENDED_LL = 32,
        
        AMCLIENT_FEATURE_EXTERNAL_PAGES = 64,
        
        AMCLIENT_FEATURE_CDWF = 128,
        
        AMCLIENT_FEATURE_FOLDER_TYPES = 256,
        
        AMCLIENT_FEATURE_PRWF = 512,
        
        AMCLIENT_FEATURE_TMM_DCC = 1024,
        
        AMCLIENT_FEATURE_TMM_RO = 2048,
        
        /// <summary>
        /// TMM is 3072, the OR of TMM_DCC (1024) and TMM_RO (2048), so (x &amp; TMM) != 0 matches
        /// either bit, while (x &amp; TMM) == TMM needs both.
        /// </summary>
        AMCLIENT_FEATURE_TMM = 3072,
        
        AMCLIENT_FEATURE_AUDIT = 4096,
        
        AMCLIENT_FEATURE_AUTH = 8192,
        
        AMCLIENT_FEATURE_ESIG = 16384,
        
        AMCLIENT_FEATURE_NOTIFICATIONS = 32768,
        
        AMCLIENT_FEATURE_ASSETM = 65536,
        
        AMCLIENT_FEATURE_MMR = 131072,
        
        AMCLIENT_FEATURE_IXMEFEN = 262144,
        
        AMCLIENT_FEATURE_TRACKING = 524288,
        
        [System.Runtime.InteropServices.TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FHidden)]
        AMCLIENT_FEATURE_HYBRIDS = 1048576,
        
        [System.Runtime.InteropServices.TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FHidden)]
        AMCLIENT_FEATURE_PACKAGES = 2097152,
        
        AMCLIENT_FEATURE_SDWF = 16777216,
        
        AMCLIENT_FEATURE_BFA = 33554432,
        
        AMCLIENT_FEATURE_EVTLOG = 67108864,
        
        AMCLIENT_FEATURE_REMOTE = 134217728,
        
        AMCLIENT_FEATURE_RENDITIONS = 268435456,
        
        AMCLIENT_FEATURE_PDFTRON = 536870912,
        
        AMCLIENT_FEATURE_QCWF = 1073741824,
        
        /// <summary>
        /// NOTCHECKED is int.MinValue, the sign bit 0x80000000, which no single-bit feature above
        /// uses.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FHidden)]
        AMCLIENT_FEATURES_NOTCHECKED = -2147483648,
        
        /// <summary>
        /// COMMON is 0xFFFF, covering exactly the sixteen features from WORKAREAS (1) through
        /// NOTIFICATIONS (32768).
        /// </summary>
        [System.Runtime.InteropServices.TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FHidden)]
        AMCLIENT_FEATURES_COMMON = 65535,
        
        /// <summary>
        /// ALL, read as an unsigned pattern, is 0x8310FFFF: the COMMON bits plus HYBRIDS, SDWF, BFA
        /// and the NOTCHECKED sign bit.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FHidden)]
        AMCLIENT_FEATURES_ALL = -2096037889,
    }
    
    /// <summary>
    /// <para>Enum  AMCLIENT_RESTRICTIONS</para>
    /// </summary>
    public enum AMCLIENT_RESTRICTIONS {
        
        /// <summary>
        /// RESTRICT_ALL is -1, with every bit set, so ANDing it with any other member returns that
        /// member.
        /// </summary>
        AMCLIENT_RESTRICT_ALL = -1,
        
        AMCLIENT_RESTRICT_CREATE = 1,
        
        AMCLIENT_RESTRICT_EDIT = 2,
        
        AMCLIENT_RESTRICT_DELETE = 4,
        
        AMCLIENT_RESTRICT_CHANGE = 8,
        
        AMCLIENT_RESTRICT_WORKAREA_ROLES = 256,
        
        AMCLIENT_RESTRICT_WORKAREA_INACTIVE = 512,
        
        /// <summary>
        /// COMMON_GROUP is the sign bit, apart from the action bits 1 to 8 and the WORKAREA bits
        /// 256 and 512.
        /// </summary>
        AMCLIENT_RESTRICT_COMMON_GROUP = -2147483648,
    }
    
    /// <summary>
    /// <para>Enum  AMCWFDLG_PRM_INDX</para>
    /// </summary>
    public enum AMCWFDLG_PRM_INDX {
        
        /// <summary>
        /// Indices run consecutively from 0 to 7.
        /// </summary>
        AMCWFDLG_PI_TYPE = 0,
        
        AMCWFDLG_PI_TODOPERS = 1,
        
        AMCWFDLG_PI_COMMENTS = 2,
        
        AMCWFDLG_PI_SRCSTATE = 3,
        
        AMCWFDLG_PI_TRGSTATE = 4,
        
        AMCWFDLG_PI_FLAGS = 5,
        
        AMCWFDLG_PI_USERLIST = 6,
        
        AMCWFDLG_PI_RECIPIENT = 7,
        
        /// <summary>
        /// MAXUNUSED is 8, one past the last index, so it equals the count of indices above and can
        /// size an array with one slot per index.
        /// </summary>
        AMCWFDLG_PI_MAXUNUSED = 8,
    }
    
    /// <summary>
    /// <para>Enum  AMCWFDLG_TYPES</para>
    /// </summary>
    public enum AMCWFDLG_TYPES {
        
        /// <summary>
        /// Kinds are numbered 1 to 10 with no zero member, so default(AMCWFDLG_TYPES), which is 0,
        /// matches none of them.
        /// </summary>
        AMCWFDLG_T_EXECTRANSITION = 1,
        
        AMCWFDLG_T_CHANGETODOPERS = 2,
        
        AMCWFDLG_T_CHANGEMANAGERS = 3,
        
        AMCWFDLG_T_REROUTE = 4,
        
        AMCWFDLG_T_NEWREVISION = 5,
        
        AMCWFDLG_T_EXECPRJTRANSITION = 6,
        
        AMCWFDLG_T_CHANGEPRJMANAGERS = 7,
        
        AMCWFDLG_T_SELECT_RECIPIENTS = 8,
        
        AMCWFDLG_T_REROUTEPRJ = 9,
        
        AMCWFDLG_T_SELECT_SUBSCRIBERS = 10,
    }
}
