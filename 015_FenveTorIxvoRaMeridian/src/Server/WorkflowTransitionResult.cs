/*
 * Transition outcomes 0 to 2, matching SWorkflowTransitionResult numerically member by member.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowTransitionResult
    {
        WF_RESULT_NEXT_STATE = 0,
        WF_RESULT_CONSENSUS_PENDING = 1,
        WF_RESULT_CONSENSUS_REACHED = 2
    }
}
