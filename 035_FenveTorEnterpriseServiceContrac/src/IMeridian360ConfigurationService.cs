/*
 * Declares the WCF contract for managing Meridian360 tenancies and their settings. Tenancies are
 * registered from a specification, then listed, loaded, updated or unregistered by subdomain, and
 * named settings can be read or saved. Because it extends IGenericDmsService, an implementing
 * service also exposes the inherited operations.
 */
using FenveTor.EnterpriseService.Contracts.Dms;
using System.ServiceModel;
using System.Collections.Generic;

using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;


namespace FenveTor.EnterpriseService.Contracts
{
    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseService("Meridian360ConfigurationService")]
    public interface IMeridian360ConfigurationService : IGenericDmsService
    {
        /// <summary>
        /// Registering and unregistering record the id of the requesting user and report the
        /// outcome only as a bool.
        /// </summary>
        [OperationContract]
        bool RegisterTenancy(Meridian360Specification spec, int requestedByUserId);

        [OperationContract]
        bool UnregisterTenancy(string subDomain, int requestedByUserId);

        [OperationContract]
        List<Meridian360Specification> LoadAllRegisteredTenancies();

        [OperationContract]
        DmsSpecification LoadRegisteredTenancy(string subDomain);

        [OperationContract]
        void UpdateRegisteredTenancy(Meridian360Specification specs);

        [OperationContract]
        Meridian360Settings GetMeridian360Settings(string name);

        [OperationContract]
        bool SaveRegisteredVaultSettings(string name, Meridian360Settings settings);
    }
}
