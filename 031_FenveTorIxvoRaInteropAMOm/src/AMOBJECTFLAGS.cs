/*
 * Defines object state flags as distinct single-bit values, so several combine in one integer; for
 * example AMOF_READONLY | AMOF_LOCKED gives 5.
 */
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
    [Guid("67CB6CAD-B4AD-11D0-A75C-002018345407")]
    public enum AMOBJECTFLAGS
    {
        AMOF_READONLY = 1,
        AMOF_FROZEN = 2,
        AMOF_LOCKED = 4,
        AMOF_HISTORY = 8,
        AMOF_USEWV = 16,
        AMOF_DELETED = 32,
        AMOF_INCURRENTCONTEXT = 64,
        AMOF_ONWORKLIST = 128,
        AMOF_LINKOBJECT = 256,
        AMOF_LINKPARENTCTX = 512,
    }
}
