namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings
{
    /// <summary>
    /// Synchronization preference for revisions
    /// </summary>
    public enum RevisionPublishOption
    {
        ///<summary>
        /// Synchronized all released revisions of document even not visible in Explorer; default
        ///</summary>
        SynchronizeAllReleased = 0, 	

        ///<summary>
        /// Synchronized latest released revision of document only
        ///</summary>
        SynchronizeLatestReleased = 1, 	

        ///<summary>
        /// Document itself will not be synchronized, only synchronized of document reference will happen
        /// Explorer will come to know about document existance with its all revision when project synchronizes but
        /// in surrogate database document itself will not be synchronized.
        ///</summary>
        ExcludeFromSynchronization = 2, //Synchronized only document reference

        ///<summary>
        /// Synchronized all revisions of a given document even incomplete revision or pricture view/to be released ones.
        ///</summary>
        SynchronizeAllRevisions = 3, 	

        ///<summary>
        /// Synchronized only the current revision of the document
        ///</summary>
        SynchronizeCurrentRevision = 4,
        // Names the vault module (009) uses.
        None = ExcludeFromSynchronization,
        CurrentOnly = SynchronizeCurrentRevision,
        CurrentDraft = 5,
        ChangesIncludingDraft = 6,
        ChangesMissingDraft = 7,
    }
}
