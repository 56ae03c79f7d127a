namespace FenveTor.Explorer.Common.BusinessObjects
{
  #region N/A


  #endregion

  /// <summary>
  /// Represents the status of a project copy 
  /// </summary>
  public enum ProjectCopyStatus
  {
    /// <summary>
    /// Represents an original document in a master area (the default value)
    /// </summary>
    IsMasterDocument = 0,

    /// <summary>
    /// Represents a project copy not assigned to a poject, (serving as stock)
    /// </summary>
    CopyInStock = 1,

    /// <summary>
    /// Represents an active project copy (not allowed to assign/checkout/checkin classifications)
    /// </summary>
    ActiveProjectCopy = 2,

    /// <summary>
    /// Represents a project copy which has been released to (merged in the corresponding) master area 
    /// (not allowed to assign/checkout/checkin classifications)
    /// </summary>
    ReleasedToMaster = 3,

    /// <summary>
    /// Represents an action which was requested, but is still waiting to be processed (not allowed to assign/checkout/checkin classifications)
    /// </summary>
    PendingAction = 4,

    /// <summary>
    /// A project copy that is no longer active.
    /// </summary>
    InactiveCopy = 5,

    /// <summary>
    /// A project copy whose project was given up.
    /// </summary>
    Abandoned = 6,

    /// <summary>
    /// The state of a copy has not changed since it was read.
    /// </summary>
    Unchanged = 7,

    /// <summary>
    /// A copy that has just been made from its master.
    /// </summary>
    InitiallyCopied = 8,

    // Other names used by the callers, with the value of the member they mean.
    Master = IsMasterDocument,
    NoCopy = IsMasterDocument,
    Active = ActiveProjectCopy,
    IsCopy = ActiveProjectCopy
  }

  /// <summary>
  /// Defines various extension methods for ProjectCopyStatus
  /// </summary>
  public static class ProjectCopyStatusExt
  {
    /// <summary>
    /// Every status except IsMasterDocument counts as a copy, including CopyInStock and
    /// PendingAction.
    /// </summary>
    public static bool IsProjectCopy(this ProjectCopyStatus status)
    {
      return (status != ProjectCopyStatus.IsMasterDocument);
    }


    /// <summary>
    /// Only ReleasedToMaster is true here, not PendingAction.
    /// </summary>
    public static bool IsReleasedToMaster(this ProjectCopyStatus status)
    {
      return (status == ProjectCopyStatus.ReleasedToMaster);
    }


    public static bool IsAssignedToProject(this ProjectCopyStatus status)
    {
      // Only ActiveProjectCopy counts as assigned; CopyInStock and ReleasedToMaster are not.
      return (status == ProjectCopyStatus.ActiveProjectCopy);
    }
  }
}
