/*
 * Has the same shape as the repository view items response but without debugger attributes: a
 * total count in Meta and a list of items with dynamic-valued properties.
 */
using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	public class GetRepositoryViewRelatedItemsResponse
	{
		public ViewMeta Meta { get; set; }

		public string Id { get; set; }

		public string Name { get; set; }

		public string Url { get; set; }

		public List<DataItem> Data { get; set; }

		public class DataItem
		{
			public string Id { get; set; }

			public string Name { get; set; }

			public int RelatedItemCount { get; set; }

			public List<dynamic> ViewPath { get; set; }

			public string DocumentLog { get; set; }

			public bool HasPdfRendition { get; set; }

			public string Url { get; set; }

			public List<Property> Properties { get; set; }

			/// <summary>
			/// ItemPermissions is an empty class here, so these items carry no permission flags,
			/// unlike GetViewItemsResponse.
			/// </summary>
			public ItemPermissions Permissions { get; set; }
		}

		public class Property
		{
			public string Id { get; set; }

			public string Name { get; set; }

			public string Type { get; set; }

			/// <summary>
			/// Declared dynamic, so each property's value type is resolved at run time.
			/// </summary>
			public dynamic Value { get; set; }
		}

		public class ViewMeta
		{
			public int TotalCount { get; set; }
		}

		/// <summary>
		/// Determine what actions a user can perform on the item.
		/// </summary>
		public class ItemPermissions
		{
		}
	}
}
