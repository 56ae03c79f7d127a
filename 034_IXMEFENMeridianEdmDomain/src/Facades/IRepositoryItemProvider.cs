using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    /// <summary>
    /// Finds repository items of the Explorer by id.
    /// </summary>
    public interface IRepositoryItemProvider
    {
        GetItemResponse GetItemById(string id, BusinessObjectCategory category, string[] fields = null);

        string GetMeridianIdentifier(string id, BusinessObjectCategory category);
    }
}
