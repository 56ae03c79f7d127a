/*
 * Supplies the tenant id, parsed as a GUID from Custom.TenantId, and a portal access token. The
 * token is cached on the instance and fetched again from the portal service whenever it is missing
 * or within 60 seconds of expiry.
 */
using System;
using System.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using static FenveTor.EnterpriseService.Common.Supports.Nebula;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers {
    internal class TenantDetailProvider: ITenantDetailProvider {
        private string _token;
        private readonly Action<string> _log = message=>LogFacade.WriteInformation(message);

        public TenantDetailProvider() {
        }

        /// <summary>
        /// Parsed on every read, so a value that is not in GUID format throws FormatException each
        /// time.
        /// </summary>
        public Guid TenantId => new Guid(Custom.TenantId);
        public string AuthToken => GetToken();

        private string GetToken() {
            // A failed fetch is logged with its message and rethrown, leaving the previous token
            // in place.
            if(IsTokenAlmostExpired(_token)) {
                try {
                    _log("Get Meridian Portal access token");

                    IBCMeridian360Service service = Wcf.Catalog.GetService<IBCMeridian360Service>();
                    _token = service.GetAccessToken(string.Empty);
                }
                catch(Exception ex) {
                    _log("Failed to get Token. " + ex.Message);
                    throw;
                }

                _log("New Token");
            }
            return _token;
        }

        /// <summary>
        /// The JWT is only read, not validated, to get its expiry, and 60 seconds are subtracted. A
        /// token valid to 10:00:00 UTC counts as expired from 09:59:00, so it is renewed before
        /// requests could carry an expired token.
        /// </summary>
        private static bool IsTokenAlmostExpired(string tokenString) {
            if(string.IsNullOrEmpty(tokenString))
                return true;

            var handler = new JwtSecurityTokenHandler();
            var token   = (JwtSecurityToken) handler.ReadToken(tokenString);
            var exp     = token.ValidTo;
            exp = exp.AddSeconds(-60);
            return exp.ToUniversalTime() <= DateTime.UtcNow;
        }
    }
}
