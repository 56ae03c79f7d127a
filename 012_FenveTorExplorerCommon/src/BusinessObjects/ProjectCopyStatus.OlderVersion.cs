namespace FenveTor.Explorer.Common.BusinessObjects
{
    /// <summary>
    /// Represents the status of a project copy.
    /// </summary>
    public enum ProjectCopyStatus
    {
        /// <summary>
        /// An active copy with no other copy in any stage in the workflow.
        /// </summary>
        None,

        /// <summary>
        /// An active copy which has other versions but not released to master.
        /// </summary>
        ActiveProjectCopy,

        /// <summary>
        /// Indicates that one of the project copies had been released to master.
        /// </summary>
        ReleasedToMaster
    }
}
