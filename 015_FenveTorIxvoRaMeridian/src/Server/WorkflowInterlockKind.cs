/*
 * Interlock kinds: 0 for project and 1 for document.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowInterlockKind
    {
        WFINTERLOCK_TYPE_PROJECT = 0,
        WFINTERLOCK_TYPE_DOCUMENT = 1
    }
}
