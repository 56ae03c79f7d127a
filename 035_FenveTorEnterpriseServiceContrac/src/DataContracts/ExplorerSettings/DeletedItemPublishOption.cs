namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings
{
    /// <summary>
    /// How publish should handle deletion of items considering synchronization.
    /// </summary>
    public enum DeletedItemPublishOption
    {
        /// <summary>
        /// Delete the item on target when the item is deleted from source.
        /// </summary>
        DeleteWithSource = 0, 

        /// <summary>
        /// Keep the item in target even after the item is deleted in source.
        /// </summary>
        KeepAfterDeletionOfSource = 1,
        // Names the vault module (009) uses.
        MarkAsDeleted = 2,
        ArchiveData = 3,
        // Names the DMS Explorer module (008) uses.
        DeleteOnTarget = DeleteWithSource,
    }
}
