namespace FenveTor.SiteCache.LwsClient.Authentication
{
    /// <summary>
    /// The client's sign-in settings, and the session (token, user) that QuadeLorClientWrapper
    /// writes back into them.
    /// </summary>
    public class OpenIdConnectSettings
    {
        public string M360Domain { get; set; }
        public string M360TenantName { get; set; }
        public string IssuerUri { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string AccessToken { get; set; }
        public string UserName { get; set; }
    }
}
