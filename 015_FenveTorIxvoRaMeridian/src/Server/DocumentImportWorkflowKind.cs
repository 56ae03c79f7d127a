/*
 * Import workflow choices stored as plain integers from 0 to 3.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum DocumentImportWorkflowKind
    {
        ONIMP_CREATE_WORKINGCOPY = 0,
        ONIMP_SUBMIT_WORKINGCOPY = 1,
        /// <summary>
        /// This has value 0, the same as ONIMP_CREATE_WORKINGCOPY, so a stored 0 matches either
        /// name.
        /// </summary>
        ONIMP_SET_UNDER_QUICK_CHANGE = 0,
        ONIMP_SET_UNCHANGED = 2,
        ONIMP_SET_UNDERCHANGE = 3
    }
}
