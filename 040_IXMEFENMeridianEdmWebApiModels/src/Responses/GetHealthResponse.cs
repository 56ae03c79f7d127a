namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// Status and version are both free text.
	/// </summary>
	public class GetHealthResponse
	{
		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		public string Status { get; set; }
		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		/// <value>The version.</value>
		public string Version { get; set; }
	}
}
