namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowStateKind
    {
        /// <summary>
        /// INTERMEDIATE is 0, so an unset value reads as intermediate rather than begin.
        /// </summary>
        WFSTT_INTERMEDIATE_STATE = 0,
        WFSTT_BEGIN_STATE = 1,
        WFSTT_END_STATE = 2,
        // Names the EDM domain (034) uses.
        InitialState = WFSTT_BEGIN_STATE,
        CompletedState = WFSTT_END_STATE,
        // Names the vault module (009) uses.
        Initial = WFSTT_BEGIN_STATE,
    }
}
