/*
 * Gives callers the Explorer repository views and repository specifications held by the
 * IDaldeVikConfiguration service. Both methods open a channel and copy what the service returns
 * into a new list inside the using block. The channel is then disposed, so the caller gets a List
 * of its own and no channel stays open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Publishing;

namespace FenveTor.EnterpriseService.Client.Services
{
    /// <summary>
    /// Provides the client methods for calling DaldeVikConfigurationService service
    /// </summary>
    public class DaldeVikConfigurationService : ServiceProxyBase<IDaldeVikConfiguration>
    {
        internal DaldeVikConfigurationService(Uri serverAddress, string userName, string password, LocalBces localBces = null)
            : base(serverAddress, "DaldeVikConfigurationService", userName, password, localBces)
        {
        }

        #region Repository

        /// <summary>
        ///  Retrieve all Explorer RepositoryViews collegeted from all repositories. Each item of list contains the 
        ///  connectableRepository and Explorer RepositoryView settings.
        /// </summary>
        /// 
        public List<ExplorerRepositoryView> GetAllProductionViews()
        {
            // The list is created before the channel is opened, so an empty service result comes
            // back as an empty list.
            List<ExplorerRepositoryView> results = new List<ExplorerRepositoryView>();
            using (ServiceClientWrapper<IDaldeVikConfiguration> channel = CreateChannel())
            {
                // GetAllProductionViewNames is the contract call behind this method. Items are
                // copied one by one, so enumeration finishes before the using block disposes the
                // channel.
                foreach (ExplorerRepositoryView v in channel.Client.GetAllProductionViewNames())
                {
                    results.Add(v);
                }
            }
            return results;
        }

        public List<ExplorerSpecification> GetRepositoryCollection()
        {
            List<ExplorerSpecification> results = new List<ExplorerSpecification>();
            using (ServiceClientWrapper<IDaldeVikConfiguration> channel = CreateChannel())
            {
                // The same copy pattern as GetAllProductionViews, applied to the
                // GetRepositoryCollection contract call.
                foreach (ExplorerSpecification v in channel.Client.GetRepositoryCollection())
                {
                    results.Add(v);
                }
            }
            return results;
        }
        #endregion Repository
    }
}
