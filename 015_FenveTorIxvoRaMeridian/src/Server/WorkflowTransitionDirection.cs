/*
 * Transition directions: 0 for outgoing and 1 for incoming.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowTransitionDirection
    {
        WFTDIR_OUTGOING = 0,
        WFTDIR_INCOMING = 1
    }
}
