// Stand-in for Microsoft.Owin (Katana; the package is not served): the context and authentication-manager members the project calls.
using System.Collections.Generic;
using System.Security.Claims;

namespace Microsoft.Owin
{
    public partial interface IOwinContext
    {
        Security.IAuthenticationManager Authentication { get; }

        IDictionary<string, object> Environment { get; }
    }

    /// <summary>
    /// One request's OWIN context: its environment dictionary and authentication manager.
    /// </summary>
    public partial class OwinContext : IOwinContext
    {
        public OwinContext(Security.IAuthenticationManager authentication)
        {
            Authentication = authentication;
            // The environment starts empty and is not linked to Request, Response or
            // Authentication. In Katana, each of these reads and writes this dictionary.
            Environment = new Dictionary<string, object>();
        }

        public Security.IAuthenticationManager Authentication { get; private set; }

        public IDictionary<string, object> Environment { get; private set; }
    }
}

namespace Microsoft.Owin.Security
{
    public partial class AuthenticationProperties
    {
        public AuthenticationProperties()
        {
            Dictionary = new Dictionary<string, string>();
        }

        public IDictionary<string, string> Dictionary { get; private set; }

        public string RedirectUri { get; set; }
    }

    public partial interface IAuthenticationManager
    {
        ClaimsPrincipal User { get; set; }

        void SignOut(params string[] authenticationTypes);

        void Challenge(AuthenticationProperties properties, params string[] authenticationTypes);
    }
}

namespace Microsoft.Owin.Security.Cookies
{
    public static partial class CookieAuthenticationDefaults
    {
        public const string AuthenticationType = "Cookies";
    }
}

namespace Microsoft.Owin.Security.OpenIdConnect
{
    public static partial class OpenIdConnectAuthenticationDefaults
    {
        public const string AuthenticationType = "OpenIdConnect";
    }
}
