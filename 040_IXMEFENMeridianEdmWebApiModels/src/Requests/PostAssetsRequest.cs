using System.ComponentModel.DataAnnotations;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	/// <summary>
	/// Assets is a field, not a property, so serializers and validators that read only properties
	/// may skip it.
	/// </summary>
	public class PostAssetRequest
    {
	    /// <summary>
	    /// Gets or sets the vault Id.
	    /// </summary>
	    /// <value>The vault Id.</value>
	    public string VaultId { get; set; }

	    /// <summary>
	    /// Gets or sets the folder path to create assets in.
	    /// </summary>
	    /// <value>The folder path.</value>
	    public string FolderPath { get; set; }

	    /// <summary>
	    /// Gets or sets the array of assets to be added or updated.
	    /// </summary>
	    /// <value>The assets.</value>
		public Asset[] Assets;
    }

    /// <summary>
    /// Each string property is capped at 250 characters; the first three are also required.
    /// </summary>
    public class Asset
    {
		[Required]
		[StringLength(250)]
		public string GlobalId { get; set; }

		[Required]
		[StringLength(250)]
		public string TagNumber { get; set; }

		[Required]
		[StringLength(250)]
		public string TagType { get; set; }

		[StringLength(250)]
		public string TagDescription { get; set; }

		[StringLength(250)]
		public string TagStatus { get; set; }

		[StringLength(250)]
		public string FunctionalLocation { get; set; }

		/// <summary>
		/// UpdateOnly is left out of Equals, so two assets differing only there compare equal.
		/// </summary>
		public bool UpdateOnly { get; set; }

		/// <summary>
		/// Equals is overridden without GetHashCode, so hashed collections may not treat equal
		/// assets as duplicates.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is Asset otherAsset))
			{
				return false;
			}

			bool areTagPropertiesEqual = TagNumber == otherAsset.TagNumber && 
							   TagType == otherAsset.TagType &&
							   TagDescription == otherAsset.TagDescription &&
							   TagStatus == otherAsset.TagStatus;

			bool areAssetPropertiesEqual = GlobalId == otherAsset.GlobalId &&
									   areTagPropertiesEqual &&
									   FunctionalLocation == otherAsset.FunctionalLocation;
		
			return areAssetPropertiesEqual;
		}
	}
}
