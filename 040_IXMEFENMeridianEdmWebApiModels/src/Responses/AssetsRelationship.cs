namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// A relationship links a source asset to a destination asset; each side is named both by
	/// global id and by tag number.
	/// </summary>
	public class AssetsRelationship
	{
		/// <summary>
		/// Gets or sets the globalId of the source asset.
		/// </summary>
		/// <value>The source global identifier.</value>
		public string SourceAssetGlobalId { get; set; }

		/// <summary>
		/// Gets or sets the tag number of the source asset.
		/// </summary>
		/// <value>The source tag number.</value>
		public string SourceAssetTagNumber { get; set; }

		/// <summary>
		/// Gets or sets the globalId of the destination asset.
		/// </summary>
		/// <value>The destination globalId.</value>
		public string DestinationAssetGlobalId { get; set; }

		/// <summary>
		/// Gets or sets the tag number of the destination asset.
		/// </summary>
		/// <value>The destination tag number.</value>
		public string DestinationAssetTagNumber { get; set; }
	}
}
