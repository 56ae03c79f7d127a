/*
 * Holds compile-time default OIDC values for one provider: its domain and tenant, issuer, client
 * credentials, requested scopes and redirect URI.
 */
namespace FenveTor.QuadeLor.Client.Configuration.Defaults
{
    public static class M360Defaults
    {
        public const string M360Domain = "cloudsuite.example";
        public const string M360Tenant = "app-dev";
        public const string IssuerUri = "https://auth.cloudsuite.example/auth";
        public const string ClientID = "YOUR_CLIENT_ID";
        public const string ClientSecret = "YOUR_CLIENT_SECRET";
        /// <summary>
        /// Scopes are space-separated, as OAuth 2.0 requires; offline_access asks the issuer for a
        /// refresh token.
        /// </summary>
        public const string Scope = "openid email profile powerwebapi sitecacheapi hyperionapi offline_access";
        public const string RedirectUri = "https://localhost/acadappintegration";
    }
}
