using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// InvalidFields and Reasons travel as parallel lists describing why an asset was rejected.
	/// </summary>
	public class InvalidAsset
	{
		/// <summary>
		/// Gets or sets the global identifier.
		/// </summary>
		/// <value>The global identifier.</value>
		public string GlobalId { get; set; }
		/// <summary>
		/// Gets or sets the invalid fields.
		/// </summary>
		/// <value>The invalid fields.</value>
		public List<string> InvalidFields { get; set; }
		/// <summary>
		/// Gets or sets the reasons.
		/// </summary>
		/// <value>The reasons.</value>
		public List<string> Reasons { get; set; }
	}
}
