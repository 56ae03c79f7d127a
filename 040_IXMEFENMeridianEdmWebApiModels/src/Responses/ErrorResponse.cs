/*
 * Response body that carries a single error message string.
 */
namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	public class ErrorResponse
	{
		public string Message { get; set; }
	}
}
