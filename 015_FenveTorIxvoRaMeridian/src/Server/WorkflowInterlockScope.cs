/*
 * Interlock scopes 0 to 3. The default, 0, is WFINTERLOCK_LSCOPE_NA.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowInterlockScope
    {
        WFINTERLOCK_LSCOPE_NA = 0,
        WFINTERLOCK_LSCOPE_ALL = 1,
        WFINTERLOCK_LSCOPE_ANY = 2,
        WFINTERLOCK_LSCOPE_NONE = 3
    }
}
