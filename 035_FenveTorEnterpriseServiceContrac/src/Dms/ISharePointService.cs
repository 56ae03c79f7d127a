using System.Collections.Generic;
using System.ServiceModel;


using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.SharePoint;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
  /// <summary>
  /// GetDocumentTypes here has the same name as on IMeridianFamilyDmsService but takes a
  /// SharePointSpecification instead, and the two contracts are separate.
  /// </summary>
  [ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices"),
  EnterpriseService("SharePointService")]
  public interface ISharePointService : IGenericDmsService
  {
    /// <summary>
    /// gets a list of libraries for a given sharepoint specification
    /// </summary>
    /// <param name="specification">sharepoint specification</param>
    /// <returns>a list of libraries</returns>
    [OperationContract]
    List<SharePointSpecification> GetLibraries(SharePointSpecification specification);

    /// <summary>
    /// gets a list metadata definition for the document types in a specific library.
    /// </summary>
    /// <param name="specification">sharepoint specification</param>
    /// <returns>a list of library metadata definitions </returns>
    [OperationContract]
    List<DmsMetaDataDefinition> GetDocumentTypes(SharePointSpecification specification);

    /// <summary>
    /// no longer used in the application.
    /// </summary>
    /// <param name="specification"></param>
    /// <returns></returns>
    [OperationContract]
    List<SharePointSubsite> GetSites(SharePointSpecification specification);
  }
}
