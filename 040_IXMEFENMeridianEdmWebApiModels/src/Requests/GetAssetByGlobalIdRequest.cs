/*
 * Request body that names one asset by its global id within a vault.
 */
namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	public class GetAssetByGlobalIdRequest
	{

		public string GlobalId { get; set; }

		public string VaultId { get; set; }
	}
}
