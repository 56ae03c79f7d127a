/*
 * Declares a contract that only exposes read-only access and refresh token strings.
 */
namespace FenveTor.SiteCache.Api.Client
{
    public interface CustomTokenHandler
    {
        string AccessToken { get; }
        string RefreshToken { get; }
    }
}
