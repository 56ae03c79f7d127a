/*
 * Integer enums matching the COM STATFLAG and STGTY values. Members without an explicit value
 * count up by one from the previous member.
 */
using System.Security.Permissions;

namespace FenveTor.EnterpriseService.Dms.Meridian.Interop
{
    internal enum STATFLAG : int {
        STATFLAG_DEFAULT=0,
        STATFLAG_NONAME,
        STATFLAG_NOOPEN,
    }

    internal enum STGTY : int {
        STGTY_STORAGE=1,
        STGTY_STREAM,
        STGTY_LOCKBYTES,
        STGTY_PROPERTY
    }
}
