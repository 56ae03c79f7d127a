/*
 * Revision number source. 0 is WFRNO_USE_DOCUMENT_TYPE and 1 is
 * WFRNO_CLIENT_SPECIFY_REVISIONNUMBER.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowVersioningKind
    {
        WFRNO_USE_DOCUMENT_TYPE = 0,
        WFRNO_CLIENT_SPECIFY_REVISIONNUMBER = 1
    }
}
