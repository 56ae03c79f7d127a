using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// Each submitted asset lands in exactly one list: Upserted, Failed, Ignored or NotFound,
	/// matching CreationStatus plus a failure case.
	/// </summary>
	public class PostAssetResponse
	{
		/// <summary>
		/// Gets or sets the list of asset globalIds which have been successfully upserted.
		/// </summary>
		/// <value>The upserted.</value>
		public List<string> Upserted { get; set; }
		/// <summary>
		/// Gets or sets the failed with errors.
		/// </summary>
		/// <value>The failed with errors.</value>
		public List<InvalidAsset> Failed { get; set; }
		/// <summary>
		/// Gets or sets the list of asset globalIds which have been ignored.
		/// </summary>
		/// <value>The ignored.</value>
		public List<string> Ignored { get; set; }
		/// <summary>
		/// Gets or sets the list of asset globalIds which are not present in the vault.
		/// </summary>
		/// <value>The not found.</value>
		public List<string> NotFound { get; set; }
	}
}
