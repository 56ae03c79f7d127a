/*
 * Interlock sources 0 to 2. The default, 0, is WFINTERLOCK_SOURCEO_SELF.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowInterlockSource
    {
        WFINTERLOCK_SOURCEO_SELF = 0,
        WFINTERLOCK_SOURCEO_SUBPROJECTS = 1,
        WFINTERLOCK_SOURCEO_PROJECT_DOCUMENTS = 2
    }
}
