using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
  /// <summary>
  /// This namespace is all lowercase while the other Dms contracts use mixed case. XML namespaces
  /// compare case-sensitively, so the two are distinct on the wire.
  /// </summary>
  [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices", Name = "BCMeridian360ConfigurationService"),
  EnterpriseService("BCMeridian360ConfigurationService")]
  public interface IMeridian360ConfigurationService : IGenericDmsService
  {
    #region tenancy operations

    /// <summary>
    /// registers the meridian 360 tenancy in the database
    /// </summary>
    /// <param name="spec">the specification</param>
    /// <param name="requestedByUserId">the requesting user's ID</param>    
    /// <returns>a boolean value indicating success</returns>
    [OperationContract]
    bool RegisterTenancy(Meridian360Specification spec, int requestedByUserId);

    /// <summary>
    /// unregisters the meridian 360 tenancy in the database
    /// </summary>
    /// <param name="subDomain">the sub domain to unregister</param>
    /// <param name="requestedByUserId">the requesting user's ID</param>    
    /// <returns>a boolean value indicating success</returns>
    [OperationContract]
    bool UnregisterTenancy(string subDomain, int requestedByUserId);

    /// <summary>
    /// loads a list of registered meridian 360 tenants
    /// </summary>
    /// <returns>a list of registered meridian 360 tenants</returns>
    [OperationContract]
    List<Meridian360Specification> LoadAllRegisteredTenancies();

    /// <summary>
    /// loads the specified tenancy
    /// </summary>
    /// <param name="subDomain">the sub domain of the tenancy to load</param>
    /// <returns>the specified tenancy</returns>
    [OperationContract]
    DmsSpecification LoadRegisteredTenancy(string subDomain);

    /// <summary>
    /// updates the specified tenancy in the database
    /// </summary>
    /// <param name="specs">the specification</param>    
    [OperationContract]
    void UpdateRegisteredTenancy(Meridian360Specification specs);

    /// <summary>
    /// gets the settings of the specified tenancy
    /// </summary>
    /// <param name="name">the tenancy name</param>    
    [OperationContract]
    Meridian360Settings GetMeridian360Settings(string name);

    /// <summary>
    /// updates the specified tenancy settings in the database
    /// </summary>
    /// <param name="name">the tenancy name</param>    
    /// <param name="settings">the settings to save</param>    
    [OperationContract]
    bool SaveRegisteredVaultSettings(string name, Meridian360Settings settings);
    #endregion
  }
}
