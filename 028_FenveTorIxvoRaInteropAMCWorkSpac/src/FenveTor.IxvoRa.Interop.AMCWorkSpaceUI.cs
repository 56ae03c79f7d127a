/*
 * Defines integer option values, each a distinct single bit, so callers can combine several with
 * bitwise OR and test each one with AND.
 */
namespace FenveTor.IxvoRa.Interop.AMCWorkSpaceUI
{

    public enum _AMCOFDLG_FLAGS
    {

        AMCOFDLG_OPEN = 0x1,

        AMCOFDLG_SAVEAS = 0x2,

        AMCOFDLG_ALLOW_OTHER_VAULT = 0x100,

        AMCOFDLG_ALLOW_OTHER_WP = 0x200,

        AMCOFDLG_SHOW_LOCKED = 0x800,

        AMCOFDLG_NO_CREATEFILE = 0x1000,

        AMCOFDLG_EXPLORER_PREF_INWA = 0x2000,

        AMCOFDLG_DONTCREATE_WC = 0x4000,

        AMCOFDLG_RESULTS_ISVALID = 0x8000,

        AMCOFDLG_RESULTS_OVERLOADED = 0x10000,

        AMCOFDLG_RESULTS_CANCELED = 0x20000,

        AMCOFDLG_RESULTS_NEWCREATED = 0x40000,

        AMCOFDLG_DONT_SWITCH_TO_ORIGINAL = 0x80000,

        AMCOFDLG_RESULTS_SUBSCRIBED = 0x100000,

        AMCOFDLG_MULTISELECTION = 0x200000,

        /// <summary>
        /// 0x80000000 exceeds int.MaxValue, so the unchecked cast wraps it to -2147483648, which
        /// keeps only the top bit set.
        /// </summary>
        AMCOFDLG_SHOW_UPDATE = unchecked((int)(0x80000000)),
    }
}
