/*
 * Returns one property's identity and type with a list of dynamic values, plus a total count in
 * Meta.
 */
using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	public class GetPropertyValuesResponse
	{
        public string Id { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public List<dynamic> Data { get; set; }

        public PropertyValuesMeta Meta { get; set; }

        public class PropertyValuesMeta
		{
			public int TotalCount { get; set; }
		}
	}
}
