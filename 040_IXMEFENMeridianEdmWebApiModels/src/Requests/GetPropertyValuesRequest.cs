namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	/// <summary>
	/// Page and Filter are optional, and nulls inside them leave the service default in force.
	/// </summary>
	public class GetPropertyValuesRequest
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
		/// Specifies parameters used to filter output results.
		/// </summary>
		public class FilterRequest
		{
			/// <summary>
			/// Gets or sets the property value query used to filter results.
			/// </summary>
			/// <value>The query.</value>
			public string Query { get; set; }
			/// <summary>
			/// Gets or sets an array of property=value expression used to filter results.
			/// </summary>
			/// <value>The expression.</value>
			public string[] Expression { get; set; }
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
