/*
 * Transition outcomes numbered implicitly 0, 1 and 2. These are the same numbers as
 * WorkflowTransitionResult, member by member.
 */
namespace FenveTor.IxvoRa.Meridian.Scripting
{
    public enum SWorkflowTransitionResult
    {
        AS_WFTR_NEXT_STATE,
        AS_WFTR_CONSENSUS_PENDING,
        AS_WFTR_CONSENSUS_REACHED
    }
}
