/*
 * Adapts the platform web API client for the sync code. Each method forwards its request unchanged
 * and attaches the auth token, which it reads from the tenant-detail provider at the moment of the
 * call. Responses come back as returned, and exceptions from the client propagate to the caller.
 */
using System;
using System.Threading.Tasks;
using FenveTor.EnterpriseService.Contracts.Dms;
using Platform.Web.Api.Client;
using Platform.Web.Api.Client.Interfaces;
using Platform.Web.Api.Client.Models.Requests;
using Platform.Web.Api.Client.Models.Responses;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    internal class PlatformWebApiProvider : IPlatformWebApiProvider
    {
        private readonly IPlatformWebApi _platformWebApi;
        /// <summary>
        /// Only the AuthToken is read from this provider, and it is read once per API call.
        /// </summary>
        private readonly ITenantDetailProvider _tenantDetails;

        public PlatformWebApiProvider(string platformWebApiUrl, ITenantDetailProvider tenantDetails)
        {
            _tenantDetails = tenantDetails;
            // One client is built per provider from the configured URL and reused for every call.
            _platformWebApi = new PlatformWebApi(platformWebApiUrl);
        }

        public async Task SyncDocumentsAsync(PostDocumentImportRequest request)
        {
            await _platformWebApi.SyncDocumentsAsync(request, _tenantDetails.AuthToken);
        }

        public async Task DeleteDocumentsAsync(PostDocumentDeleteRequest request)
        {
            await _platformWebApi.DeleteDocumentsByExternalIdsAsync(request, _tenantDetails.AuthToken);
        }

        public async Task SyncAssetsAsync(PostAssetChangesRequest request)
        {
            await _platformWebApi.SyncAssetsAsync(request, _tenantDetails.AuthToken);
        }

        public async Task<GetAssetsResponse> GetAssetsAsync(GetAssetsRequest request)
        {
            return await _platformWebApi.GetAssetsAsync(request, _tenantDetails.AuthToken);
        }

        public async Task<GetAssetRelationsResponse> GetAssetRelationsAsync(Guid assetId, GetAssetRelationsRequest request)
        {
            return await _platformWebApi.GetAssetRelationsAsync(assetId, request, _tenantDetails.AuthToken);
        }

        /// <summary>
        /// No request object is passed here; only the auth token identifies the tenant.
        /// </summary>
        public async Task DeleteAssetsAsync()
        {
            await _platformWebApi.DeleteAssetsAsync(_tenantDetails.AuthToken);
        }
    }
}
