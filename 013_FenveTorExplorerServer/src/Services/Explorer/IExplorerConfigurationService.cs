using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.DatabaseItems;
using FenveTor.Explorer.Common.BusinessObjects.Dashboard;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using System.Collections.Generic;
using System.ServiceModel;

namespace FenveTor.ExplorerServer.Services.Explorer
{
    /// <summary>
    /// Service contract for CYDETOR Desktop Configuration Service
    /// </summary>
    [ServiceContract(Namespace = "http://vendor.example/enterpriseservices", Name = "CYDETORExplorerConfigurationService")]
    public interface IExplorerConfigurationService
    {
        /// <summary>
        /// Gets the document property definitions for display.
        /// </summary>
        [OperationContract]
        List<PropertyDefinition> GetDocumentPropertyDefinitionsForDisplay(string repositoryName);

        /// <summary>
        /// Gets the object tag property definitions for display.
        /// </summary>
        [OperationContract]
        List<PropertyDefinition> GetObjectTagPropertyDefinitionsForDisplay(string repositoryName);

        /// <summary>
        /// Gets the area property definitions for display.
        /// </summary>
        [OperationContract]
        List<PropertyDefinition> GetAreaPropertyDefinitionsForDisplay(string repositoryName);

        /// <summary>
        /// Gets all document queries.
        /// </summary>
        [OperationContract]
        List<DocumentQueryDefinition> GetAllDocumentQueries(string repositoryName);

        /// <summary>
        /// Gets all object tag queries.
        /// </summary>
        [OperationContract]
        List<ObjectTagQueryDefinition> GetAllObjectTagQueries(string repositoryName);

        /// <summary>
        /// Gets all area queries.
        /// </summary>
        [OperationContract]
        List<AreaQueryDefinition> GetAllAreaQueries(string repositoryName);

        /// <summary>
        /// Gets database objects.
        /// </summary>
        [OperationContract]
        List<DbItemDto> GetDatabaseObjects(string repositoryName);

        /// <summary>
        /// Executes queries.
        /// </summary>
        [OperationContract]
        List<QueryResult> ExecuteQueries(string repositoryName, string queryText, bool commit);

        /// <summary>
        /// Gets all document property definitions.
        /// </summary>
        [OperationContract]
        List<PropertyDefinition> GetAllDocumentPropertyDefinitions(string repositoryName);

        /// <summary>
        /// Gets all object tag property definitions.
        /// </summary>
        [OperationContract]
        List<PropertyDefinition> GetAllObjectTagPropertyDefinitions(string repositoryName);

        /// <summary>
        /// Gets all area property definitions.
        /// </summary>
        [OperationContract]
        List<PropertyDefinition> GetAllAreaPropertyDefinitions(string repositoryName);

        /// <summary>
        /// Gets all document reference types.
        /// </summary>
        [OperationContract]
        List<DocumentReferenceType> GetAllDocumentReferenceTypes(string repositoryName);

        /// <summary>
        /// Gets all object tag reference types.
        /// </summary>
        [OperationContract]
        List<ObjectTagReferenceType> GetAllObjectTagReferenceTypes(string repositoryName);

        /// <summary>
        /// Gets all document types.
        /// </summary>
        [OperationContract]
        List<DocumentType> GetAllDocumentTypes(string repositoryName);

        /// <summary>
        /// Gets all object tag types.
        /// </summary>
        [OperationContract]
        List<ObjectTagType> GetAllObjectTagTypes(string repositoryName);

        /// <summary>
        /// Gets all project types.
        /// </summary>
        [OperationContract]
        List<AreaType> GetAllProjectTypes(string repositoryName);

        /// <summary>
        /// Creates custom document property.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CreateCustomDocumentProperty(string repositoryName, PropertyDefinition propertyDefinition);

        /// <summary>
        /// Creates custom object tag property.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CreateCustomObjectTagProperty(string repositoryName, PropertyDefinition propertyDefinition);

        /// <summary>
        /// Creates custom area property.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CreateCustomAreaProperty(string repositoryName, PropertyDefinition propertyDefinition);

        /// <summary>
        /// Creates project type.
        /// </summary>
        [OperationContract]
        void CreateProjectType(string repositoryName, string name, string displayName);

        /// <summary>
        /// Creates document type.
        /// </summary>
        [OperationContract]
        void CreateDocumentType(string repositoryName, string name, string displayName);

        /// <summary>
        /// Creates document reference type.
        /// </summary>
        [OperationContract]
        void CreateDocumentReferenceType(string repositoryName, string name, string displayName, bool isPart);

        /// <summary>
        /// Creates object tag type.
        /// </summary>
        [OperationContract]
        void CreateObjectTagType(string repositoryName, string name, string displayName);

        /// <summary>
        /// Creates object tag reference type.
        /// </summary>
        [OperationContract]
        void CreateObjectTagReferenceType(string repositoryName, string name, string displayName);

        /// <summary>
        /// Updates document property display names.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateDocumentPropertyDisplayNames(string repositoryName, List<string> propertyName, List<string> newDisplayName);

        /// <summary>
        /// Updates object tag property display names.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateObjectTagPropertyDisplayNames(string repositoryName, List<string> propertyNames, List<string> newDisplayNames);

        /// <summary>
        /// Updates area property display names.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateAreaPropertyDisplayNames(string repositoryName, List<string> propertyNames, List<string> newDisplayNames);

