/*
 * Wraps asynchronous web API calls that sync and delete documents and assets and fetch assets and
 * their relations.
 */
using System;
using System.Threading.Tasks;
using Platform.Web.Api.Client.Models.Requests;
using Platform.Web.Api.Client.Models.Responses;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    public interface IPlatformWebApiProvider
    {
        Task SyncDocumentsAsync(PostDocumentImportRequest request);
        Task DeleteDocumentsAsync(PostDocumentDeleteRequest request);
        /// <summary>
        /// Unlike the other calls, this one takes no request, so it cannot name which assets to
        /// delete.
        /// </summary>
        Task DeleteAssetsAsync();
        Task SyncAssetsAsync(PostAssetChangesRequest request);
        Task<GetAssetsResponse> GetAssetsAsync(GetAssetsRequest request);
        Task<GetAssetRelationsResponse> GetAssetRelationsAsync(Guid assetId, GetAssetRelationsRequest request);
    }
}
