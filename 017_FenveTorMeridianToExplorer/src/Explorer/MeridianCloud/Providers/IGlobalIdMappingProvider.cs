/*
 * Records document and asset IDs against external IDs with an update tick count, and looks up the
 * external ID for either kind.
 */
namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    public interface IGlobalIdMappingProvider
    {
        void AddDocument(System.Guid documentId, string externalId, long ftUpdatedTicks);

        void AddAsset(System.Guid documentId, string externalId, long ftUpdatedTicks);

        string GetDocumentExternalIdFromAmObjectId(System.Guid documentId);

        string GetAssetExternalIdFromAmObjectId(System.Guid documentId);
    }
}
