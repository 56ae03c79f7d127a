using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	/// <summary>
	/// ViewPath picks the level to list; its items are dynamic.
	/// </summary>
	public class GetViewLevelsRequest
	{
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
		}
	}
}
