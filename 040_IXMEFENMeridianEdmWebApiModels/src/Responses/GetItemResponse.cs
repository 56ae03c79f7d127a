/*
 * Describes one item as returned to the client: its identity, related-item count, view path,
 * document log, PDF-rendition flag, URL, typed properties and permission flags.
 */
using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
    public class GetItemResponse
	{
        public string Id { get; set; }

        public string Name { get; set; }

        public int RelatedItemCount { get; set; }

        public List<dynamic> ViewPath { get; set; }

        public string DocumentLog { get; set; }

		public bool HasPdfRendition { get; set; }

		public string Url { get; set; }

        public List<Property> Properties { get; set; }

        public ItemPermissions Permissions { get; set; }

        public class Property
		{
			public string Id { get; set; }

			public string Name { get; set; }

            public string Type { get; set; }

            /// <summary>
            /// Declared dynamic, so the value's runtime type can differ from one property to the
            /// next.
            /// </summary>
            public dynamic Value { get; set; }
        }

		public class ItemPermissions
		{
			/// <summary>
			/// Content, renditions and annotations each get separate view and edit rights.
			/// </summary>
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
