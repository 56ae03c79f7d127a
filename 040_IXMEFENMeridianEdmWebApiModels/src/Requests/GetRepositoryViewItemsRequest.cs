using IXMEFEN.MeridianEdm.Web.Api.Models.Validation;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	/// <summary>
	/// Offset and Limit are nullable so an omitted value differs from zero.
	/// </summary>
	public class GetRepositoryViewItemsRequest
	{
		/// <summary>
		/// Gets or sets the page.
		/// </summary>
		/// <value>The page.</value>
		public PageRequest Page { get; set; }
		/// <summary>
		/// Gets or sets the filter.
		/// </summary>
		/// <value>The filter.</value>
		public FilterRequest Filter { get; set; }
		/// <summary>
		/// Gets or sets the sort.
		/// </summary>
		/// <value>The sort.</value>
		public string Sort { get; set; }

		/// <summary>
		/// Specifies parameters used to filter output results based on a certain criteria.
		/// </summary>
		public class FilterRequest
		{
			/// <summary>
			/// Gets or sets the query.
			/// </summary>
			/// <value>The query.</value>
			public string Query { get; set; }
			/// <summary>
			/// Gets or sets the saved search.
			/// </summary>
			/// <value>The saved search.</value>
			public string SavedSearch { get; set; }
			/// <summary>
			/// Gets or sets the expression.
			/// </summary>
			/// <value>The expression.</value>
			public string[] Expression { get; set; }
			/// <summary>
			/// Gets or sets the fields.
			/// </summary>
			/// <value>The fields.</value>
			public string[] Fields { get; set; }
		}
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
	}
}
