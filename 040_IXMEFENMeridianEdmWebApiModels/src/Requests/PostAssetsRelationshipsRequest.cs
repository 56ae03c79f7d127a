namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	/// <summary>
	/// Each entry links one asset to many related assets, all within VaultId.
	/// </summary>
	public class PostAssetsRelationshipsRequest
	{
		/// <summary>
		/// Gets or sets the vault Id.
		/// </summary>
		/// <value>The vault Id.</value>
		public string VaultId { get; set; }

		/// <summary>
		/// Gets or sets the asset relationships.
		/// </summary>
		/// <value>The asset relationships.</value>
		public AssetRelationships[] AssetRelationships { get; set; }
	}

	/// <summary>
	/// Every id in RelatedAssetsGlobalIds becomes a relationship with AssetGlobalId as source.
	/// </summary>
	public class AssetRelationships
	{
		/// <summary>
		/// Gets or sets the asset global Id.
		/// </summary>
		/// <value>The asset global Id.</value>
		public string AssetGlobalId { get; set; }

		/// <summary>
		/// Gets or sets the related assets global Id.
		/// </summary>
		/// <value>The global ids of the related assets.</value>
		public string[] RelatedAssetsGlobalIds { get; set; }
	}
}
