/*
 * Turns optional paging offset and limit values into concrete integers.
 */
namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    public interface IPageParameterValidator
    {
        int ValidateOffset(int? offset);

        int ValidateLimit(int? limit);
    }
}
