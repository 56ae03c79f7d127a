namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowKind
    {
        WF_TYPE_SDWF = 0,
        WF_TYPE_CDWF = 1,
        // Names the meridian proxy (016) uses.
        wfUnknown = -1,
        wfSimple = WF_TYPE_SDWF,
    }
}
