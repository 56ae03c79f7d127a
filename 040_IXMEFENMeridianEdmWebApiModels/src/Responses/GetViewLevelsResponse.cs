using System;
using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// One level of a view hierarchy; each DataItem's ViewPath leads into the next level when
	/// HasNextLevel is true.
	/// </summary>
	public class GetViewLevelsResponse
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public string Id { get; set; }
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }
		/// <summary>
		/// Gets or sets the view path.
		/// </summary>
		/// <value>The view path.</value>
		public List<dynamic> ViewPath { get; set; }
		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		public string Type { get; set; }

		/// <summary>
		/// Gets or sets the data.
		/// </summary>
		/// <value>The data.</value>
		public List<DataItem> Data { get; set; }

		/// <summary>
		/// DocumentCount counts documents under this value at this level.
		/// </summary>
		public class DataItem
		{
			/// <summary>
			/// Gets or sets the value.
			/// </summary>
			/// <value>The value.</value>
			public string Value { get; set; }
			/// <summary>
			/// Gets or sets the document count.
			/// </summary>
			/// <value>The document count.</value>
			public int DocumentCount { get; set; }
			/// <summary>
			/// Gets or sets a value indicating whether this <see cref="DataItem"/> has next level.
			/// </summary>
			/// <value><c>true</c> if this instance has next level; otherwise, <c>false</c>.</value>
			public bool HasNextLevel { get; set; }
			/// <summary>
			/// Gets or sets the view path.
			/// </summary>
			/// <value>The view path.</value>
			public List<dynamic> ViewPath { get; set; }
		}
	}
}
