using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Configurations
{
    /// <summary>
    /// The web applications' sign-in settings (kept by AppConfigManager): OpenID Connect or
    /// forms/Windows sign-in. Used by 014 and 034.
    /// </summary>
    [Serializable]
    public class AuthConfiguration
    {
        public bool UseOpenIdConnectAuthentication { get; set; }

        public string IssuerUri { get; set; }

        public string TenantId { get; set; }

        public string ClientId { get; set; }
    }
}
