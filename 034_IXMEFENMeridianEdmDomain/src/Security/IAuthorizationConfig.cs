using System;

namespace IXMEFEN.MeridianEdm.Domain.Security
{
    /// <summary>
    /// Settings of the token issue and validation, and the OpenID Connect client of the service.
    /// </summary>
    public interface IAuthorizationConfig
    {
        string Audience { get; }
        string Issuer { get; }
        byte[] Key { get; }
        TimeSpan TokenTimeout { get; }
        string OpenIdConnectBootstrapManagerClientId { get; }
        string OpenIdConnectBootstrapManagerClientSecret { get; }
    }
}
