namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowStateKind
    {
        WFSTT_INTERMEDIATE_STATE = 0,
        WFSTT_BEGIN_STATE = 1,
        WFSTT_END_STATE = 2
    }
}
