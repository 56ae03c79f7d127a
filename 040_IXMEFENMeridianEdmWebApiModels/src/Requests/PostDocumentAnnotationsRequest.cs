namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	/// <summary>
	/// Annotations are sent as one opaque string.
	/// </summary>
	public class PostDocumentAnnotationsRequest
	{
		/// <summary>
		/// Gets or sets the document annotations.
		/// </summary>
		/// <value>The document annotations.</value>
		public string Data { get; set; }
	}
}
