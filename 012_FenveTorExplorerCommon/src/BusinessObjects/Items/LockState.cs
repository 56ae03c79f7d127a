namespace FenveTor.Explorer.Common.BusinessObjects.Items
{
    /// <summary>
    /// Defines subset of states of a locked item.
    /// </summary>
    public enum LockState
    {
        /// <summary>
        /// Indicates that an item is not checked out.
        /// </summary>
        NoLock,

        /// <summary>
        /// Indicates that an item is checked out to the browsing client.
        /// </summary>
        Local,

        /// <summary>
        /// Indicates that an item is checked out to a different client other then the browsing client.
        /// </summary>
        NonLocal,

        /// <summary>
        /// Indicates that an item is associate with an active briefcase in the current client workstation.
        /// </summary>
        Briefcase,

        /// <summary>
        /// Indicates that an item is checked out to the GCF.
        /// </summary>
        Gcf,

        /// <summary>
        /// Indicates that an item is part of a project.
        /// </summary>
        Project,

        /// <summary>
        /// Indicates that an item is deemed as rendition in a project or briefcase.
        /// </summary>
        Rendition,

        /// <summary>
        /// Indicates that an item is deemed as master in a project or briefcase.
        /// </summary>
        Master,
        // Names used by 014 (lock styles).
        Default = Local,
        ReadOnly,
        // Name the web application's grid data (014 ExplorerData) uses.
        Unlocked = NoLock,
    }
}
