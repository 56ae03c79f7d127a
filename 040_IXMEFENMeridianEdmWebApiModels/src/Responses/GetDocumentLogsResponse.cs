using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	public class GetDocumentLogsResponse
	{
		/// <summary>
		/// Gets or sets the list of document logs.
		/// </summary>
		/// <value>The data.</value>
		public List<DataItem> Data { get; set; }

		/// <summary>
		/// Each log entry exposes only its message text.
		/// </summary>
		public class DataItem
		{
			public string MessageText { get; set; }
		}
	}
}
