/*
 * Workflow definition kinds. The AVWDF_ names take 0 to 2, and the two wfdk names take 3 and 4.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowDefKind
    {
        AVWDF_FOR_EXISTING_DOCUMENTS = 0,
        AVWDF_FOR_NEW_DOCUMENTS = 1,
        AVWDF_FOR_IMPORT = 2,
        // Names the meridian proxy (016) uses.
        wfdkSimpleWorkflow = 3,
        wfdkCustomWorkflow = 4,
    }
}
