/*
 * Read-only token settings: audience, issuer, signing key bytes and token lifetime.
 */
using System;

namespace IXMEFEN.MeridianEdm.Web.Api.Configuration
{
    public interface IAuthorizationConfig
    {
        string Audience { get; }
        string Issuer { get; }
        byte[] Key { get; }
        TimeSpan TokenTimeout { get; }
    }
}
