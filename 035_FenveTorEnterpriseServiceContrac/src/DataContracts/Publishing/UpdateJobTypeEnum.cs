namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// Classifies the updating operations for different kind of post-processing operations (after publishing)
    /// </summary>
    public enum UpdateJobTypeEnum
    {
        /// <summary>
        /// Update source (document) to its target (published item)
        /// </summary>
        UpdateTbFromDoc = 0x0001,
        /// <summary>
        /// Update target (published item) to its source (document). 
        /// </summary>
        UpdateTbToDoc = 0x0002,
        /// <summary>
        /// Update document references
        /// </summary>
        UpdateReferences = 0x0003,
    }
}
