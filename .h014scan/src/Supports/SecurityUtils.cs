namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Security;

    using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
    using FenveTor.ExplorerServer;
    using FenveTor.Hyperion.Business;
    using FenveTor.SiteCache.Api.Client;

    /// <summary>
    /// The signed-in user of the current request and the permission checks made on that user.
    /// The forms ticket carries the account name; the enterprise user is read from the in-process
    /// Explorer server.
    /// </summary>
    public static partial class SecurityUtils
    {
        private const string USER_ITEM_KEY = "HYPERION_CURRENT_ENTERPRISE_USER";
        private static readonly ConcurrentDictionary<string, EnterpriseUser> _tokens = new ConcurrentDictionary<string, EnterpriseUser>();

        public static EnterpriseUser User
        {
            get
            {
                var ctx = HttpContext.Current;
                if (ctx == null || ctx.User == null || !ctx.User.Identity.IsAuthenticated)
                    return null;

                var user = ctx.Items[USER_ITEM_KEY] as EnterpriseUser;
                if (user != null)
                    return user;

                var ticket = (ctx.User.Identity as FormsIdentity)?.Ticket;
                if (ticket != null && !string.IsNullOrEmpty(ticket.UserData))
                    _tokens.TryGetValue(ticket.UserData, out user);
                if (user == null && DaldeVik.Application.IsRunning)
                    user = DaldeVik.Application.GetEnterpriseUserByAccountName(ctx.User.Identity.Name);

                ctx.Items[USER_ITEM_KEY] = user;
                return user;
            }
        }

        public static int UserID => User?.BCID ?? -1;

        public static string UserName => User?.Name ?? HttpContext.Current?.User?.Identity?.Name;

        public static string AccountName => User?.DefaultAccountName ?? HttpContext.Current?.User?.Identity?.Name;

        public static bool IsUserAuthenticated()
        {
            var ctx = HttpContext.Current;
            return ctx != null && ctx.User != null && ctx.User.Identity.IsAuthenticated;
        }

        /// <summary>
        /// Keeps the signed-in enterprise user under a new token id, which the forms ticket carries.
        /// </summary>
        public static string StoreSecurityToken(EnterpriseUser user)
        {
            var tokenId = Guid.NewGuid().ToString("N");
            _tokens[tokenId] = user;
            return tokenId;
        }

        public static bool ValidateSecurityToken(string tokenId)
        {
            return !string.IsNullOrEmpty(tokenId) && _tokens.ContainsKey(tokenId);
        }

        /// <summary>
        /// Drops every stored token of the given user, so the user must sign in again.
        /// </summary>
        public static bool ClearSecurityToken(EnterpriseUser user)
        {
            bool removed = false;
            foreach (var entry in _tokens.Where(t => t.Value != null && t.Value.BCID == user.BCID).ToList())
            {
                EnterpriseUser dummy;
                removed |= _tokens.TryRemove(entry.Key, out dummy);
            }
            return removed;
        }

        public static void SetAuthCookie(string userName, string password, string tokenId)
        {
            var ticket = new FormsAuthenticationTicket(1, userName, DateTime.Now, DateTime.Now.Add(FormsAuthentication.Timeout), false, tokenId ?? string.Empty);
            var cookie = new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket))
            {
                HttpOnly = true,
                Path = FormsAuthentication.FormsCookiePath
            };
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        public static List<EnterprisePermission> GetEnterprisePermissionsForCurrentUser()
        {
            var user = User;
            if (user == null)
                return new List<EnterprisePermission>();

            using (var proxy = ProxyFacade.GetUserManagementClientContract())
            {
                return GetEnterprisePermissionsForCurrentUser(proxy.Client, user.BCID);
            }
        }

        public static List<EnterprisePermission> GetEnterprisePermissionsForCurrentUser(EnterpriseService.Contracts.Configurations.IUserManagementService client, int userID)
        {
            return client.GetEnterprisePermissionsForCurrentUser(userID) ?? new List<EnterprisePermission>();
        }

        /// <summary>
        /// True when the user holds every listed permission (an empty list demands nothing). When
        /// throwOnFailure is set a missing permission raises a SecurityException.
        /// </summary>
        public static bool DemandPermissions(List<EnterprisePermission> permissions, bool throwOnFailure)
        {
            if (permissions == null || permissions.Count == 0)
                return true;

            bool passed = false;
            if (IsBrowserRunningOnIisOrUserIsBuiltinAdministrator())
            {
                passed = true;
            }
            else
            {
                var held = GetEnterprisePermissionsForCurrentUser();
                passed = held.Contains(EnterprisePermission.ApplicationAdministrator) || permissions.All(held.Contains);
            }

            if (!passed && throwOnFailure)
                throw new SecurityException(string.Format("Access denied. Required permission(s): {0}.", string.Join(", ", permissions)));

            return passed;
        }

        /// <summary>
        /// True for a request made on the server itself, or by a member of the built-in
        /// Administrators group.
        /// </summary>
        public static bool IsBrowserRunningOnIisOrUserIsBuiltinAdministrator()
        {
            var ctx = HttpContext.Current;
            if (ctx == null)
                return false;
            if (ctx.Request.IsLocal && ctx.User != null && ctx.User.Identity is WindowsIdentity)
                return true;
            return ctx.User != null && ctx.User.IsInRole("BUILTIN\\Administrators");
        }

        public static bool HasAdminAccessToPublishQueue => DemandPermissions(new List<EnterprisePermission> { EnterprisePermission.ManagePublisher }, false);

        /// <summary>
        /// The service facades may only be called by the application's own (app pool) account.
        /// </summary>
        public static void DemandCallerIsAppPoolIdentity()
        {
            var caller = System.ServiceModel.ServiceSecurityContext.Current?.PrimaryIdentity?.Name
                         ?? HttpContext.Current?.User?.Identity?.Name;
            var pool = WindowsIdentity.GetCurrent().Name;
            if (!string.Equals(caller, pool, StringComparison.OrdinalIgnoreCase))
                throw new SecurityException(string.Format("Caller '{0}' is not the application identity.", caller));
        }

        /// <summary>
        /// The bearer tokens that the site-cache REST client sends: the OWIN sign-in keeps them as
        /// claims of the current user.
        /// </summary>
        public static ICustomTokenHandler GetBearerTokenHandler()
        {
            return new BearerTokenHandler(HttpContext.Current?.User as System.Security.Claims.ClaimsPrincipal);
        }

        private sealed class BearerTokenHandler : ICustomTokenHandler
        {
            private readonly System.Security.Claims.ClaimsPrincipal _principal;

            public BearerTokenHandler(System.Security.Claims.ClaimsPrincipal principal)
            {
                _principal = principal;
            }

            public string AccessToken => _principal?.FindFirst("access_token")?.Value;

            public string RefreshToken => _principal?.FindFirst("refresh_token")?.Value;
        }
    }
}