        /// <summary>
        /// Updates document property.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateDocumentProperty(string repositoryName, List<PropertyDefinition> propertyDefs);

        /// <summary>
        /// Updates object tag property.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateObjectTagProperty(string repositoryName, List<PropertyDefinition> propertyDefs);

        /// <summary>
        /// Updates area property.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateAreaProperty(string repositoryName, List<PropertyDefinition> propertyDefs);

        /// <summary>
        /// Updates document property visibility.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateDocumentPropertyVisibility(string repositoryName, Dictionary<string, bool> visibilityMap);

        /// <summary>
        /// Updates document type display name.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateDocumentTypeDisplayName(string repositoryName, string typeName, string newDisplayName);

        /// <summary>
        /// Updates object tag type display name.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateObjectTagTypeDisplayName(string repositoryName, string typeName, string newDisplayName);

        /// <summary>
        /// Updates area type display name.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateAreaTypeDisplayName(string repositoryName, string typeName, string newDisplayName);

        /// <summary>
        /// Updates document reference type.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateDocumentReferenceType(string repositoryName, string typeName, string newDisplayName, bool isPart);

        /// <summary>
        /// Updates object tag reference type.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateObjectTagReferenceType(string repositoryName, string typeName, string newDisplayName);

        /// <summary>
        /// Renames document query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RenameDocumentQuery(string repositoryName, string oldName, string newName);

        /// <summary>
        /// Renames object tag query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RenameObjectTagQuery(string repositoryName, string oldName, string newName);

        /// <summary>
        /// Renames area query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RenameAreaQuery(string repositoryName, string oldName, string newName);

        /// <summary>
        /// Creates document query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CreateDocumentQuery(string repositoryName, DocumentQueryDefinition query);

        /// <summary>
        /// Updates document query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateDocumentQuery(string repositoryName, DocumentQueryDefinition query);

        /// <summary>
        /// Deletes document query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DeleteDocumentQuery(string repositoryName, DocumentQueryDefinition query);

        /// <summary>
        /// Creates object tag query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CreateObjectTagQuery(string repositoryName, ObjectTagQueryDefinition query);

        /// <summary>
        /// Updates object tag query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateObjectTagQuery(string repositoryName, ObjectTagQueryDefinition query);

        /// <summary>
        /// Deletes object tag query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DeleteObjectTagQuery(string repositoryName, ObjectTagQueryDefinition query);

        /// <summary>
        /// Creates area query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CreateAreaQuery(string repositoryName, AreaQueryDefinition query);

        /// <summary>
        /// Updates area query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateAreaQuery(string repositoryName, AreaQueryDefinition query);

        /// <summary>
        /// Deletes area query.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DeleteAreaQuery(string repositoryName, AreaQueryDefinition query);

        /// <summary>
        /// Rebuilds full text indexes.
        /// </summary>
        [OperationContract]
        void RebuildFullTextIndexes(string repositoryName);

        /// <summary>
        /// Rebuilds document property indexes.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RebuildDocumentPropertyIndexes(string repositoryName);

        /// <summary>
        /// Rebuilds document property text indexes.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RebuildDocumentPropertyTextIndex(string repositoryName);

        /// <summary>
        /// Rebuilds object tag property indexes.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RebuildObjectTagPropertyIndexes(string repositoryName);

        /// <summary>
        /// Rebuilds object tag property text indexes.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RebuildObjectTagPropertyTextIndex(string repositoryName);

        /// <summary>
        /// Rebuilds object tag property indexes.
        /// </summary>
        [OperationContract(IsOneWay = true, Name = "RebuildObjectTagPropertyIndexesForProperties")]
        void RebuildObjectTagPropertyIndexes(string repositoryName, List<string> propertyNames);

        /// <summary>
        /// Rebuilds area property indexes.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RebuildAreaPropertyIndexes(string repositoryName);

        /// <summary>
        /// Rebuilds area property text indexes.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RebuildAreaPropertyTextIndex(string repositoryName);

        /// <summary>
        /// Validates layout configuration.
        /// </summary>
        [OperationContract]
        bool ValidateLayoutConfiguration(string repositoryName, RepositoryLayoutConfiguration layout);

        /// <summary>
        /// Gets all security areas.
        /// </summary>
        [OperationContract]
        AreaCollection GetAllSecurityAreas(string repositoryName);

        /// <summary>
        /// Gets security root area.
        /// </summary>
        [OperationContract]
        Area GetSecurityRootArea(string repositoryName);

        /// <summary>
        /// Gets import source root folders.
        /// </summary>
        List<Folder> GetImportSourceRootFolders(string repositoryName);

        /// <summary>
        /// Creates security area.
        /// </summary>
        [OperationContract]
        void CreateSecurityArea(string repositoryName, string name);

        /// <summary>
        /// Gets item count.
        /// </summary>
        [OperationContract]
        int GetItemCount(string repositoryName, BusinessObjectCategory category, string preconditionID);

        /// <summary>
        /// Checks if user has global permission.
        /// </summary>
        [OperationContract]
        bool CheckIfUserHasGlobalPermission(string repository, ItemPermission permission);

        /// <summary>
        /// Gets dashboard widgets.
        /// </summary>
        [OperationContract]
        List<Widget> GetDashboardWidgets(string repositoryName);
    }
}
