/*
 * Asks the IRenditionService for the server's rendering capabilities, opening a channel for that
 * single call and disposing it afterwards.
 */
using System;
using System.Collections.ObjectModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;

namespace FenveTor.EnterpriseService.Client.Services
{
    /// <summary>
    /// Provides the client methods for calling RenditionService service
    /// </summary>
    public class RenditionService : ServiceProxyBase<IRenditionService>
    {
        /// <summary>
        /// The base receives the fixed service name "RenditionService" plus the address, the
        /// credentials and the optional localBces.
        /// </summary>
        internal RenditionService(Uri serverAddress, string userName, string password, LocalBces localBces = null)
            : base(serverAddress, "RenditionService", userName, password, localBces)
        {
        }

        #region Rendering Specification

        /// <summary>
        /// Returns the rendering capabilities of the server
        /// </summary>
        public Collection<RenderingClusterCapability> GetRenderCapabilities()
        {
            using (ServiceClientWrapper<IRenditionService> channel = CreateChannel())
            {
                // The collection is returned straight from the service call; this wrapper neither
                // copies it nor filters it.
                return channel.Client.GetRenderCapabilities();
            }
        }
        #endregion
    }
}
