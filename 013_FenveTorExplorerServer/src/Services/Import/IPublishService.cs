using System;
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using DocumentType=FenveTor.Explorer.Common.BusinessObjects.DocumentType;

using FenveTor.EnterpriseService.TaskManagement.Data;

namespace FenveTor.ExplorerServer.Services.Import
{
    /// <summary>
    /// The service contract for importing items from outside systems and exporting them again. Its
    /// WCF namespace and name form the wire identity that clients bind to, so changing either
    /// breaks every deployed client even when the methods stay the same.
    /// </summary>
    [ServiceContract(Namespace = "http://docservices.example/enterpriseservices", Name = "CYDETORPublishService")]
    public interface IPublishService
    {
        ///<summary>
        ///Registers an importing client. Only registered clients can import to given name.
        /// This also allows to filter files, scripts from the publish set.
        ///</summary>
        ///<param name="repositoryName">The repository name</param>
        ///<param name="sourceName">The source name</param>
        ///<param name="serverName">The server name where this coming from</param>
        ///<param name="streamroot">The stream data root</param>
        ///<param name="webAccessRoot">The web access root, if needed</param>
        ///<param name="webAccessID">The web access id, if specified should be identical always</param>
        ///<param name="details">A short textual description.</param>
        ///<returns>Announced import source</returns>
        /// 
        [OperationContract]
        string RegisterImportSource(string repositoryName, 
                                    string sourceName,
                                    string serverName, 
                                    string streamroot,
                                    string webAccessRoot,
                                    string webAccessID,
                                    string details);

        ///<summary>
        /// Sets update time to now.
        ///</summary>
        ///<param name="repositoryName">repository name</param>
        ///<param name="category">category to set</param>
        ///<param name="globalID">global id to set</param>
        ///<param name="ftupdated">optional, this timestamp is used in documents and object tags to be able to update on the verge of milliseconds</param>
        /// 
        [OperationContract]
        void SetUpdateTime(string repositoryName, BusinessObjectCategory category, string globalID, DateTime? ftupdated);

        ///<summary>
        /// Gets update time for given id.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="globalID">Global id of project</param>
        /// 
        [OperationContract]
        DateTime? GetDocTagUpdateTime(string repositoryName, string globalID);

        ///<summary>
        /// Gets update time for project.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="globalID">Global id of project</param>
        /// 
        [OperationContract]
        DateTime? GetProjectUpdateTime(string repositoryName, string globalID);

        ///<summary>
        /// Updates global id for given AMObjectID. GlobalID must be a unique Guid.ToString
        ///</summary>
        ///<param name="repositoryName">Repository</param>
        ///<param name="mode">Boc</param>
        ///<param name="oldAMObjectID">AMObjectID to search</param>
        ///<param name="newGlobalID">Global id to update</param>
        /// 
        [OperationContract]
        void UpdateGlobalID(string repositoryName, BusinessObjectCategory mode, string oldAMObjectID, string newGlobalID);

        #region Publishing properties with their types

        ///<summary>
        /// Gets all property definitions
        ///</summary>
        /// 
        [OperationContract]
        List<PropertyDefinition> GetPropertyDefinitions(string repositoryName, BusinessObjectCategory category, bool includeHiddenProperties = false);

        ///<summary>
        /// Update property definitions (change their display names).
        ///</summary>
        /// 
        [OperationContract]
        void UpdatePropertyDefinitions(string repositoryName, BusinessObjectCategory category, List<string> propertyName, List<string> newDisplayName);


        ///<summary>
        /// Updates the type display name in the WFL service
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="category">Category</param>
        ///<param name="typeName">Type</param>
        ///<param name="newDisplayName">New display name</param>
        /// 
        [OperationContract]
        void UpdateTypeDisplayName(string repositoryName, BusinessObjectCategory category, string typeName, string newDisplayName);

        ///<summary>
        /// Updates the document reference type in the WFL service with the specified name
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="typeName">Type</param>
        ///<param name="newDisplayName">New display name</param>
        ///<param name="isPart">True if the reference is a part</param>
        /// 
        [OperationContract(IsOneWay = true)]
        void UpdateDocumentReferenceType(string repositoryName, string typeName, string newDisplayName, bool isPart);

        ///<summary>
        /// Updates the document reference type in the WFL service with the specified name
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="typeName">Type</param>
        ///<param name="newDisplayName">New display name</param>
        /// 
        [OperationContract(IsOneWay = true)]
        void UpdateObjectTagReferenceType(string repositoryName, string typeName, string newDisplayName);

