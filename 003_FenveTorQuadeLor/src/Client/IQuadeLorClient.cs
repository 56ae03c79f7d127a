/*
 * Declares the COM-visible dual interface through which COM and scripting callers set OIDC
 * connection values, read the signed-in user and request an access token.
 */
using IdentityModel.Meridian.Routines;
using IdentityModel.OidcClient;
using System;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Principal;
using IdentityModel.Meridian.Constants;
using Newtonsoft.Json.Linq;
using IdentityModel.OidcClient.Browser;
using FenveTor.QuadeLor.Browser;

namespace FenveTor.QuadeLor.Client
{
    /// <summary>
    /// The fixed Guid and the DispIds below form the binding contract for vtable and IDispatch
    /// callers; changing either breaks clients already compiled against them.
    /// </summary>
    [ComVisible(true)]
    [Guid("586AC57B-0521-4E46-AD13-B1189F0FA09C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IQuadeLorClient
    {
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
