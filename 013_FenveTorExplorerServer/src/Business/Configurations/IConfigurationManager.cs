using System.Collections.Generic;

using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.DatabaseItems;
using FenveTor.Explorer.Common.BusinessObjects.Dashboard;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;

namespace FenveTor.ExplorerServer.Business.Configurations
{
    /// <summary>
    /// Represents the manager of system configurations
    /// </summary>
    public interface IConfigurationManager
    {         
        /// <summary>
        /// Gets configured properties in database of a given mode
        /// </summary>
        /// <param name="mode">mode (document, folder, area)</param>
        List<PropertyDefinition> GetConfiguredProperties(BusinessObjectCategory mode, RepositoryLayoutConfiguration repositoryLayoutConfiguration);

        /// <summary>
        /// Given property definition name, get the property definition for document category
        /// </summary>
        /// <param name="propertyName">CM property name</param>
        /// <returns>Property definition</returns>
        PropertyDefinition GetDocumentPropertyDefinition(string propertyName);

        /// <summary>
        /// Gets all document property definitions
        /// </summary>
        /// <param name="forDisplay">flag whether user only wants to get property definitions for display purpose</param>
        /// <returns>List of property definitions</returns>
        List<PropertyDefinition> GetDocumentPropertyDefinitions(bool forDisplay);    
        
        /// <summary>
        /// Returns all available document types
        /// </summary>
        /// <returns>List of document types</returns>
        List<DocumentType> GetAllDocumentTypes();

        /// <summary>
        /// Gets document type of a given name
        /// </summary>
        /// <param name="documentTypeName">Name of the document type</param>
        /// <returns>Document type of a given name, returns null if not found</returns>
        DocumentType GetDocumentType(string documentTypeName);

        /// <summary>
        /// Given property definition name, get the property definition for objecttag category
        /// </summary>
        /// <param name="propertyName">CM property name</param>
        /// <returns>Property definition</returns>
        PropertyDefinition GetObjectTagPropertyDefinition(string propertyName);

        /// <summary>
        /// Gets all objecttag property definitions
        /// </summary>
        /// <param name="forDisplay">flag if user wants to only get metadata for displaying purposes</param>
        /// <returns>List of property definitions</returns>
        List<PropertyDefinition> GetObjectTagPropertyDefinitions(bool forDisplay);

        /// <summary>
        /// Gets all folder property definitions
        /// </summary>
        /// <returns>List of property definitions</returns>
        List<PropertyDefinition> GetFolderPropertyDefinitions();

        /// <summary>
        /// Returns all available objecttag types
        /// </summary>
        /// <returns>List of objecttag types</returns>
        List<ObjectTagType> GetAllObjectTagTypes();

        /// <summary>
        /// Given property definition name, get the property definition for area category
        /// </summary>
        /// <param name="propertyName">CM property name</param>
        /// <returns>Property definition</returns>
        PropertyDefinition GetAreaPropertyDefinition(string propertyName);

        /// <summary>
        /// Gets all project/area property definitions
        /// </summary>
        /// <param name="forDisplay">flag if user wants to only get metadata for displaying purposes</param>
        /// <returns>List of property definitions</returns>
        List<PropertyDefinition> GetAreaPropertyDefinitions(bool forDisplay);

        /// <summary>
        /// Returns all availble project types
        /// </summary>
        /// <returns>List of project types</returns>
        List<AreaType> GetAllProjectTypes();

        /// <summary>
        /// Returns all document reference types
        /// </summary>
        List<DocumentReferenceType> GetAllDocumentReferenceTypes();

        /// <summary>
        /// Returns all objecttag reference types
        /// </summary>
        List<ObjectTagReferenceType> GetAllObjectTagReferenceTypes();

        /// <summary>
        /// Adds a custom document property
        /// </summary>
        /// <param name="propertyDefinition">Custom property definition to be added</param>
        void CreateCustomDocumentProperty(PropertyDefinition propertyDefinition);

        /// <summary>
        /// Adds a custom objecttag property
        /// </summary>
        /// <param name="propertyDefinition">Custom property definition to be added</param>
        void CreateCustomObjectTagProperty(PropertyDefinition propertyDefinition);

        /// <summary>
        /// Adds a custom area property
        /// </summary>
        /// <param name="propertyDefinition">Custom property definition to be added</param>
        void CreateCustomAreaProperty( PropertyDefinition propertyDefinition);
        
        /// <summary>
        /// Adds document type
        /// </summary>
        /// <param name="docType">document type</param>
        void CreateDocumentType(DocumentType docType);

