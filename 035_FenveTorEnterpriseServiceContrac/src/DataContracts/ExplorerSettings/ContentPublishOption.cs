namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings
{
    /// <summary>
    /// Content synchronization options on application level
    /// </summary>
    /// <remarks>
    /// Options to handle NNC documents
    /// </remarks>
    public enum ContentPublishOption
    {
        /// <summary>
        /// The values are not powers of two in order, 0, 1, 2 then 4; value 3 is undefined.
        /// </summary>
        CopyContentFileToTarget = 0,   //default, latest approved/released master only from Source
        UseContentFileFromSource = 1,  //full document as refrence and hence no copy as well
        //NNC
        CopyRenditionOnlyToTarget = 2,
        UseRenditionOnlyFromSource = 4,
        // Names the vault module (009) uses.
        None = CopyContentFileToTarget,
        LinksOnly = UseContentFileFromSource,
        RenditionReferenceOnly = UseRenditionOnlyFromSource,
        StreamReferenceOnly = 8,
    }
}
