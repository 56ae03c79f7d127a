/*
 * Names a view by id and name and gives its document count.
 */
namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	public class GetViewResponse
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public int DocumentCount { get; set; }
	}
}
