using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Reflection;
using System.Web;
using System.Web.Http;
using JWT;
using JWT.Serializers;
using log4net;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Security;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using ContextType = System.DirectoryServices.AccountManagement.ContextType;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers {
    /// <summary>
    /// Provides controller routes for authorization operations.
    /// </summary>
    [RoutePrefix("authorization")]
    public class AuthorizationController : ApiController {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IEdmContext _context;
        private readonly IAuthorizationConfig _authorizationConfig;
        private readonly IEnterpriseWebAppConfig _enterpriseConfiguration;
        private readonly IEnterpriseServiceProvider _enterpriseServiceProvider;

        /// <summary>
        /// Constructs an instance of a class that implements <see cref="AuthorizationController"/>.
        /// </summary>
        /// <param name="context"></param>
        public AuthorizationController(IEdmContext context, IAuthorizationConfig authorizationConfig,
            IEnterpriseWebAppConfig enterpriseConfiguration, IEnterpriseServiceProvider enterpriseServiceProvider) {
            _context = context;
            _authorizationConfig = authorizationConfig;
            _enterpriseConfiguration = enterpriseConfiguration;
            _enterpriseServiceProvider = enterpriseServiceProvider;
        }

        /// <summary>
        /// Generates an API user access token.
        /// </summary>
        /// <param name="request"></param>
        /// <returns>Returns 200 with API access token if the provided credentials are OK against the corresponding enterprise's Domain or Local.</returns>
        /// <response code="200">Returns we provide a request instance.</response>
        /// <response code="400">Returns 0bad request.</response>
        /// <response code="401">Returns when the request is unauthorized e.g. invalid credentials.</response>
        /// <response code="405">Returns when method not allowd.</response>
        /// <response code="500">Returns server error when we cannot process the request due to exception on the server.</response>
        [AllowAnonymous]
        [HttpPost]
        [Route("token")]
        public IHttpActionResult GetToken([FromBody] PostTokenRequest request) {
            // When OpenID Connect is enabled, this route rejects every request before any input is
            // checked, so clients must get their tokens from the provider published by
            // GetConfiguration.
            if (_enterpriseConfiguration.UseOpenIdConnectAuthentication) {
                return BadRequest("OpenID Connect is enabled.");
            }
            
            // Verify that the caller gave us some credentials
            if (request == null) {
                return BadRequest("User name and password are required.");
            }
            
            // Verify that the caller gave us a user name
            if (string.IsNullOrEmpty(request.User)) {
                return BadRequest("User name is required.");
            }
            
            // Verify that the caller gave us a password
            if (string.IsNullOrEmpty(request.Password)) {
                return BadRequest("User password is required.");
            }

            // Parse the user name
            var contextType = ContextType.Domain;
            // A user name with no domain part is checked against the local machine's accounts, and
            // the machine name is stored as its domain so that IdentityName carries it.
            var user = EdmUser.Parse(request.User);
            if (string.IsNullOrEmpty(user.Domain)) {
                user.Domain = Environment.MachineName;
                contextType = ContextType.Machine;
            }

            // Any exception from validation, the email lookup or signing is logged and answered
            // with 401, so callers cannot tell a server fault from bad credentials.
            try {
                // Verify the credentials directly with the requested domain or machine
                var valid = _context.ValidateCredentials(contextType, user.Domain, user.Name, request.Password);
                if (!valid) {
                    // The log line leaves out the password; it records only the user name, the
                    // context and the client address.
                    Log.Info($"Invalid username or password. RequestUser: {request.User}, " +
                             $"Context: {contextType}, User: {user.IdentityName}, " +
                             $"UserHostAddress: {HttpContext.Current?.Request.UserHostAddress}");
                    return Unauthorized();
                }

                // Create a JSON response
                var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                var issueTime = DateTime.UtcNow;
                // The email lookup runs inside the try block, so a failure in GetUserEmail turns a
                // valid login into a 401 rather than a 500.
                var token = new Dictionary<string, object> {
                    // Add required JWT claims
                    { "aud", _authorizationConfig.Audience },
                    { "iss", _authorizationConfig.Issuer },
                    // Add required EDM IdentityServer claims
                    { "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", user.IdentityName },
                    { "sub", user.IdentityName },
                    { "nbf", (int)(issueTime - epoch).TotalSeconds },
                    { "exp", (int)(issueTime.Add(_authorizationConfig.TokenTimeout) - epoch).TotalSeconds },
                    
                    { "email", _enterpriseServiceProvider.GetUserEmail(request.User)}
                    
                };

                // Sign the response
                var algorithm = new JWT.Algorithms.HMACSHA256Algorithm();
                var serializer = new JsonNetSerializer();
                var urlEncoder = new JwtBase64UrlEncoder();
                var encoder = new JwtEncoder(algorithm, serializer, urlEncoder);
                // HMAC-SHA256 is symmetric, so whoever validates these tokens must hold the same
                // configured Key.
                var accessToken = encoder.Encode(token, _authorizationConfig.Key);

                // Log the valid credentials for debugging.
                if (Log.IsDebugEnabled) {
                    Log.Debug($"Created access token. RequestUser: {request.User}, " +
                              $"Context: {contextType}, User: {user.IdentityName}, " +
                              $"UserHostAddress: {HttpContext.Current?.Request.UserHostAddress}");
                }

                // Send the JSON response with generated auth token.
                return Ok(new PostTokenResponse {AccessToken = accessToken});
            }
            catch (Exception ex) {
                Log.Error($"Cannot get access token. RequestUser: {request.User}, " +
                          $"Context: {contextType}, User: {user.IdentityName}, " +
                          $"Error: {ex.Message}", ex);

                return Unauthorized();
            }
        }

        /// <summary>
        /// This route is anonymous so that clients can find the sign-in provider before they hold a
        /// token.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        [Route("configuration")]
        public IHttpActionResult GetConfiguration() {
            var response = new GetConfigurationResponse {
                IssuerUri = _enterpriseConfiguration.IssuerUri,
                TenantId = _enterpriseConfiguration.TenantId
            };

            return Ok(response);
        }
    }
}