        /// <summary>
        /// Adds an objecttag type
        /// </summary>
        /// <param name="tagType">objecttag type</param>
        void CreateObjectTagType(ObjectTagType tagType);

        /// <summary>
        /// Adds a project type
        /// </summary>
        /// <param name="areaType">project type</param>
        int CreateProjectType(AreaType areaType);

        /// <summary>
        /// Adds a document reference type
        /// </summary>
        void CreateDocumentReferenceType(DocumentReferenceType refType);

        /// <summary>
        /// Adds an objecttag reference type
        /// </summary>
        void CreateObjectTagReferenceType(ObjectTagReferenceType refType);      
    
        /// <summary>
        /// Updates document property display name
        /// </summary>
        /// <param name="propertyNames">list of property names</param>
        /// <param name="newDisplayNames">list of new display names</param>
        void UpdateDocumentPropertyDisplayName( List<string> propertyNames, List<string> newDisplayNames);        
        
        /// <summary>
        /// Updates document property values for custom properties
        /// </summary>
        void UpdateDocumentProperty(List<PropertyDefinition> propertyDefs);

        /// <summary>
        /// The map is keyed by property name, and its value is the new visibility flag.
        /// </summary>
        void UpdateDocumentPropertyVisibility(Dictionary<string, bool> visibilityMap);

        /// <summary>
        /// Updates objecttag property display name
        /// </summary>
        /// <param name="propertyNames">list of property names</param>
        /// <param name="newDisplayNames">list of new display names</param>
        void UpdateObjectTagPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames);

        /// <summary>
        /// Updates objecttag property values for custom properties
        /// </summary>
        void UpdateObjectTagProperty(List<PropertyDefinition> propertyDefs);

