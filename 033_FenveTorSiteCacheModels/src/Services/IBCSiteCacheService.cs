/*
 * WCF service contract for administering site cache servers. It registers and unregisters servers,
 * lists registered or active servers and registered systems, and takes health reports.
 */
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.SiteCache.Models.Administration;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace FenveTor.SiteCache.Models.Services
{
    /// <summary>
    /// Interface that exposed by the Enterprise Service.
    /// </summary>
    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseServiceAttribute("BCSiteCacheService")]
    public interface IBCSiteCacheService
    {
        /// <summary>
        /// With availableOnly at its default of false, the call does not ask for an availability
        /// filter.
        /// </summary>
        [OperationContract]
        List<string> GetRegisteredSiteCacheServers(bool availableOnly = false);

        /// <summary>
        /// pollingDisabled is an out parameter, returned to the caller along with the server list.
        /// </summary>
        [OperationContract]
        List<string> GetActiveSiteCacheServers(string activeUser, out bool pollingDisabled);

        [OperationContract]
        List<DmsSpecification> GetRegisteredSystems();

        /// <summary>
        /// Here pollingDisabled is an input, sent along with the health reports.
        /// </summary>
        [OperationContract]
        void UpdateSiteCacheHealthStatus(IList<ScHelthStatus> scServersHealthStatus, bool pollingDisabled);

        [OperationContract]
        void RegisterSiteCacheServer(RegisteredSiteCacheServer siteCacheServer, EnterpriseUser user);

        /// <summary>
        /// Unregistration takes only the server URL string, not the RegisteredSiteCacheServer
        /// object used to register.
        /// </summary>
        [OperationContract]
        void UnregisterSiteCacheServer(String siteCacheServerUrl, EnterpriseUser user);
    }
}
