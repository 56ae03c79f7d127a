using System;
using IXMEFEN.MeridianEdm.Web.Api.Models.Validation;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	public class GetViewsRequest
	{
		/// <summary>
		/// Gets or sets the filter.
		/// </summary>
		/// <value>The filter.</value>
		public FilterRequest Filter { get; set; }

		/// <summary>
		/// UpdatedSince needs a Kind other than Unspecified.
		/// </summary>
		public class FilterRequest
		{
			/// <summary>
			/// Gets or sets the updated since.
			/// </summary>
			/// <value>The updated since.</value>
			[DateTimeValidation]
			public DateTime? UpdatedSince { get; set; }
		}
	}
}
