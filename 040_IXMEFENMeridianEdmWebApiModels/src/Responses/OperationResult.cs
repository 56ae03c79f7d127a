namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// Represents result of an operation on a collection of items.
	/// </summary>
	/// <typeparam name="T">Type of processed item in the collection.</typeparam>
	public class OperationResult<T>
	{
		/// <summary>
		/// Gets or sets the item the action is applied to.
		/// </summary>
		/// <value>The item.</value>
		public T Item { get; set; }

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

	//Denotes type of a processing result
	public enum ActionType
	{
		/// <summary>
		/// Item was insert in the collection (created)
		/// </summary>
		Inserted = 0,
		/// <summary>
		/// Item was removed from the collection (deleted)
		/// </summary>
		Removed = 1,
		/// <summary>
		/// Item was ignored
		/// </summary>
		Ignored = 2,
		/// <summary>
		/// Item processing has failed
		/// </summary>
		Failed = 3,
		// Names the EDM domain (034) uses.
		Created = Inserted,
		Unchanged = Ignored,
	}
}