        ///<summary>
        /// Gets all document types.
        ///</summary>
        /// 
        [OperationContract]
        List<DocumentType> GetAllDocumentTypes(string repositoryName);

        ///<summary>
        /// Gets all object tag types.
        ///</summary>
        /// 
        [OperationContract]
        List<ObjectTagType> GetAllObjectTagTypes(string repositoryName);

        ///<summary>
        /// Gets all project types.
        ///</summary>
        /// 
        [OperationContract]
        List<AreaType> GetAllProjectTypes(string repositoryName);

        ///<summary>
        /// Gets all external reference types.
        ///</summary>
        /// 
        [OperationContract]
        List<DocumentReferenceType> GetAllDocumentReferenceTypes(string repositoryName);

        ///<summary>
        /// Gets all external reference types.
        ///</summary>
        /// 
        [OperationContract]
        List<ObjectTagReferenceType> GetAllObjectTagReferenceTypes(string repositoryName);

        /// <summary>
        /// This is a one-way operation, so the caller gets no reply and never sees a fault from the
        /// service. A failed property creation is therefore invisible to the importer, which has to
        /// re-read the definitions if it needs to confirm the result.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CreateCustomDocumentProperty(string repositoryName, PropertyDefinition propertyDefinition);

        /// <summary>
        /// This is one-way, like the document variant, so the caller cannot tell whether the object
        /// tag property was created.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CreateCustomObjectTagProperty(string repositoryName, PropertyDefinition propertyDefinition);

        /// <summary>
        /// This is one-way, so the caller cannot tell whether the project property was created.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CreateCustomProjectProperty(string repositoryName, PropertyDefinition propertyDefinition);

        ///<summary>
        /// Creates project type if doesn't exist.
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="name"></param>
        ///<param name="displayName"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        bool CreateProjectType(string repositoryName, string name, string displayName);

        ///<summary>
        /// Creates document type if doesn't exist.
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="name"></param>
        ///<param name="displayName"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        bool CreateDocumentType(string repositoryName, string name, string displayName);

        /// <summary>
        /// This returns a bool like the other Create*Type operations. The isPart flag is the same
        /// flag that UpdateDocumentReferenceType takes later.
        /// </summary>
        [OperationContract]
        bool CreateDocumentReferenceType(string repositoryName, string name, string displayName, bool isPart);

        /// <summary>
        /// This returns a bool, following the same pattern as CreateProjectType and
        /// CreateDocumentType.
        /// </summary>
        [OperationContract]
        bool CreateObjectTagType(string repositoryName, string name, string displayName);

        /// <summary>
        /// This returns a bool, following the same pattern as the other Create*Type operations.
        /// </summary>
        [OperationContract]
        bool CreateObjectTagReferenceType(string repositoryName, string name, string displayName);
        #endregion

        #region Create  methods


        ///<summary>
        /// Creates a project folder under the specified project which has full path as given in folder parameter.
        /// The projectGlobalID MUST BE the last Folder of the folder path
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="importSourceName">Import source can be null, to not filter the items.</param>
        ///<param name="projectGlobalID">The directly under this project we create that path</param>
        ///<param name="folderPath">The folder path to create</param>
        /// 
        [OperationContract]
        Folder CreateFolder(string repositoryName, string importSourceName, string projectGlobalID, List<FolderWithID> folderPath);

        ///<summary>
        /// Imports project and returns sourcemanager object id
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="importSourceName"></param>
        ///<param name="folderPath"></param>
        ///<param name="globalID"></param>
        ///<param name="projectName"></param>
        ///<param name="projectTypeName"></param>
        ///<param name="parentProjectGlobalID"></param>
        ///<param name="creationDate"></param>
        ///<param name="createdByUser"></param>
        ///<param name="managers"></param>
        ///<param name="toDoAction"></param>
        ///<param name="stateText"></param>
        ///<param name="workflowLog"></param>
        ///<param name="projectNumber"></param>
        ///<param name="properties"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        string ImportProject(string repositoryName, string importSourceName,
            List<FolderWithID> folderPath, string globalID, string projectName,
            string projectTypeName,
            string parentProjectGlobalID,
            DateTime creationDate,
            EnterpriseUser createdByUser,
            List<string> managers,
            string toDoAction, string stateText,
            string workflowLog,
            string projectNumber, System.Collections.ObjectModel.Collection<Property> properties, bool autoDelete);

