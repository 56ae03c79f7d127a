using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    /// <summary>
    /// Creates and finds asset (tag object) documents in a vault.
    /// </summary>
    public interface IAssetFacade
    {
        CreateAssetResponse CreateAsset(Asset asset, string vaultId, string folderPath, string tagNumberPropertyName);

        Asset GetAssetByGlobalId(string globalId, string vaultId, string tagNumberPropertyName);

        Asset GetAssetByPath(string path, string vaultId, string tagNumberPropertyName);
    }
}
