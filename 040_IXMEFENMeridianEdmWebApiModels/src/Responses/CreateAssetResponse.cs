namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// Represents a result of an asset upsert operation.
	/// </summary>
	public class CreateAssetResponse
	{
		/// <summary>
		/// Gets or sets the creation status.
		/// </summary>
		/// <value>The status.</value>
		public CreationStatus Status { get; set; }

		/// <summary>
		/// Gets or sets the Global Id of the upserted asset.
		/// </summary>
		/// <value>The global identifier.</value>
		public string GlobalId { get; set; }
	}

	/// <summary>
	/// Describes asset upsert statuses.
	/// </summary>
	public enum CreationStatus
	{
		/// <summary>
		/// Asset was created or updated
		/// </summary>
		Upserted = 0,
		/// <summary>
		/// Asset was ignored (no modification needed)
		/// </summary>
		Ignored = 1,
		/// <summary>
		/// Asset cannot be found in the specified vault
		/// </summary>
		NotFound = 2,
		// Names the EDM domain (034) uses.
		Created = Upserted,
		NoChange = Ignored,
		DoesntExist = NotFound,
	}
}
