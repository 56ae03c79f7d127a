using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
  /// <summary>
  /// The ValidateLocation contract reports failure by throwing rather than by returning a value, so
  /// callers should treat a normal return as success.
  /// </summary>
  [ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices"),
  EnterpriseService("FileSystemService")]
  public interface IFileSystemService : IGenericDmsService
  {
    /// <summary>
    /// validates the source or target root path, throws an ecmexception if
    /// the path is not valid or the user doe not have the rights to access the path
    /// </summary>
    /// <param name="repository">repository (source/target)</param>
    /// <param name="isSource"> whether it is source or target</param>
    [OperationContract]
    void ValidateLocation(FileSystemSpecification repository, bool isSource);


    /// <summary>
    /// Save or update custom document parameters in ''Parameters'' table. 
    /// </summary>
    /// <param name="repository">Repository to add/update document properties of.</param>
    /// <param name="metaDataDefs">Enumerable of DmsMetaDataDefinitions to add or update parameters with.</param>
    [OperationContract]
    void AddDocumentProperties(FileSystemSpecification repository, IEnumerable<DmsMetaDataDefinition> metaDataDefs);

    /// <summary>
    /// Removes specified custom document parameters from ''Parameters'' table.
    /// </summary>
    /// <param name="repository">Repository to remove document properties from.</param>
    /// <param name="metaDataNames">Enumerable of names of parameters to remove.</param>
    [OperationContract]
    void RemoveDocumentProperties(FileSystemSpecification repository, IEnumerable<string> metaDataNames);
    
    /// <summary>
    /// tests whether the database connection can be established
    /// </summary>
    /// <param name="connectionString">the connection string</param>
    /// <param name="userName">the username</param>
    /// <param name="password">the password</param>
    [OperationContract]
    void TestDatabaseConnection(string connectionString, string userName, string password);
  }
}
