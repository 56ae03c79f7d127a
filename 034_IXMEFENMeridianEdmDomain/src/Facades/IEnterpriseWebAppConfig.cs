/*
 * Read-only settings: whether OpenID Connect is used, the issuer and tenant, and whether comment
 * events are disabled.
 */
namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface IEnterpriseWebAppConfig
    {
        bool UseOpenIdConnectAuthentication { get; }
        string IssuerUri { get; }
        string TenantId { get; }
        bool DisableCommentEvents { get; }
    }
}
