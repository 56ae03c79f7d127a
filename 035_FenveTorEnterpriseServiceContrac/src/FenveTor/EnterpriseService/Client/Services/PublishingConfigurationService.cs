/*
 * Reads publishing configurations from IPublishingConfigurationService. They can be filtered by
 * source and target system type and name, or fetched by configuration name. Each method opens and
 * disposes its own channel around a single call.
 */
using System;
using System.Collections.ObjectModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Publishing;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Client.Services
{
    /// <summary>
    /// Provides the client methods for calling PublishingConfigurationService service
    /// </summary>
    public class PublishingConfigurationService : ServiceProxyBase<IPublishingConfigurationService>
    {
        internal PublishingConfigurationService(Uri serverAddress, string userName, string password, LocalBces localBces = null)
            : base(serverAddress, "PublishingConfigurationService", userName, password, localBces)
        {
        }

        #region Publishing Configuration

        /// <summary>
        /// Gets list of Publishing configurations which matches to criteria
        /// </summary>        
        public Collection<PublishingConfiguration> GetConfigurationsBySystemType(DmsCategory? sourceSystemType, DmsCategory? targetSystemType, string sourceName, string targetName)
        {
            using (ServiceClientWrapper<IPublishingConfigurationService> channel = CreateChannel())
            {
                // The try sits inside the using block, so the channel is disposed whether the call
                // succeeds, fails with the wrapped exception, or throws anything else. Any other
                // exception passes through unchanged.
                try
                {
                    return channel.Client.GetConfigurationsBySystemType(sourceSystemType, targetSystemType, sourceName, targetName);
                }
                catch (EndpointNotFoundException exc)
                {
                    // Only an unreachable endpoint is turned into a PublishingException. Its
                    // message names the server through ServerDescription and appends the original
                    // exception's message text.
                    throw new PublishingException("Failed to invoke Enterprise Server (" + ServerDescription + "). " + exc.Message + ".");
                }
            }
        }

        /// <summary>
        /// Gets a publishing configuration that matches a specific name and pub and dms systems.
        /// </summary>
        public PublishingConfiguration GetPublishingConfigurationByName(string name, bool deepLoad = true)
        {
            using (ServiceClientWrapper<IPublishingConfigurationService> channel = CreateChannel())
            {
                // deepLoad defaults to true, and this wrapper always sends the two arguments after
                // name as null.
                return channel.Client.GetPublishingConfigurationByName(name, null, null, deepLoad);
            }
        }
        #endregion
    }
}
