/*
 * Manager choice. 0 is WFMANOPT_CURRENT_USER and 1 is WFMANOPT_CLIENT_SPECIFY_MANAGER.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowManagerOption
    {
        WFMANOPT_CURRENT_USER = 0,
        WFMANOPT_CLIENT_SPECIFY_MANAGER = 1
    }
}
