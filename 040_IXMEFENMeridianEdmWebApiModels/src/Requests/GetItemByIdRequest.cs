namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	/// <summary>
	/// Fields narrows the properties returned; null leaves the choice to the service.
	/// </summary>
	public class GetItemByIdRequest
	{
		/// <summary>
		/// Gets or sets the view identifier.
		/// </summary>
		/// <value>The view identifier.</value>
		public string ViewId { get; set; }

		/// <summary>
		/// Gets or sets the fields.
		/// </summary>
		/// <value>The fields.</value>
		public string[] Fields { get; set; }
	}
}
