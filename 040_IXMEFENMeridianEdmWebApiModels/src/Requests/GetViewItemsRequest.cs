using System;
using System.Collections.Generic;
using IXMEFEN.MeridianEdm.Web.Api.Models.Validation;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	/// <summary>
	/// UpdatedSince must carry a time zone, or validation fails.
	/// </summary>
	public class GetViewItemsRequest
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
		/// Specifies parameters used to filter output results based on a certain criteria.
		/// </summary>
		public class FilterRequest
		{
			/// <summary>
			/// Gets or sets the view path.
			/// </summary>
			/// <value>The view path.</value>
			public List<dynamic> ViewPath { get; set; }
			/// <summary>
			/// Gets or sets the updated since.
			/// </summary>
			/// <value>The updated since.</value>
			[DateTimeValidation]
			public DateTime? UpdatedSince { get; set; }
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
