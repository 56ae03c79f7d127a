/*
 * Workflow access kinds numbered implicitly 0 to 2. 0 is WFACCESS_TYPE_DECISION.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowAccessKind
    {
        WFACCESS_TYPE_DECISION = 0,
        WFACCESS_TYPE_EDIT,
        WFACCESS_TYPE_REVIEW
    }
}
