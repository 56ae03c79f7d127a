/*
 * Checks a Meridian Enterprise installation: it lists the registered vaults the caller can access
 * and runs four health probes. GetVaults asks the enterprise configuration service for every
 * registered system, then passes each through the connection factory's access check. Each ping
 * throws an EdmException with a localized message on failure. The enterprise-server ping always
 * runs, but the vault, Explorer and PowerWeb pings do nothing unless Custom.IsHosted is true. The
 * vault and PowerWeb probes both look for the data store named by NebulaVaultDataStoreName, and
 * the Explorer probe uses one static HttpClient shared by all instances.
 */
namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Net.Http;
    using System.ServiceModel;

    using static FenveTor.EnterpriseService.Common.Supports.Nebula;
    using FenveTor.EnterpriseService.Contracts.Configurations;
    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.Dms;

    using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
    using IXMEFEN.MeridianEdm.Domain.Models;
    using IXMEFEN.MeridianEdm.Domain.Security;
    using IXMEFEN.MeridianEdm.Domain.WebAccessService;
    using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

    /// <summary>
    /// Provides a set of methods to interact with Meridian Enterprise.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EdmServerFacade : IEdmServerFacade
    {
        /// <summary>
        /// The explorer http client.
        /// </summary>
        private static readonly HttpClient HttpClient;

        /// <summary>
        /// The nebula name of vault data store
        /// </summary>
        private const string NebulaVaultDataStoreName = "BCRepository";

        // Fields
        private readonly IEdmConnectionFactory _connection;
        /// <summary>
        /// Supplies typed service clients; every use here is wrapped in a using block so the client
        /// is disposed after one call.
        /// </summary>
        private readonly IEnterpriseServiceProvider _services;
        /// <summary>
        /// Passed to the PowerWeb service client when it is created.
        /// </summary>
        private readonly ITokenProvider _tokenProvider;
        private readonly ILocalizedValuesProvider _localization;

        /// <summary>
        /// Initializes static members of the <see cref="EdmServerFacade"/> class.
        /// </summary>
        static EdmServerFacade()
        {
            // Created once per process and reused by every PingExplorer call; default credentials
            // send the process identity with each request.
            HttpClient = new HttpClient(new HttpClientHandler { UseDefaultCredentials = true });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EdmServerFacade"/> class.
        /// </summary>
        /// <param name="connection">The edm connection.</param>
        /// <param name="services">The provider of enterprise services.</param>
        /// <param name="tokenProvider">The provider for security tokens.</param>
        /// <param name="localization">The localization helper.</param>
        public EdmServerFacade(IEdmConnectionFactory connection, IEnterpriseServiceProvider services, ITokenProvider tokenProvider, ILocalizedValuesProvider localization)
        {
            _connection = connection;
            _services = services;
            _tokenProvider = tokenProvider;
            _localization = localization;
        }

        // Methods
        /// <summary>
        /// Gets the all vaults.
        /// </summary>
        /// <returns>A list of edm vaults.</returns>
        public List<GetVaultResponse> GetVaults()
        {
            List<MeridianSpecification> meridianSpec;
            using (IEnterpriseServiceClient<IMeridianConfiguration> meridianConfigurationClient = _services.GetEnterpriseService<IMeridianConfiguration>())
            {
                // The client is disposed as soon as the list is loaded, so the per-vault access
                // checks below run without holding it open.
                meridianSpec = meridianConfigurationClient.Client.LoadAllRegisteredSystems();
            }

            var vaults = new List<GetVaultResponse>();
            meridianSpec.ForEach(x =>
            {
                // A null result means the vault is not available to the caller, and it is left out
                // of the list. The order of the registered systems is kept, so with three systems
                // of which the second is inaccessible, two responses come back in their original
                // order.
                MeridianVaultDefinition vault = _connection.GetIfHasAccess(x.Name);
                if (vault != null)
                {
                    vaults.Add(new GetVaultResponse
                    {
                        Id = vault.Id,
                        VaultId = vault.VaultId,
                        Name = vault.Name
                    });
                }
            });

            return vaults;
        }

        /// <summary>
        /// Pings the enterprise server.
        /// </summary>
        /// <exception cref="EdmException">Condition.</exception>
        public void PingEnterpriseServer()
        {
            using (var configurationClient = _services.GetEnterpriseService<IConfigurationService>())
            {
                // The argument is only the current UTC time as text; the checks that follow use
                // the returned configuration state.
                var response = configurationClient.Client.Ping(DateTime.UtcNow.ToLongTimeString());
                // The checks run in a fixed order and the first one to fail throws. A server whose
                // database is not configured reports that error, even if it is also not the
                // primary server.
                if (!response.DatabaseConfigured)
                {
                    throw new EdmException(_localization.GetString("Error_ConfigurationDatabaseNotConfigured"));
                }

                if (!response.DatabaseState.IsValidDatabaseConfig)
                {
                    throw new EdmException(_localization.GetString("Error_ConfigurationDatabaseNotValid"));
                }

                if (!response.IsPrimaryES)
                {
                    throw new EdmException(_localization.GetString("Error_ConfigurationEnterpriseServerNotPrimary"));
                }
            }
        }

        /// <summary>
        /// Pings the edm server.
        /// </summary>
        /// <exception cref="EdmException">Condition.</exception>
        public void PingEdmServer()
        {
            if (!Custom.IsHosted)
            {
                return;
            }

            try
            {
                // Opening the fixed data store checks the vault connection. Any failure is
                // rethrown with the store name in the message and the original exception as the
                // inner exception.
                _connection.CheckConnection(NebulaVaultDataStoreName);
            }
            catch (Exception ex)
            {
                throw new EdmException(string.Format(_localization.GetString("Error_ConfigurationOpenVault"), NebulaVaultDataStoreName), ex);
            }
        }

        /// <summary>
        /// Pings the explorer.
        /// </summary>
        /// <exception cref="EdmException">Condition.</exception>
        public void PingExplorer()
        {
            if (!Custom.IsHosted)
            {
                return;
            }

            try
            {
                var task = HttpClient.GetAsync("http://localhost/BCEnterprise/Api.ashx?MODE=GET_UI_STATE_VALUE");
                // Blocks on the asynchronous request. EnsureSuccessStatusCode throws for any
                // non-success status, and the catch below turns that into the Explorer error.
                task.GetAwaiter().GetResult().EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                throw new EdmException(_localization.GetString("Error_ConfigurationExplorer"), ex);
            }
        }

        /// <summary>
        /// Pings the power web.
        /// </summary>
        /// <exception cref="EdmException">Condition.</exception>
        public void PingPowerWeb()
        {
            if (!Custom.IsHosted)
            {
                return;
            }

            try
            {
                using (var client = new WebAccessServiceEx(_tokenProvider))
                {
                    // The address comes from the WebAccessService.Url setting (this machine by default).
                    client.Url = System.Configuration.ConfigurationManager.AppSettings["WebAccessService.Url"] ?? "http://127.0.0.1/Meridian/WebLink3.dll?Handler=Default";
                    client.UseDefaultCredentials = true;

                    // Returns the locations published by the web access service, which must
                    // include the vault data store.
                    var webLinkConfigurationContract = client.PublishedLocations();

                    // The check fails when the list is null, or when no DisplayName matches the
                    // store name ignoring case. An empty list also fails, because All on an empty
                    // sequence is true. A location named "bcrepository" would pass.
                    if (webLinkConfigurationContract == null || webLinkConfigurationContract.All(x => !string.Equals(x.DisplayName, NebulaVaultDataStoreName, StringComparison.OrdinalIgnoreCase)))
                    {
                        throw new EdmException(string.Format(_localization.GetString("Error_NotFoundVault"), NebulaVaultDataStoreName));
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in this block, including the missing-vault case above, is reported
                // with the PowerWeb locations message, with the original exception kept as the
                // inner exception.
                throw new EdmException(_localization.GetString("Error_ConfigurationPowerWebLocations"), ex);
            }
        }
    }
}
