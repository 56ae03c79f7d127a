/*
 * Integer codes shared with COM; ShowOnError returns AMMBB and takes EBBS as its last argument.
 */
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Interop.AMUI
{
    public enum EBBS
    {
        EBBS_OKCancel = 0,
        /// <summary>
        /// Values are explicit and out of order; the number, not the position, crosses to COM.
        /// </summary>
        EBBS_CancelOnly = 2,
        EBBS_OKOnly = 1,
        EBBS_Batch = 3
    }

    public enum AMMBB
    {
        AMMBB_Error = 0,
        AMMBB_OK = 1,
        AMMBB_OKtoAll = 2,
        AMMBB_Cancel = 3,
        AMMBB_Yes = 4,
        AMMBB_YestoAll = 5,
        AMMBB_No = 6,
        AMMBB_NotoAll = 7
    }
    
    public enum AMIMGCTL_EVENTDISPIDS
    {
        AMIMGCTL_EDID_ONDBLCLC = 1
    }
}
