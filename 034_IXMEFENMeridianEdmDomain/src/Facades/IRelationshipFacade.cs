using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    /// <summary>
    /// Links asset documents to their related assets in a vault.
    /// </summary>
    public interface IRelationshipFacade
    {
        CreateRelationshipsResponse CreateRelationships(AssetRelationships[] assetRelationships, string tagNumberPropertyName, string vaultId);
    }
}