        /// <summary>
        /// Updates project property display name
        /// </summary>
        /// <param name="propertyNames">list of property names</param>
        /// <param name="newDisplayNames">list of new display names</param>
        void UpdateAreaPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames);
    
        /// <summary>
        /// Updates project property values for custom properties
        /// </summary>
        void UpdateAreaProperty(List<PropertyDefinition> propertyDefs);

        /// <summary>
        /// Updates document reference type display name
        /// </summary>
        /// <param name="typeName">type name</param>
        /// <param name="newDisplayName">new display name</param>  
        void UpdateDocumentReferenceTypeDisplayName(string typeName, string newDisplayName, bool isPart);

        /// <summary>
        /// Updates objecttag reference type display name
        /// </summary>
        /// <param name="typeName">type name</param>
        /// <param name="newDisplayName">new display name</param>        
        void UpdateObjectTagReferenceTypeDisplayName(string typeName, string newDisplayName);
                        
        /// <summary>
        /// Updates document type display name
        /// </summary>
        /// <param name="typeName">type name</param>
        /// <param name="newDisplayName">new display name</param> 
        void UpdateDocumentTypeDisplayName(string typeName, string newDisplayName);

        /// <summary>
        /// Updates objecttag type display name
        /// </summary>
        /// <param name="typeName">type name</param>
        /// <param name="newDisplayName">new display name</param> 
        void UpdateObjectTagTypeDisplayName(string typeName, string newDisplayName);

        /// <summary>
        /// Updates project type display name
        /// </summary>
        /// <param name="typeName">type name</param>
        /// <param name="newDisplayName">new display name</param> 
        void UpdateAreaTypeDisplayName(string typeName, string newDisplayName);

        /// <summary>
        /// Reloads the configuration, so callers see property, type and query changes made since
        /// the last load.
        /// </summary>
        void ReloadConfiguration();

        /// <summary>
        /// Gets the document precondition expression object
        /// </summary>
        /// <param name="preconditionID">mode</param>
        Expression GetDocumentPreConditionExpression(string preconditionID);

        /// <summary>
        /// Gets the objecttag precondition expression object
        /// </summary>
        /// <param name="preconditionID">mode</param>
        Expression GetObjectTagPreConditionExpression(string preconditionID);

        /// <summary>
        /// Gets the project precondition expression object
        /// </summary>
        /// <param name="preconditionID">mode</param>
        Expression GetAreaPreConditionExpression(string preconditionID);

        /// <summary>
        /// Gets all the document queries
        /// </summary>
        List<DocumentQueryDefinition> GetAllDocumentQueries();

        /// <summary>
        /// Gets all the objecttag queries
        /// </summary>
        List<ObjectTagQueryDefinition> GetAllObjectTagQueries();

        /// <summary>
        /// Gets all the project queries
        /// </summary>
        List<AreaQueryDefinition> GetAllAreaQueries();

        /// <summary>
        /// Renames a document query. oldName selects the query to rename.
        /// </summary>
        void RenameDocumentQuery(string oldName, string newName);

        /// <summary>
        /// Renames an objecttag query. oldName selects the query to rename.
        /// </summary>
        void RenameObjectTagQuery(string oldName, string newName);

        /// <summary>
        /// Renames an area query. oldName selects the query to rename.
        /// </summary>
        void RenameAreaQuery(string oldName, string newName);

        /// <summary>
        /// Creates a document query from the given definition.
        /// </summary>
        void CreateDocumentQuery(DocumentQueryDefinition query);

        /// <summary>
        /// Updates an existing document query with the given definition.
        /// </summary>
        void UpdateDocumentQuery(DocumentQueryDefinition query);

        /// <summary>
        /// Creates an objecttag query from the given definition.
        /// </summary>
        void CreateObjectTagQuery(ObjectTagQueryDefinition query);

        /// <summary>
        /// Updates an existing objecttag query with the given definition.
        /// </summary>
        void UpdateObjectTagQuery(ObjectTagQueryDefinition query);

        /// <summary>
        /// Creates an area query from the given definition.
        /// </summary>
        void CreateAreaQuery(AreaQueryDefinition query);

        /// <summary>
        /// Updates an existing area query with the given definition.
        /// </summary>
        void UpdateAreaQuery(AreaQueryDefinition query);

        /// <summary>
        /// Deletes the given area query.
        /// </summary>
        void DeleteAreaQuery(AreaQueryDefinition query);

        /// <summary>
        /// Deletes the given document query.
        /// </summary>
        void DeleteDocumentQuery(DocumentQueryDefinition query);

        /// <summary>
        /// Deletes the given objecttag query.
        /// </summary>
        void DeleteObjectTagQuery(ObjectTagQueryDefinition query);

        /// <summary>
        /// Returns the document properties that have database indexes.
        /// </summary>
        List<PropertyDefinition> GetDocumentIndexedProperties();

        /// <summary>
        /// Rebuilds the document property indexes to match the given repository layout.
        /// </summary>
        void RebuildDocumentPropertyIndexes(RepositoryLayoutConfiguration repositoryLayoutConfiguration);

        /// <summary>
        /// Rebuilds the full-text index over document properties.
        /// </summary>
        void RebuildDocumentPropertyTextIndex();

        /// <summary>
        /// Updates the database statistics on the content tables.
        /// </summary>
        void UpdateStatisticsOnContentTables();

        /// <summary>
        /// Rebuilds the area property indexes to match the given repository layout.
        /// </summary>
        void RebuildAreaPropertyIndexes(RepositoryLayoutConfiguration repositoryLayoutConfiguration);

        /// <summary>
        /// Rebuilds the full-text index over area properties.
        /// </summary>
        void RebuildAreaPropertyTextIndex();

        /// <summary>
        /// Returns the objecttag properties that have database indexes.
        /// </summary>
        List<PropertyDefinition> GetObjectTagIndexedProperties();

        /// <summary>
        /// Rebuilds the objecttag property indexes to match the given repository layout.
        /// </summary>
        void RebuildObjectTagPropertyIndexes(RepositoryLayoutConfiguration repositoryLayoutConfiguration);

        /// <summary>
        /// Rebuilds the full-text index over objecttag properties.
        /// </summary>
        void RebuildObjectTagPropertyTextIndex();

        /// <summary>
        /// Lists the database objects of the system.
        /// </summary>
        List<DbItemDto> GetDatabaseObjects();

        /// <summary>
        /// Runs the raw query text against the named repository. The commit flag decides whether
        /// the changes are kept.
        /// </summary>
        List<QueryResult> ExecuteQueries(string repositoryName, string queryText, bool commit);

        /// <summary>
        /// Deletes the document type with the given name.
        /// </summary>
        void DeleteDocumentType(string name);

        /// <summary>
        /// Deletes the objecttag type with the given name.
        /// </summary>
        void DeleteObjectTagType(string name);

        /// <summary>
        /// Deletes the area type with the given name.
        /// </summary>
        void DeleteAreaType(string name);

        /// <summary>
        /// Deletes the document reference type with the given name.
        /// </summary>
        void DeleteDocumentReferenceType(string name);

        /// <summary>
        /// Deletes the objecttag reference type with the given name.
        /// </summary>
        void DeleteObjectTagReferenceType(string name);
        
        /// <summary>
        /// Returns the configured dashboard widgets.
        /// </summary>
        List<Widget> GetDashboardWidgets();

        /// <summary>
        /// Starts the collection of database statistics.
        /// </summary>
        void TriggerStatisticsCollection();
    }
}
