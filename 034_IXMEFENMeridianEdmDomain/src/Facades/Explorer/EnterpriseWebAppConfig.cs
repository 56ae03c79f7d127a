/*
 * Loads web application settings once, at construction, into read-only properties exposed through
 * IEnterpriseWebAppConfig. The constructor points the configuration manager at the web app data
 * path, then reads the authentication and web configurations if they exist; any configuration that
 * is absent leaves its properties at their default values.
 */
using System.Diagnostics.CodeAnalysis;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
    [ExcludeFromCodeCoverage]
    public class EnterpriseWebAppConfig : IEnterpriseWebAppConfig
    {
        public EnterpriseWebAppConfig()
        {
            // Set before any configuration is checked or read below.
            AppConfigManager.DataPath = ExecutionEnvironment.WebAppDataPath;

            if (AppConfigManager.HasConfiguration<AuthConfiguration>())
            {
                var cfgAuth = AppConfigManager.GetConfiguration<AuthConfiguration>();
                UseOpenIdConnectAuthentication = cfgAuth.UseOpenIdConnectAuthentication;
                // Issuer and tenant are kept only when OpenID Connect is enabled; otherwise both
                // stay null.
                IssuerUri = cfgAuth.UseOpenIdConnectAuthentication ? cfgAuth.IssuerUri : null;
                TenantId = cfgAuth.UseOpenIdConnectAuthentication ? cfgAuth.TenantId : null;
            }

            if (AppConfigManager.HasConfiguration<WebConfigDto>())
            {
                var cfg = AppConfigManager.GetConfiguration<WebConfigDto>();                
                DisableCommentEvents = cfg.DisableCommentEvents;                
            }
        }

        public bool UseOpenIdConnectAuthentication { get; }
        public string IssuerUri { get; }
        public string TenantId { get; }
        public bool DisableCommentEvents { get; }

        private class WebConfigDto
        {
            public bool DisableCommentEvents { get; set; }
        }
    }
}
