/*
 * Describes a repository view: the vaults it spans, flags for mobile use, the to-do list, default
 * status and draft printing, and two ViewSchema entries, one for documents and one for assets.
 */
using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	public class GetRepositoryViewResponse
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public List<Vault> Vaults { get; set; }

		public bool IsMobile { get; set; }

		public bool ShowToDoList { get; set; }

		public bool IsDefault { get; set; }

		public ViewSchema DocumentView { get; set; }

		public ViewSchema AssetView { get; set; }

		public bool IsDraftPrintEnabled { get; set; }

		/// <summary>
		/// Each schema lists its saved searches and the fields usable in expression searches, with
		/// switches for expression and text search.
		/// </summary>
		public class ViewSchema
		{
			public string Name { get; set; }

			public bool ExpressionSearchEnabled { get; set; }

			public bool TextSearchEnabled { get; set; }

			public List<string> SavedSearches { get; set; }

			public List<ExpressionField> ExpressionFields { get; set; }
		}

		public class ExpressionField
		{
			public string Id { get; set; }

			public string Name { get; set; }

			public string Type { get; set; }
		}

		public class Vault
		{
			public string Id { get; set; }

			public string Name { get; set; }
		}

	}
}
