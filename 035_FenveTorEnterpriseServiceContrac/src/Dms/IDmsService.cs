using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
    /// <summary>
    /// The contract Namespace and Name make up the wire identity of every operation here, so
    /// changing either breaks clients built against the current contract even when the method
    /// signatures stay the same.
    /// </summary>
    [ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices", Name = "BCGeneric")]
    public interface IGenericDmsService
    {
        /// <summary>
        /// Gets the Category for the service.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        DmsCategory GetSystemCategory();
        /// <summary>
        /// Checks the state of the repository.
        /// </summary>
        /// <param name="systemSpec">The DMS specification for the end system.</param>
        /// <returns>Indicates whether the source end point is online.</returns>
        [OperationContract]
        bool RepositoryIsOnline(DmsSpecification systemSpec);
        /// <summary>
        /// Gets the attributes for the specified source DMS.
        /// </summary>
        /// <param name="systemSpec">The DMS specification for the end system.</param>
        /// <returns>A List of all available document properties.</returns>
        [OperationContract]
        List<DmsMetaDataDefinition> GetDocumentPropertyDefinitions(DmsSpecification systemSpec);
    }

    /// <summary>
    /// WCF inheritance of service contracts means an endpoint for this contract also exposes the
    /// three generic operations, which keep the namespace of their own contract.
    /// </summary>
    [ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices", Name = "BCMeridianFamilyDmsSystems")]
    public interface IMeridianFamilyDmsService : IGenericDmsService
    {
        /// <summary>
        /// Gets the object tag properties for the given system
        /// </summary>
        /// <param name="systemSpec"></param>
        /// <returns></returns>
        [OperationContract]
        List<DmsMetaDataDefinition> GetObjectTagPropertyDefinitions(DmsSpecification systemSpec);
        /// <summary>
        /// Gets the area properties for the given system
        /// </summary>
        /// <param name="systemSpec"></param>
        /// <returns></returns>
        [OperationContract]
        List<DmsMetaDataDefinition> GetAreaPropertyDefinitions(DmsSpecification systemSpec);
        /// <summary>
        /// Gets the document types for the given system
        /// </summary>
        /// <param name="systemSpec"></param>
        /// <returns></returns>
        [OperationContract]
        List<DmsMetaDataDefinition> GetDocumentTypes(DmsSpecification systemSpec);
        /// <summary>
        /// Gets the object tag types for the given system
        /// </summary>
        /// <param name="systemSpec"></param>
        /// <returns></returns>
        [OperationContract]
        List<DmsMetaDataDefinition> GetObjectTagTypes(DmsSpecification systemSpec);
        /// <summary>
        /// Gets the area types for the given system
        /// </summary>
        /// <param name="systemSpec"></param>
        /// <returns></returns>
        [OperationContract]
        List<DmsMetaDataDefinition> GetAreaTypes(DmsSpecification systemSpec);
        /// <summary>
        /// Gets the document reference types for the given system
        /// </summary>
        /// <param name="systemSpec"></param>
        /// <returns></returns>
        [OperationContract]
        List<DmsMetaDataDefinition> GetDocumentReferenceTypes(DmsSpecification systemSpec);
        /// <summary>
        /// Gets the object tag reference types for the given system
        /// </summary>
        /// <param name="systemSpec"></param>
        /// <returns></returns>
        [OperationContract]
        List<DmsMetaDataDefinition> GetObjectTagReferenceTypes(DmsSpecification systemSpec);
        /// <summary>
        /// Gets the folder names inside a sub folder
        /// </summary>
        /// <param name="spec"></param>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        [OperationContract]
        List<string> GetSubFolderNames(DmsSpecification spec, string folderPath);
        /// <summary>
        /// Gets the folder ID from a path
        /// </summary>
        /// <param name="spec"></param>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        [OperationContract]
        string GetFolderIDFromPath(DmsSpecification spec, string folderPath);
    }

    /// <summary>
    /// Unlike the generic contract, this contract sets no Name, so its wire name is the interface
    /// name, and renaming the interface changes what clients must call.
    /// </summary>
    [ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices"),
    EnterpriseServiceAttribute("DocumentumService")]
    public interface IDocumentumService : IGenericDmsService
    {
        /// <summary>
        /// retrieving the locations for a documentum specification
        /// </summary>
        /// <param name="specification">documentum specification</param>
        /// <returns>list of locations</returns>
        [OperationContract]
        List<DocumentumSpecification> GetLocations(DocumentumSpecification specification);
        /// <summary>
        /// retrieving the object types for a documentum specification
        /// </summary>
        /// <param name="specification">documentum specifications</param>
        /// <returns></returns>
        [OperationContract]
        List<DmsMetaDataDefinition> GetObjectTypes(DocumentumSpecification specification);
    }

    /// <summary>
    /// This contract uses a different namespace from the Dms contracts above, so clients of the two
    /// families cannot share proxy namespaces.
    /// </summary>
    [ServiceContract(Namespace = "http://garvetia.com/enterpriseservices")]
    [EnterpriseService("ContractorPortalService")]
    public interface IContractorPortalService
    {

        /// <summary>
        /// Returns a dictionary of property name/value pairs for the document from a vault matching a specified id.
        /// </summary>
        /// <param name="Vault"></param>
        /// <param name="DocumentID"></param>
        /// <param name="ReturnProps"></param>
        /// <returns></returns>
        [OperationContract]
        Dictionary<string, object> GetDocument(DataContracts.MeridianVault Vault, string DocumentID, List<string> ReturnProps);

        /// <summary>
        /// Returns a List of all Dictionaries of property name/value pairs for documents from a vault.
        /// </summary>
        /// <param name="Vault"></param>
        /// <param name="Limit"></param>
        /// <param name="ReturnProps"></param>
        /// <returns></returns>
        [OperationContract]
        List<Dictionary<string, object>> GetDocuments(DataContracts.MeridianVault Vault, int Limit, List<string> ReturnProps);

        /// <summary>
        /// Updates a document in a vault with matching id relative to the property name/value pairs contained in the dictionary.
        /// </summary>
        /// <param name="Vault"></param>
        /// <param name="DocumentID"></param>
        /// <param name="PropNameValues"></param>
        [OperationContract]
        void UpdateDocument(DataContracts.MeridianVault Vault, string DocumentID, Dictionary<string, object> PropNameValues);

        /// <summary>
        /// Creates a document in the vault based upon the document update request.
        /// </summary>
        /// <param name="Document"></param>
        [OperationContract]
        DataContracts.ContractorPortal.DocumentIdSpec CreateDocument(DataContracts.ContractorPortal.DocumentUpdateRequest Document);

        /// <summary>
        /// Updates the content of a document (that has been already created).
        /// </summary>
        /// <param name="Document"></param>
        [OperationContract]
        void UpdateDocumentContent(DataContracts.ContractorPortal.DocumentUpdateRequest Document);

        /// <summary>
        /// Deletes a document from a vault relative to the document id.
        /// </summary>
        /// <param name="Vault"></param>
        /// <param name="DocumentID"></param>
        [OperationContract]
        void DeleteDocument(DataContracts.MeridianVault Vault, string DocumentID);

        /// <summary>
        /// Gets the content stream of the document at the given version level (or latest if not supplied).
        /// </summary>
        /// <param name="Vault"></param>
        /// <param name="DocumentID"></param>
        /// <returns></returns>
        [OperationContract]
        System.IO.Stream GetDocumentContent(DataContracts.MeridianVault Vault, string DocumentID, DataContracts.ContractorPortal.StorageEnum ContType);

        /// <summary>
        /// Args and the return value are typed as object, so any concrete type that crosses the
        /// wire must be known to the serializer or the call fails at serialization.
        /// </summary>
        [OperationContract]
        object EvaluateScriptExpression(DataContracts.MeridianVault Vault, string DocumentID, string Expression, object[] Args);

        /// <summary>
        /// DestDocPathOrID takes either a path or an ID in one string, so the service, not the
        /// contract, decides which form was sent.
        /// </summary>
        [OperationContract]
        void AddReference(DataContracts.MeridianVault Vault, string SourceDocID, string DestDocPathOrID, string RefType);

        /// <summary>
        /// The string returned is the value of the new document, and RefType links it to
        /// SourceDocID just as AddReference does.
        /// </summary>
        [OperationContract]
        string CreateReferencedDocument(DataContracts.MeridianVault Vault, string SourceDocID, string RefType);

        /// <summary>
        /// Returns a List of Arrays of Strings - Each String[] contains one Document ID, Folder Path and Display Name
        /// </summary>
        /// <param name="Vault"></param>
        /// <param name="DocPathOrID"></param>
        /// <param name="RefType"></param>
        /// <param name="recursive"></param>
        /// <param name="incoming"></param>
        /// <returns></returns>
        [OperationContract]
        List<string[]> GetReferences(DataContracts.MeridianVault Vault, string DocPathOrID, string RefType, bool recursive, bool incoming);
    }
}