        ///<summary>
        /// Imports document and returns the new Item ID that was created
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="sourceDmsName"></param>
        ///<param name="globalID"></param>
        ///<param name="folder"></param>
        ///<param name="autoDelete"></param>
        ///<param name="stateText"></param>
        ///<param name="toDoPersons"></param>
        ///<param name="toDoAction"></param>
        ///<param name="workflowState"></param>
        ///<param name="lockedInProjectGlobalID"></param>
        ///<param name="workflowLog"></param>
        ///<param name="expirationDate"></param>
        ///<param name="removeLocalCopy"></param>
        ///<param name="restrictedAccessDate"></param>
        ///<param name="retentionModified"></param>
        ///<param name="retentionModifiedBy"></param>
        ///<param name="pageLayout"></param>
        ///<param name="pageSize"></param>
        ///<param name="pageOrientation"></param>
        ///<param name="renderColor"></param>
        ///<param name="penSettingsFile"></param>
        ///<param name="hasRevisionUnderChange"></param>
        ///<param name="documentNumber"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        string ImportDocument(string repositoryName, string sourceDmsName,
                                                                string       globalID,
                                                                Folder       folder,
                                                                bool         autoDelete,
                                                                string       stateText,
                                                                List<string> toDoPersons, 
                                                                string       toDoAction,
                                                                string       workflowState,
                                                                string       lockedInProjectGlobalID,
                                                                string       workflowLog,
                                                                DateTime?    expirationDate,
                                                                bool?        removeLocalCopy,
                                                                DateTime?    restrictedAccessDate,
                                                                DateTime?    retentionModified,
                                                                string       retentionModifiedBy,
                                                                string       pageLayout,
                                                                string       pageSize,
                                                                string       pageOrientation,
                                                                string       renderColor,
                                                                string       penSettingsFile,
                                                                bool         hasRevisionUnderChange, 
                                                                string       documentNumber);
    
        ///<summary>
        /// Imports document revision and returns the new DocumentRevisionID that was created
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="documentID"></param>
        ///<param name="revisionGlobalID"></param>
        ///<param name="documentTypeName"></param>
        ///<param name="creationDate"></param>
        ///<param name="createdByUser"></param>
        ///<param name="modifiedDate"></param>
        ///<param name="modifiedByUser"></param>
        ///<param name="state"></param>
        ///<param name="fileName"></param>
        ///<param name="revisionNumber"></param>
        ///<param name="properties"></param>
        ///<param name="importedReferences"></param>
        ///<param name="relatedObjectTagGlobalIds"></param>
        ///<param name="removePreviousRevisions"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        string ImportDocumentRevision(string            repositoryName,
                                                                string            documentID,
                                                                string            revisionGlobalID,
                                                                string            documentTypeName,
                                                                DateTime?         creationDate,
                                                                EnterpriseUser    createdByUser, 
                                                                DateTime          modifiedDate,
                                                                EnterpriseUser    modifiedByUser, 
                                                                DocumentWorkflowState state,
                                                                string            fileName,
                                                                string            revisionNumber, 
                                                                System.Collections.ObjectModel.Collection<Property> properties,
                                                                List<ExternalReference> importedReferences, 
                                                                List<string>      relatedObjectTagGlobalIds,
                                                                bool removePreviousRevisions);

        ///<summary>
        /// Updates this effectivity as imported. Please call this after import revision succeeds.
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="itemID"></param>
        ///<param name="category"></param>
        ///<param name="masterGlobalID"></param>
        ///<param name="projectCopyStatus"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        bool ImportProjectCopyStatus(string repositoryName, string itemID, BusinessObjectCategory category, string masterGlobalID, ProjectCopyStatus projectCopyStatus);

        /// <summary>
        /// This opens a project copy of a master item inside an area and returns a string.
        /// ImportProjectCopyStatus takes the itemID and masterGlobalID and records the copy's state
        /// after the revision import.
        /// </summary>
        [OperationContract]
        string ImportStartProjectCopy(string repositoryName, BusinessObjectCategory category, string importSourceName, string areaGlobalID, string masterItemID, string masterRevisionID, string projectCopyGlobalID, bool projectIsActive);
    
        ///<summary>
        /// Writes specified document content - native for a certain document !!after the document item is created/updated
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="documentID"></param>
        ///<param name="revisionID"></param>
        ///<param name="contentLocation"></param>
        /// <param name="filePath"></param>
        ///<param name="fileExt"></param>
        ///<param name="redlinesFilePath"></param>
        ///<param name="thumbnailFilePath"></param>
        ///<param name="hotspotsFilePath"></param>
        ///<param name="contentTextUtf8"></param>
        /// 
        [OperationContract]
        void ImportDocumentRevisionContent(string                    repositoryName,
                                                                     string                    documentID, 
                                                                     string                    revisionID,
                                                                     ContentLocationType       contentLocation, 
                                                                     string                    filePath, 
                                                                     string                    fileExt, 
                                                                     string                    redlinesFilePath, 
                                                                     string                    thumbnailFilePath, 
                                                                     string                    hotspotsFilePath, 
                                                                     char[]                    contentTextUtf8);

        ///<summary>
        /// Writes all renditions to the document opened via session.LastImportDocument.
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="documentID"></param>
        ///<param name="revisionID"></param>
        ///<param name="contentLocation"></param>
        ///<param name="renditionFilePath"></param>
        ///<param name="renditionName"></param>
        ///<param name="renditionRedlinesFilePath"></param>
        ///<param name="renditionUpdated"></param>
        ///<param name="thumbnailFilePath"></param>
        ///<param name="hotspotsFilePath"></param>
        ///<param name="contentTextUtf8"></param>
        ///<param name="strPDFTronXOD"></param>
        /// 
        [OperationContract]
        void ImportDocumentRevisionRendition(string             repositoryName,
                                             string             documentID,
                                             string             revisionID,
                                             ContentLocationType contentLocation,
                                             string             renditionFilePath,
                                             string             renditionName, 
                                             string             renditionRedlinesFilePath,
                                             DateTime?          renditionUpdated, 
                                             string             thumbnailFilePath,
                                             string             hotspotsFilePath, 
                                             char[]             contentTextUtf8,
                                             string             strPDFTronXOD);

        ///<summary>
        /// Writes all hybrid parts signed for the given document item id opened via session.LastImportDocument.
        ///If a part was added land no longer exists in the parts list, it will be deleted.
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="documentID"></param>
        ///<param name="revisionID"></param>
        ///<param name="contentType"></param>
        ///<param name="filePaths"></param>
        ///<param name="partNames"></param>
        /// 
        [OperationContract]
        void ImportDocumentRevisionHybridParts(string               repositoryName,
                                               string               documentID,
                                               string               revisionID, 
                                               ContentLocationType  contentType,
                                               List<string>         filePaths, 
                                               List<string>         partNames);


        ///<summary>
        /// Gets area from the specified path in the specified project.
        /// If the path does not exist CYDETORCannotFindImportAreaException is raised.
        ///</summary>
        /// 
        [OperationContract]
        Area GetAreaFromPath(string repositoryName, List<FolderWithID> path, string projectGlobalID);


        ///<summary>
        /// Imports an object tag and returns the new Item ID that was created
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="sourceDmsName"></param>
        ///<param name="globalID"></param>
        ///<param name="area"></param>
        ///<param name="autoDelete"></param>
        ///<param name="stateText"></param>
        ///<param name="toDoPersons"></param>
        ///<param name="toDoAction"></param>
        ///<param name="lockedInProjectGlobalID"></param>
        ///<param name="workflowLog"></param>
        ///<param name="expirationDate"></param>
        ///<param name="removeLocalCopy"></param>
        ///<param name="restrictedAccessDate"></param>
        ///<param name="retentionModified"></param>
        ///<param name="retentionModifiedBy"></param>
        ///<param name="hasRevisionUnderChange"></param>
        ///<param name="tagNumber"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        string ImportObjectTag(string repositoryName, string sourceDmsName,
                                                                 string globalID,
                                                                 Area area,
                                                                 bool autoDelete,
                                                                 string stateText,
                                                                 List<string> toDoPersons, 
                                                                 string toDoAction,
                                                                 string lockedInProjectGlobalID,
                                                                 string workflowLog,
                                                                 DateTime? expirationDate,
                                                                 bool? removeLocalCopy,
                                                                 DateTime? restrictedAccessDate,
                                                                 DateTime? retentionModified,
                                                                 string retentionModifiedBy,
                                                                 bool hasRevisionUnderChange,
                                                                 string tagNumber);

        ///<summary>
        /// Imports an object tag revision and returns the new ObjectTagRevisionID that was created
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="tagID"></param>
        ///<param name="revisionGlobalID"></param>
        ///<param name="typeName"></param>
        ///<param name="creationDate"></param>
        ///<param name="createdByUser"></param>
        ///<param name="modifiedDate"></param>
        ///<param name="modifiedByUser"></param>
        ///<param name="state"></param>
        ///<param name="fileName"></param>
        ///<param name="revisionNumber"></param>
        ///<param name="properties"></param>
        ///<param name="importedReferences"></param>
        ///<param name="relatedDocumentGlobalIds"></param>
        ///<param name="removePreviousRevisions"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        string ImportObjectTagRevision(string repositoryName,  
                                                                     string tagID, 
                                                                     string revisionGlobalID, 
                                                                     string typeName,
                                                                     DateTime? creationDate,
                                                                     EnterpriseUser createdByUser,
                                                                     DateTime modifiedDate,
                                                                     EnterpriseUser modifiedByUser,
                                                                     DocumentWorkflowState state,
                                                                     string fileName,
                                                                     string revisionNumber, 
                                                                     System.Collections.ObjectModel.Collection<Property> properties,
                                                                     List<ExternalReference> importedReferences, 
                                                                     List<string> relatedDocumentGlobalIds,
                                                                     bool removePreviousRevisions);

        #endregion
        #region Export methods

        ///<summary>
        /// Gets documents that can be exported. Only documents that ar imported from this source can be exported!
        ///</summary>
        /// 
        [OperationContract]
        DocumentCollection GetDocumentsForSiteCache(string repositoryName, string queryName, int pageIndex, int pageSize);

        ///<summary>
        /// Gets single contentItem from server which will be added to site cache.
        ///</summary>
        /// 
        [OperationContract]
        ContentItem GetContentItemForSiteCacheById(string repositoryName, int contentItemId);

        ///<summary>
        /// Gets single contentItem from server which will be added to site cache.
        ///</summary>
        /// 
        [OperationContract]
        ContentItem GetContentItemForSiteCache(string repositoryName, int RevisionId, ContentType contentType, string partName, bool latestRevision = false);

        ///<summary>
        /// Gets document for export (only for this server). If item is deleted, returns null.
        ///</summary>
        /// 
        [OperationContract]
        Document GetDocumentForExportByGlobalID(string repositoryName, string globalID, List<string> propertyNames);

        ///<summary>
        /// Gets document for export (only for this server). If item is deleted, returns null.
        ///</summary>
        /// 
        [OperationContract]
        Document GetLatestReleasedDocumentForExportByGlobalID(string repositoryName, string globalID, List<string> propertyNames);

        ///<summary>
        /// Gets document for export (only for this server). If item is deleted, returns null.
        ///</summary>
        /// 
        [OperationContract]
        Document GetDocumentRevision(string repositoryName, string globalID, string revisionID, List<string> propertyNames);

        ///<summary>
        /// Gets document for export (only for this server). If item is deleted, returns null.
        ///</summary>
        /// 
        [OperationContract]
        Document GetDocumentForExportByItemID(string repositoryName, string itemID,  List<string> propertyNames);

        /// <summary>
        /// This returns the folder path of a document that is located by its item ID.
        /// </summary>
        [OperationContract]
        string GetDocumentPathByItemID(string repositoryName, string itemID);
        /// <summary>
        /// This does the same as GetDocumentPathByItemID, but locates the document by its global
        /// ID.
        /// </summary>
        [OperationContract]
        string GetDocumentPathByGlobalID(string repositoryName, string globalID);

        ///<summary>
        /// Gets documents that can be exported. Only documents that ar imported from this source can be exported!
        ///</summary>
        /// 
        [OperationContract]
        ObjectTagCollection GetObjectTagsForExportEx(string repositoryName, Expression filter,  List<string> propertyNames, int pageIndex, int pageSize);

        ///<summary>
        /// Gets documents for export (only for this server). If item is deleted, returns null.
        ///</summary>
        /// 
        [OperationContract]
        ObjectTag GetObjectTagForExportByGlobalID(string repositoryName, string globalID, List<string> propertyNames);

        ///<summary>
        /// Gets document by item for export (only for this server). If item is deleted, returns null.
        ///</summary>
        /// 
        [OperationContract]
        ObjectTag GetObjectTagForExportByItemID(string repositoryName, string itemID, List<string> propertyNames);


        ///<summary>
        /// Gets property values by id
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="category"></param>
        ///<param name="id"></param>
        ///<param name="revisionID"></param>
        ///<param name="propertyNames"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        System.Collections.ObjectModel.Collection<Property> ExportPropertyValues(string repositoryName, 
                                                                           BusinessObjectCategory category,
                                                                                          string id, 
                                                                                          string revisionID,
                                                                                          List<string> propertyNames);

        ///<summary>
        /// Gets a global revision id for first revision that cna be updated
        ///</summary>
        ///<returns></returns>
        /// 
        [OperationContract]
        string GetGlobalRevisionIDForFirstRevisionThatCanBeUpdated(string repositoryName, BusinessObjectCategory category, string globalID);



        ///<summary>
        /// Exports the external references of an item (document or object tag only).
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="category"></param>
        ///<param name="itemID"></param>
        ///<param name="cadOnly"></param>
        ///<param name="pageIndex"></param>
        ///<param name="pageSize">if negative means size all</param>
        ///<returns></returns>
        /// 
        [OperationContract]
        List<DmsEntityReference> ExportReferences(string repositoryName, BusinessObjectCategory category, string itemID, bool cadOnly, int pageIndex, int pageSize);

        ///<summary>
        /// Export tag-document relations from document's DocumentObjectLink properties. Used when document is part of tag.
        /// Only documents which revisions are imported by this import source are used(will be exported). Main use is WFX export.
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="category"></param>
        ///<param name="itemID"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        List<DmsTagDocRelation> ExportTagDocRelationsGlobalIDs(string repositoryName, BusinessObjectCategory category, string itemID);



        ///<summary>
        /// Writes specified documentRevision content to stream. Content can be of any type (revision,native,converted,sign).
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="documentID"></param>
        /// <param name="revisionID"></param>
        /// <param name="type"></param>
        /// <param name="contentDataType"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        /// 
        [OperationContract]
        bool WriteDocumentRevisionToStream(string              repositoryName,
                                           string              documentID, 
                                           string              revisionID, 
                                           ContentType         type, 
                                           ContentDataType     contentDataType,
                                           IContentStreamCallback stream);


        ///<summary>
        /// Writes specified itemID 
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="documentID"></param>
        /// <param name="contentItemID"></param>
        /// <param name="contentDataType"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        /// 
        [OperationContract]
        bool WriteDocumentRevisionContentItemToStream(string repositoryName,
                                                      string documentID,
                                                      string contentItemID,
                                                      ContentDataType contentDataType,
                                                      IContentStreamCallback stream);

        ///<summary>
        /// Writes content specified by contentItemID to the given stream.
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="contentItemID"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        /// 
        [OperationContract]
        bool WriteContentItemToStream(string repositoryName,
                                                int contentItemID,
                                                IContentStreamCallback stream);

        #endregion
        #region PropertyIndexing

        ///<summary>
        ///Get all document content items (native, rendition, sign) for the document, or just for the specified revision.
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="documentID"></param>
        /// <param name="revisionID"></param>
        /// 
        [OperationContract]
        List<ContentItem> GetDocumentContentItems(string repositoryName, string documentID, string revisionID);

        ///<summary>
        /// Update content index for specific content item
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="documentID"></param>
        ///<param name="contentItemID"></param>
        ///<param name="contentUTF8"></param>
        /// 
        [OperationContract(IsOneWay = true)]
        void UpdateContentIndex(string repositoryName, string documentID, string contentItemID, char[] contentUTF8);

        ///<summary>
        /// Updates the thumbnail of the specified document using the specified content type and stream
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="documentID"></param>
        ///<param name="cType"></param>
        ///<param name="fileName"></param>
        /// 
        [OperationContract]
        void UpdateContentThumbnailFromFile(string repositoryName, string documentID, ContentType cType, string fileName);

        ///<summary>
        /// Gets document IDs that do not have an valid thumbnail (with no content)
        ///</summary>
        ///<returns></returns>
        /// 
        [OperationContract]
        IEnumerable<string> GetUnindexedDocuments(string repositoryName);

        ///<summary>
        /// Gets document IDs that do not have an valid thumbnail (with no content)
        ///</summary>
        ///<returns></returns>
        /// 
        [OperationContract]
        IEnumerable<string> GetDocumentsWithoutThumbnail(string repositoryName);

        ///<summary>
        /// Removes all thumbnails which do not have any content.
        ///</summary>
        /// 
        [OperationContract(IsOneWay = true)]
        void ClearEmptyThumbnails(string repositoryName);

        ///<summary>
        /// Removes all full text indexes which do not have any content.
        ///</summary>
        /// 
        [OperationContract(IsOneWay = true)]
        void ClearEmptyFullTextIndex(string repositoryName);


        ///<summary>
        /// Gets server time
        ///</summary>
        ///<returns></returns>
        /// 
        [OperationContract]
        DateTime GetServerTime(string repositoryName);

        ///<summary>
        /// This is called when import is complete
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="rebuildPropertyIndexes"></param>
        ///<param name="runDashboardSP">Run CreateDashboardSnapshots</param>
        /// 
        [OperationContract]
        void ImportCompleted(string repositoryName, bool rebuildPropertyIndexes , bool runDashboardSP);

        ///<summary>
        /// Gets document references. 
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="revisionID"></param>
        ///<param name="direction"></param>
        /// <param name="partsOnly"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        DocumentReferenceCollection GetDocumentReferences(string repositoryName, string revisionID, bool partsOnly, ReferenceDirection direction);

        ///<summary>
        /// Gets object tags referenced.
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="revisionID"></param>
        ///<param name="direction"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        ObjectTagReferenceCollection GetObjectTagReferences(string repositoryName, string revisionID, ReferenceDirection direction);

        ///<summary>
        /// Gets document revision IDs that are related to the specifiec object tag
        ///</summary>
        [OperationContract]
        DocumentCollection GetRelatedDocuments(string repositoryName, string tagRevisionID);

        ///<summary>
        /// Gets object tag revision IDs that are related to the specifiec object tag
        ///</summary>
        /// 
        [OperationContract]
        ObjectTagCollection GetRelatedObjectTags(string repositoryName, string docRevisionID);
        #endregion

        #region PostProcessing


        /// <summary>
        ///  Gets list of all empty folder global ids in the system
        /// </summary>
        [OperationContract]
        List<string> GetEmptyFolders(string repositoryName);

        ///<summary>
        /// Deletes all the empty folders with ALL enterprise permissions based on a list of
        /// foldes <paramref name="emptyFolderGlobalIds"/>
        ///</summary>
        ///<param name="emptyFolderGlobalIds"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        int DeleteEmptyFoldersByGlobalId(string repositoryName, List<string> emptyFolderGlobalIds);

        ///<summary>
        /// Gets current owner of the document
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="documentGlobalID"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        string GetOwnerForDocument(string repositoryName, string documentGlobalID);

        ///<summary>
        /// Releases the ownership of the current document if the current owner is correct
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="documentGlobalID"></param>
        ///<param name="currentOwner"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        bool ReleaseOwnershipForDocument(string repositoryName, string documentGlobalID, string currentOwner);

        /// <summary>
        /// When the remote service detects that an item of the specified category
        /// does not exists in the source PDM anymore, it marks the global ID as deleted
        /// </summary>
        [OperationContract]
        void MarkItemsAsDeletedFromSource(string repositoryName, BusinessObjectCategory category, List<string> globalIDs, string sourceName);

        ///<summary>
        /// Hard deletes the items marked as deleted.
        /// Also deletes items which are in our DB but the remote system is not publishing
        ///  as it should be based on the ImportSource.PublishFileTypes.
        ///</summary>
        /// 
        [OperationContract]
        void PurgeDeletedItems(string repositoryName);

        ///<summary>
        /// Hard deletes the revisions in the obsolete revisions list, and their identities
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="obsoleteRevisions"></param>
        /// 
        [OperationContract]
        void RemoveObsoleteDocumentRevisions(string repositoryName,List<int> obsoleteRevisions);

        ///<summary>
        /// Hard deletes the revisions in the obsolete revisions list, and their identities
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="obsoleteRevisions"></param>
        /// 
        [OperationContract]
        void RemoveObsoleteObjectTagRevisions(string repositoryName, List<int> obsoleteRevisions);

        ///<summary>
        /// Deletes all rendition, renditon redline, CAD redline and signed files, also deletes "apiread" content
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="documentID"></param>
        ///<param name="revisionID"></param>
        /// 
        [OperationContract]
        void DeleteAllNativeContent(string repositoryName, string documentID, string revisionID);

        /// <summary>
        /// Gets all document GlobalIDs thatthis server is importing
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="sourceName"></param>
        /// <param name="onlyAutoDelete"></param>
        /// <returns></returns>
        /// 
        [OperationContract]
        List<string> GetAllDocumentGlobalIDs(string repositoryName, string sourceName, bool onlyAutoDelete);


        /// <summary>
        /// Gets all object tag GlobalIDs thatthis server is importing
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="sourceName"></param>
        /// <param name="onlyAutoDelete"></param>
        /// <returns></returns>
        /// 
        [OperationContract]
        List<string> GetAllObjectTagGlobalIDs(string repositoryName, string sourceName, bool onlyAutoDelete);


        /// <summary>
        /// Checks wether the revision ids in the set are different from the revision ids stored by this server
        /// </summary>
        /// 
        [OperationContract]
        List<string> CheckUpdateRequiredForItem(string repositoryName, string sourceName, List<FSObjectState> documents, ITaskProgress taskProgress = null, int minPercentProgress = 0, int maxPercentProgress = 100, string messageReport = null);

        /// <summary>
        /// Checks wether the revision ids in the set are different from the revision ids stored by this server
        /// </summary>
        /// 
        [OperationContract]
        List<string> CheckUpdateRequiredForProjects(string repositoryName, string sourceName, List<FSObjectState> documents);

        #endregion



        ///<summary>
        /// Finds an item by global id. Returns null if doesn't exists
        ///</summary>
        ///<param name="repositoryName"></param>
        ///<param name="category"></param>
        ///<param name="globalID"></param>
        ///<returns></returns>
        /// 
        [OperationContract]
        RevisionedItemBase TryGetItemByGlobalID(string repositoryName, BusinessObjectCategory category, string globalID);

        /// <summary>
        /// Gets the import source features for the current import source for the document with the UniqueNumber
        /// interally, this method executes the stored procedure CAD_SP_GetDocumentPublisherByNumber
        /// </summary>
        [OperationContract]
        ImportSource ResolveImportSourceFromUniqueNumber(string repositoryName, BusinessObjectCategory category, string unniqueNumber, out string globalID);

        /// <summary>
        /// Gets all project GlobalIDs thatthis server is importing
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="sourceName"></param>
        /// <param name="onlyAutoDelete"></param>
        /// <returns></returns>
        /// 
        [OperationContract]
        List<string> GetAllProjectGlobalIDs(string repositoryName, string sourceName, bool onlyAutoDelete);


        ///<summary>
        /// Returns all import sources that are registered in the ECM system.
        ///</summary>
        /// 
        [OperationContract]
        List<ImportSource> GetAllImportSources(string repositoryName);

        #region Required for post processes.

        /// <summary>
        /// The method UpdateExistingContentItemsWithRelatedRevisionData requires a way to update existing 
        /// contentitems to ensure that the document properties like the document number and title are 
        /// available from the content item. In the initial iteration, the method operated from the EnterpriseService
        /// but the method exposed a flaw in that it could not be used via the WCF service as the Method exceeds the 
        /// message size configured by the registry. The result was that the method was moved to the Daemon (so it was available).
        /// The issue is that some installations dont run the daemon on the server that hosts our Site engines, so none of the daemon methods
        /// are available. The Method needed to replicate the code for this method etc is large and it is important that the methods don't fall out 
        /// of sync. The ECMSiteEngineSwitch.exe makes calls that require the method and it doesnt make sense to replicate the functionality.
        /// Instead the method is exposed via the EnterpriseService.
        /// </summary>
        /// <param name="repositoryName">The Repository Name to use to resolve the connection for the actual database</param>
        /// <param name="contentItemId">The ContentItem to update - this is only a reference to a document and not an actual file.</param>
        /// <returns></returns>
        /// 
        [OperationContract]
        System.Collections.Generic.Dictionary<ContentDataType, string> UpdateExistingContentItem_SetDocumentContentItemToUseMeridianStream(string repositoryName, int contentItemId);

        /// <summary>
        /// As part of the clean up process it we require the ability to find documents that have a stream assigned to the content item
        /// this method is exposed via the EnterpriseService as it needs to be executed across multiple servers.
        /// </summary>
        /// <param name="repositoryName">The Repository Name to use to resolve the connection for the actual database</param>
        /// <param name="excludeItemsUsingDatabaseContent">If True this will exclude the revisions that are stored natively i.e as BLOBs - There are some documents that already exist in this way and they will not need any updating as they will already be up to date</param>
        /// <param name="excludeItemsUsingTheMeridianStream">If True, this will exclude content items that have document source type of ixmefen.</param>
        /// <returns></returns>
        /// 
        [OperationContract]
        System.Collections.Generic.List<int> GetDocumentContentItemsWithStreamPath(string repositoryName, bool excludeItemsUsingDatabaseContent, bool excludeItemsUsingTheMeridianStream);

        /// <summary>
        /// It is possible this method will be required, either by the process or pre-existing code. Its probably safer to 
        /// implement it now, and be sure that it works as intended.
        /// It does however exeicted the risk that UpdateExistingContentItem_SetDocumentContentItemToUseMeridianStream fails
        /// because it is not available to use.
        /// </summary>
        /// <param name="repositoryName">The Repository Name to use to resolve the connection for the actual database</param>
        /// <param name="contentItemId">The ContentItem to update - this is only a reference to a document and not an actual file.</param>
        /// <returns></returns>
        /// 
        [OperationContract]
        System.Collections.Generic.Dictionary<ContentDataType, string> UpdateExistingContentItem_SetContentItemToUseContentFromDatabase(string repositoryName, int contentItemId);
        #endregion

        /// <summary>
        /// This takes only a repository name and returns nothing, so it works across the whole
        /// repository.
        /// </summary>
        [OperationContract]
        void SetMissingSecurityProfileIds(string repositoryName);

    }
}
