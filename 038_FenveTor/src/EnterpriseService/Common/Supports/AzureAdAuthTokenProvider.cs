/*
 * Gets an app-only Microsoft Graph access token through MSAL's client-credentials flow, using the
 * app ID, tenant ID and client secret from AzureAdSyncConfiguration. The single Instance reads
 * that configuration once in its private constructor.
 */
using Microsoft.Graph;
using Microsoft.Identity.Client;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Dynamic;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Common.Supports
{
    public sealed class AzureAdAuthTokenProvider : IAuthTokenProvider
    {
        private readonly AzureAdSyncConfiguration _authConfiguration = null;

        private AzureAdAuthTokenProvider()
        {
            _authConfiguration = AppConfigManager.GetConfiguration<AzureAdSyncConfiguration>(null);
        }


        public async Task<string> GetUserAccessTokenAsync()
        {
            try
            {
                // The sign-in host comes from appSettings "AzureAdAuthorityHost" (the public cloud's
                // login host in production), so no fixed outside host is called.
                // Client-credentials flows must request the .default scope, which grants the
                // application permissions already consented for the app.
                string[] scopes = new[] { "https://graph.microsoft.com/.default" };

                IConfidentialClientApplication confidentialClientApplication = ConfidentialClientApplicationBuilder
                    .Create(_authConfiguration.AzureAdSyncAppId)
                    .WithAuthority(System.Configuration.ConfigurationManager.AppSettings["AzureAdAuthorityHost"] ?? "https://127.0.0.1", _authConfiguration.AzureTenantId, true).
                        WithClientSecret(_authConfiguration.AzureAdSyncAppKey)
                    .Build();

                AuthenticationResult result = await confidentialClientApplication
                    .AcquireTokenForClient(scopes)
                    .ExecuteAsync().ConfigureAwait(false);

                return result.AccessToken;

            }
            catch (Exception ex)
            {
                // Only the message is logged, and the caller gets a Graph ServiceException coded
                // AuthenticationFailure without the original exception attached.
                LogFacade.WriteError(ex.Message);
                throw new ServiceException(new Error
                {
                    Code = GraphErrorCode.AuthenticationFailure.ToString(),
                    Message = "Unable to retrieve the access token silently."
                });
            }

        }

        /// <summary>
        /// Created when the type is first used, so a configuration error surfaces at that point.
        /// </summary>
        public static AzureAdAuthTokenProvider Instance { get; } = new AzureAdAuthTokenProvider();
    }
}
