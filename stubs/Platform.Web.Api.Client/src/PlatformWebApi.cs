// Stand-in for Platform.Web.Api.Client, the REST client of the company's cloud platform (not public): the platform kept in memory, per tenant token and address.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Platform.Web.Api.Client.Interfaces;
using Platform.Web.Api.Client.Models;
using Platform.Web.Api.Client.Models.Requests;
using Platform.Web.Api.Client.Models.Responses;

namespace Platform.Web.Api.Client.Interfaces
{
    public interface IPlatformWebApi
    {
        Task SyncDocumentsAsync(PostDocumentImportRequest request, string authToken);
        Task DeleteDocumentsByExternalIdsAsync(PostDocumentDeleteRequest request, string authToken);
        Task SyncAssetsAsync(PostAssetChangesRequest request, string authToken);
        Task<GetAssetsResponse> GetAssetsAsync(GetAssetsRequest request, string authToken);
        Task<GetAssetRelationsResponse> GetAssetRelationsAsync(Guid assetId, GetAssetRelationsRequest request, string authToken);
        Task DeleteAssetsAsync(string authToken);
    }
}

namespace Platform.Web.Api.Client
{
    /// <summary>
    /// Keeps the documents and assets sent to a platform address, by tenant token, in memory.
    /// </summary>
    public class PlatformWebApi : IPlatformWebApi
    {
        private class Tenant
        {
            public readonly Dictionary<string, DocumentItem> Documents = new Dictionary<string, DocumentItem>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<string, PostAssetChangesRequest.AssetItem> Assets = new Dictionary<string, PostAssetChangesRequest.AssetItem>(StringComparer.OrdinalIgnoreCase);
        }

        private static readonly ConcurrentDictionary<string, Tenant> Tenants = new ConcurrentDictionary<string, Tenant>();

        /// <summary>Setting (appSettings) for the platform address when the tenant names none; this machine by default.</summary>
        public const string AddressSetting = "PlatformWebApiUrl";

        public PlatformWebApi(string baseUrl)
        {
            if (string.IsNullOrWhiteSpace(baseUrl))
            {
                baseUrl = System.Configuration.ConfigurationManager.AppSettings[AddressSetting] ?? "http://127.0.0.1/";
            }
            if (!Uri.TryCreate(baseUrl, UriKind.Absolute, out var uri))
            {
                throw new ArgumentException("Invalid platform address: " + baseUrl, nameof(baseUrl));
            }
            BaseUrl = uri;
        }

        public Uri BaseUrl { get; }

        private Tenant GetTenant(string authToken)
        {
            if (string.IsNullOrEmpty(authToken))
            {
                throw new UnauthorizedAccessException("No access token.");
            }
            return Tenants.GetOrAdd(BaseUrl.AbsoluteUri + "|" + authToken, _ => new Tenant());
        }

        public Task SyncDocumentsAsync(PostDocumentImportRequest request, string authToken)
        {
            var tenant = GetTenant(authToken);
            lock (tenant)
            {
                foreach (var document in request.Documents ?? new List<DocumentItem>())
                {
                    tenant.Documents[document.ExternalId] = document;
                }
            }
            return Task.CompletedTask;
        }

        public Task DeleteDocumentsByExternalIdsAsync(PostDocumentDeleteRequest request, string authToken)
        {
            var tenant = GetTenant(authToken);
            lock (tenant)
            {
                (request.ExternalIds ?? new List<string>()).ForEach(id => tenant.Documents.Remove(id));
            }
            return Task.CompletedTask;
        }

        public Task SyncAssetsAsync(PostAssetChangesRequest request, string authToken)
        {
            var tenant = GetTenant(authToken);
            lock (tenant)
            {
                foreach (var asset in request.Assets ?? new List<PostAssetChangesRequest.AssetItem>())
                {
                    if (asset.ChangeType == PostAssetChangesRequest.ChangeType.Delete)
                        tenant.Assets.Remove(asset.ExternalId);
                    else
                        tenant.Assets[asset.ExternalId] = asset;
                }
            }
            return Task.CompletedTask;
        }

        public Task<GetAssetsResponse> GetAssetsAsync(GetAssetsRequest request, string authToken)
        {
            var tenant = GetTenant(authToken);
            lock (tenant)
            {
                var all = tenant.Assets.Values.ToList();
                var size = request.PageSize > 0 ? request.PageSize : all.Count;
                return Task.FromResult(new GetAssetsResponse
                {
                    TotalItems = all.Count,
                    Items = all.Skip(Math.Max(0, request.PageNumber) * size).Take(size).ToList(),
                });
            }
        }

        public Task<GetAssetRelationsResponse> GetAssetRelationsAsync(Guid assetId, GetAssetRelationsRequest request, string authToken)
        {
            var tenant = GetTenant(authToken);
            lock (tenant)
            {
                tenant.Assets.TryGetValue(assetId.ToString("D"), out var asset);
                var all = asset?.AssetRelations ?? new List<PostAssetChangesRequest.AssetRelationItem>();
                var size = request.PageSize > 0 ? request.PageSize : all.Count;
                return Task.FromResult(new GetAssetRelationsResponse
                {
                    TotalItems = all.Count,
                    Items = all.Skip(Math.Max(0, request.PageNumber) * size).Take(size).ToList(),
                });
            }
        }

        public Task DeleteAssetsAsync(string authToken)
        {
            var tenant = GetTenant(authToken);
            lock (tenant)
            {
                tenant.Assets.Clear();
            }
            return Task.CompletedTask;
        }
    }
}
