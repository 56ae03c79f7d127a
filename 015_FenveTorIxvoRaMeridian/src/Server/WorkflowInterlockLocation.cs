/*
 * Interlock locations 0 to 2. The default, 0, is WFILOCK_LOCATION_PARENT_PROJECT.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowInterlockLocation
    {
        WFILOCK_LOCATION_PARENT_PROJECT = 0,
        WFILOCK_LOCATION_CURRENT_PROJECT = 1,
        WFILOCK_LOCATION_TOPMOST_PROJECT = 2
    }
}
