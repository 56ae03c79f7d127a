/*
 * Workflow condition scopes numbered 0 to 6.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkflowConditionScope
    {
        WFCSCP_NEVER = 0,
        WFCSCP_CURRENT_DOCUMENT = 1,
        WFCSCP_ALL_DOCUMENTS = 2,
        WFCSCP_ANY_DOCUMENT = 3,
        WFCSCP_CURRENT_WORKPACKAGE = 4,
        WFCSCP_ALL_WORKPACKAGES = 5,
        WFCSCP_ANY_WORKPACKAGE = 6,
        /// <summary>
        /// This equals WFCSCP_CURRENT_WORKPACKAGE (4). A switch cannot list both as case labels,
        /// and a stored 4 matches either name.
        /// </summary>
        WFCSCP_CURRENT_PROJECT = 4
    }
}
