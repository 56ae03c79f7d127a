namespace FenveTor.EnterpriseService.Data.Publishing
{
    /// <summary>
    /// Batch commit kind.
    /// </summary>
    public enum BatchCommitKind
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is not a member.
        /// </summary>
        Always = 1,
        AllUnique,
        AnyUnique,
        AnyOther
    }
}
