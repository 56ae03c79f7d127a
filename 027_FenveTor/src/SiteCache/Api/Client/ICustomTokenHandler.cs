namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// Defines interface of the custom token handler
    /// </summary>
    public interface ICustomTokenHandler
    {
        /// <summary>
        /// Exposes only getters, so the handler decides how both tokens are obtained and renewed.
        /// </summary>
        string AccessToken { get; }

        string RefreshToken { get; }

    }
}
