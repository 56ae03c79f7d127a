namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// The outcome of one relationship attempt; ActionType uses the shared enum, where Removed has
	/// no use here.
	/// </summary>
	public class CreateRelationshipResponse
	{
		/// <summary>
		/// Gets or sets the processed relationship.
		/// </summary>
		/// <value>The relationship.</value>
		public AssetsRelationship ProcessedRelationship { get; set; }

		/// <summary>
		/// Gets or sets the type of the action.
		/// </summary>
		/// <value>The type of the action.</value>
		public ActionType ActionType { get; set; }

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>The message.</value>
		public string Message { get; set; }
	}
}
