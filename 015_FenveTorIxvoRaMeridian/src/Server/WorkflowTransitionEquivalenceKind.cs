/*
 * Transition equivalence rules 0 to 3. The default, 0, is WFTRANSEQ_NEVER.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowTransitionEquivalenceKind
    {
        WFTRANSEQ_NEVER = 0,
        WFTRANSEQ_TARGET_STATE = 1,
        WFTRANSEQ_SAME_EQ_TAG = 2,
        WFTRANSEQ_SOURCE_STATE = 3
    }
}
