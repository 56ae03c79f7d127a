/*
 * Response for a set of items in a repository view. Meta carries a total count, and Data holds the
 * items, each with its view path, log, rendition flag, URL, dynamic-valued properties and a
 * permissions object. The DebuggerDisplay attributes change only how instances appear in a
 * debugger, not the data itself.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
    [DebuggerDisplay("Name = {Name}, Id = {Id}, Count = {Data.Count}")]
    public class GetRepositoryViewItemsResponse
	{
        public ViewMeta Meta { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public List<DataItem> Data { get; set; }

        [DebuggerDisplay("Name = {Name}, Id = {Id}")]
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
	        /// The nested ItemPermissions declares no members here, unlike the seven-flag class of
	        /// the same name in GetItemResponse.
	        /// </summary>
	        public ItemPermissions Permissions { get; set; }
        }

        [DebuggerDisplay("{Name}({Id}) = {Value}")]
        public class Property
        {
	        public string Id { get; set; }

	        public string Name { get; set; }

            public string Type { get; set; }

            public dynamic Value { get; set; }
        }

        [DebuggerDisplay("TotalCount = {TotalCount}")]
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
