using Microsoft.Graph;
using Microsoft.Identity.Client;
using System;
using System.Net.Http.Headers;
using System.Net.Http;

namespace FenveTor.EnterpriseService.Common.Supports
{
    /// <summary>  
    /// Microsoft Graph API Helper Class  
    /// </summary>  
    public class AzureGraphApiHelper
    {
        /// <summary>  
        /// Graph Client Object..  
        /// </summary>  
        private static GraphServiceClient _graphClient = null;
        /// <summary>  
        /// Get Authenticated Client Object..  
        /// </summary>  
        /// <returns>Authenticated Graph Client Object..</returns>  
        public static GraphServiceClient GetAuthenticatedClient()
        {
            // A new client replaces the shared field on every call. Each request fetches a token
            // through the provider just before it is sent.
            _graphClient = new GraphServiceClient(
                new DelegateAuthenticationProvider(
                                  async (requestMessage) =>
                                  {
                                      // Get user access token  
                                      var accessToken = await AzureAdAuthTokenProvider.Instance.GetUserAccessTokenAsync();
                                      // Add the access token in the Authorization header of the API request.  
                                      requestMessage.Headers.Authorization = new AuthenticationHeaderValue("bearer", accessToken);
                                  })); return _graphClient;
        }
        /// <summary>  
        /// Sign out Graph Client..  
        /// </summary>  
        public static void SignOutClient()
        {
            // Only clears the cached reference; no token or session is revoked.
            _graphClient = null;
        }
    }
}
