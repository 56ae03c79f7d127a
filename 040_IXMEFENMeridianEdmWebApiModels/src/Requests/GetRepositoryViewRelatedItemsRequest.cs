namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	/// <summary>
	/// Field sits on the request itself, not inside FilterRequest as in the other item requests.
	/// </summary>
	public class GetRepositoryViewRelatedItemsRequest
	{
		/// <summary>
		/// Gets or sets the page.
		/// </summary>
		/// <value>The page.</value>
		public PageRequest Page { get; set; }
		/// <summary>
		/// Gets or sets the sort.
		/// </summary>
		/// <value>The sort.</value>
		public string Sort { get; set; }
		/// <summary>
		/// Gets or sets the filter.
		/// </summary>
		/// <value>The filter.</value>
		public FilterRequest Filter { get; set; }
		/// <summary>
		/// Gets or sets the field.
		/// </summary>
		/// <value>The field.</value>
		public string[] Field { get; set; }

		/// <summary>
		/// Specifies parameters used to sub-setting output results (e.g. paging).
		/// </summary>
		public class PageRequest
		{
			/// <value>The offset.</value>
			public int? Offset { get; set; }
			/// <value>The limit.</value>
			public int? Limit { get; set; }
		}

		/// <summary>
		/// Holds property=value expressions only.
		/// </summary>
		public class FilterRequest
		{
			public string[] Expression { get; set; }
		}
	}
}
