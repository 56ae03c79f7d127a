/*
 * Holds compile-time OIDC defaults for the Okta provider, with the same scope list as the M360
 * defaults but no domain or tenant.
 */
namespace FenveTor.QuadeLor.Client.Configuration.Defaults
{
    public static class OktaDefaults
    {
        public const string IssuerUri = "https://garvetia.okta.com/oauth2/default";
        public const string ClientID = "0oajo447ggF9fopoz5d7";
        public const string ClientSecret = "";
        public const string Scope = "openid email profile powerwebapi sitecacheapi hyperionapi offline_access";
        public const string RedirectUri = "http://localhost/QuadeLor/";
    }
}
