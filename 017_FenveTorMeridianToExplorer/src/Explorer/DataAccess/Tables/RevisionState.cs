using FenveTor.Explorer.Common.BusinessObjects;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    /// <summary>
    /// Project copy state written to the Explorer items (the ProjectCopyState column); the values
    /// are those of the Explorer's ProjectCopyStatus.
    /// </summary>
    public enum RevisionState
    {
        Master = ProjectCopyStatus.IsMasterDocument,
        ProjectCopy = ProjectCopyStatus.ActiveProjectCopy,
    }
}
