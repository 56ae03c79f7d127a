using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// Lists the property definitions of documents and assets for one view.
	/// </summary>
	public class GetPropertiesResponse
	{
		/// <summary>
		/// Gets or sets the document properties.
		/// </summary>
		/// <value>The document properties.</value>
		public List<PropertyDefinition> DocumentProperties { get; set; }
		/// <summary>
		/// Gets or sets the asset properties.
		/// </summary>
		/// <value>The asset properties.</value>
		public List<PropertyDefinition> AssetProperties { get; set; }
		/// <summary>
		/// Gets or sets the view identifier.
		/// </summary>
		/// <value>The view identifier.</value>
		public string ViewId { get; set; }

		public class PropertyDefinition
		{
			/// <summary>
			/// Gets or sets the name.
			/// </summary>
			/// <value>The name.</value>
			public string Name { get; set; }
			/// <summary>
			/// Gets or sets the display name.
			/// </summary>
			/// <value>The display name.</value>
			public string DisplayName { get; set; }
			/// <summary>
			/// Gets or sets the type.
			/// </summary>
			/// <value>The type.</value>
			public string Type { get; set; }
		}
	}
}
