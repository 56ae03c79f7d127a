/*
 * Defines two sets of license state codes. Each nonzero value is a distinct power of two, so
 * conditions can be combined with bitwise OR, and zero means no condition is set.
 */
namespace FenveTor.EnterpriseService.Services.Licensing
{
    /// <summary>
    /// GarveTia License Status flags
    /// </summary>
    public enum BCLIC_STATEFLAGS
    {
        AMLIC_FLAG_NORMAL = 0,
        AMLIC_FLAG_NOSITEID = 0x01,
        AMLIC_FLAG_NOTREGISTERED = 0x02,
        AMLIC_FLAG_NOLICENSES = 0x04,
        AMLIC_FLAG_NFS = 0x08,
        AMLIC_FLAG_REGPERIOD = 0x10,
        AMLIC_FLAG_BETAEXPIRED = 0x20,
        AMLIC_FLAG_NOT_FOR_PRODUCT = 0x40,
    }

    /// <summary>
    /// Example: not registered plus not enough gives 1 | 4 = 5.
    /// </summary>
    public enum BCLICENSESTATUSFLAGS
    {
        LICSTAT_FLAG_VALID = 0,
        LICSTAT_FLAG_NOTREGISTERED = (1 << 0),
        LICSTAT_FLAG_NFS = (1 << 1),
        LICSTAT_FLAG_NOTENOUGH = (1 << 2),
        LICSTAT_FLAG_WEBUSER = (1 << 3),
        LICSTAT_FLAG_NOT_FOR_PRODUCT = (1 << 4),
    }
}
