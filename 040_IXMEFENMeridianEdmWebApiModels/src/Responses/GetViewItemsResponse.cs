/*
 * Response for a set of items in a view. It has the same shape as the repository view item
 * responses, except that ItemPermissions here carries seven boolean flags.
 */
using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	public class GetViewItemsResponse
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

			/// <summary>
			/// Entries are dynamic, so the shape of each path step is known only at run time.
			/// </summary>
			public List<dynamic> ViewPath { get; set; }

			public string DocumentLog { get; set; }

			public bool HasPdfRendition { get; set; }

			public string Url { get; set; }

			public List<Property> Properties { get; set; }

			public ItemPermissions Permissions { get; set; }
		}

		public class Property
		{
			public string Id { get; set; }

			public string Name { get; set; }

			public string Type { get; set; }

			public dynamic Value { get; set; }
		}

		public class ViewMeta
		{
			public int TotalCount { get; set; }
		}

		/// <summary>
		/// Each flag grants one action on the item; content, renditions and annotations each have
		/// separate view and edit rights.
		/// </summary>
		public class ItemPermissions
		{
			public bool View { get; set; }
			public bool ViewContent { get; set; }
			public bool EditContent { get; set; }
			public bool ViewRendition { get; set; }
			public bool EditRendition { get; set; }
			public bool ViewAnnotations { get; set; }
			public bool EditAnnotations { get; set; }
		}
	}
}
