using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// Nested lists keep the grouping of the request: one inner list per source asset group.
	/// </summary>
	public class CreateRelationshipsResponse
	{
		/// <summary>
		/// For each group of relationships write the result of every relationship addition attempt:
		/// success if relationship was created, skipped if it was not required to create relationship
		/// because it has already exist or fail if an error occured during attempting to create new relationship
		/// </summary>
		/// <value>The creation results.</value>
		public List<List<CreateRelationshipResponse>> CreationResults { get; set; }
	}
}
