/*
 * Holds OIDC client settings as COM properties (domain, tenant, issuer, client ID, secret and
 * redirect URI), plus the logged-in user and an access token getter.
 */
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// Provides support for OIDC authentication in IXMEFEN
    /// </summary>
    [ComVisible(true)]
    [Guid("586AC57B-0521-4E46-AD13-B1189F0FA09C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IQuadeLorClient
    {
        /// <summary>
        /// Explicit DispIds fix each member's dispatch number; the properties use 100 to 106 and
        /// the method 200.
        /// </summary>
        [DispId(100)]
        string M360Domain { get; set; }

        [DispId(101)]
        string M360Tenant { get; set; }

        [DispId(102)]
        string IssuerUri { get; set; }

        [DispId(103)]
        string ClientID { get; set; }

        [DispId(104)]
        string ClientSecret { get; set; }

        [DispId(105)]
        string RedirectUri { get; set; }

        [DispId(106)]
        string LoggedInUser { get; }

        [DispId(200)]
        string GetAccessToken();
    }

}
