/*
 * Declares data access for repository configuration: property definitions, item and reference
 * types, saved queries, index and counter maintenance, layouts, data versions, raw query execution
 * and purging. Most operations come in parallel sets for documents, object tags and areas, so a
 * change to one kind usually has counterparts for the others. The sets are uneven: visibility
 * updates and type groups exist only for documents, and areas have no reference types.
 */
using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.DatabaseItems;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.Explorer.Common.BusinessObjects.Comments;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.ExplorerServer.Data.Configurations
{
    public interface IApplicationConfigurationDao
	{
		#region property definitions
		/// <summary>
		/// Each collection getter returns a DbPropertyDefinitionCollection for a whole category,
		/// while the singular getters below return one PropertyDefinition looked up by a string
		/// name.
		/// </summary>
		DbPropertyDefinitionCollection GetDocumentPropertyDefinitions();
        DbPropertyDefinitionCollection GetObjectTagPropertyDefinitions();
        DbPropertyDefinitionCollection GetFolderPropertyDefinitions();
        DbPropertyDefinitionCollection GetAreaPropertyDefinitions();
        
		PropertyDefinition GetDocumentPropertyDefinition(string propertyName);
        PropertyDefinition GetObjectTagPropertyDefinition(string propertyName);
        PropertyDefinition GetAreaPropertyDefinition(string propertyName);
        
		/// <summary>
		/// System properties are looked up by the SystemProperty enum rather than by name and come
		/// back as DbPropertyDefinition.
		/// </summary>
		DbPropertyDefinition GetDocumentSystemProperty(SystemProperty systemProperty);
        DbPropertyDefinition GetObjectTagSystemProperty(SystemProperty systemProperty);
        DbPropertyDefinition GetAreaSystemProperty(SystemProperty systemProperty);
        
		void CreateDocumentProperty(PropertyDefinition propertyDefinition);
        void CreateObjectTagProperty(PropertyDefinition propertyDefinition);
        void CreateAreaProperty(PropertyDefinition propertyDefinition);

        void UpdateDocumentProperty(PropertyDefinition property);
        void UpdateObjectTagProperty(PropertyDefinition property);
        void UpdateAreaProperty(PropertyDefinition property);
        
		/// <summary>
		/// Property names and new display names arrive as two separate lists rather than as a map,
		/// unlike the visibility update below.
		/// </summary>
		void UpdateDocumentPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames);
        void UpdateObjectTagPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames);
        void UpdateAreaPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames);
        
		/// <summary>
		/// Takes a dictionary keyed by string with a bool value, so several properties can be
		/// changed in one call.
		/// </summary>
		void UpdateDocumentPropertyVisibility(Dictionary<string, bool> visibilityMap);
		#endregion

		#region document types
		List<DbDocType> GetAllDocumentTypes();
		/// <summary>
		/// Returns a keyed collection rather than a list, for callers that look types up by key.
		/// </summary>
		DbDocumentTypeIDKeyedCollection GetAllDocumentTypesKeyedCollection();
        List<DbObjectTagType> GetAllObjectTagTypes();
        DbObjectTagTypeIDKeyedCollection GetAllObjectTagTypesKeyedCollection();
        
		List<DbDocumentReferenceType> GetAllDocumentReferenceTypes();
        List<DbObjectTagReferenceType> GetAllObjectTagReferenceTypes();
		
		List<DbAreaType> GetAllAreaTypes();
        
		DbDocType GetDocumentType(string documentType);
        DbObjectTagType GetObjectTagType(string objectTagType);

        DbDocumentReferenceType GetDocumentReferenceType(string refTypeName);
        DbObjectTagReferenceType GetObjectTagReferenceType(string refTypeName);

        DbAreaType GetAreaType(string areaType);

		void CreateDocumentType(DocumentType docType);
        void CreateObjectTagType(ObjectTagType tagType);
		
		void CreateDocumentReferenceType(DocumentReferenceType refType);
        void CreateObjectTagReferenceType(ObjectTagReferenceType refType);

		/// <summary>
		/// The only type-creation call here that returns an int; its isProject flag is required for
		/// every area type.
		/// </summary>
		int CreateAreaType(AreaType areaType, bool isProject);
        
		void UpdateDocumentTypeDisplayName(string typeName, string newDisplayName);
        void UpdateObjectTagTypeDisplayName(string typeName, string newDisplayName);

        /// <summary>
        /// Only the document reference type display-name update carries an isPart flag; the object
        /// tag variant has none.
        /// </summary>
        void UpdateDocumentReferenceTypeDisplayName(string typeName, string newDisplayName, bool isPart);
        void UpdateObjectTagReferenceTypeDisplayName(string typeName, string newDisplayName);

        void UpdateAreaTypeDisplayName(string typeName, string newDisplayName);

		List<DbDocTypeGroup> GetDocumentTypeGroups();
		#endregion

		#region document queries
		List<DbQueryDefinition> GetAllDocumentQueries();
        List<DbQueryDefinition> GetAllObjectTagQueries();
        List<DbQueryDefinition> GetAllAreaQueries();
        
		void CreateDocumentQuery(DocumentQueryDefinition query);
		void UpdateDocumentQuery(DocumentQueryDefinition query);
        
		void CreateObjectTagQuery(ObjectTagQueryDefinition query);
		void UpdateObjectTagQuery(ObjectTagQueryDefinition query);
        
		void RemoveDocumentQuery(DocumentQueryDefinition query);
        void RemoveObjectTagQuery(ObjectTagQueryDefinition query);
        
		/// <summary>
		/// Renames take the old and new names as strings, while create, update and remove take the
		/// whole query definition.
		/// </summary>
		void RenameDocumentQuery(string oldName, string newName);
        void RenameObjectTagQuery(string oldName, string newName);
        void RenameAreaQuery(string oldName, string newName);
        #endregion

		#region database tuning
		/// <summary>
		/// Index rebuilds take a list of property names, so the caller chooses which property
		/// indexes to rebuild.
		/// </summary>
		void RebuildDocumentPropertyIndexes(List<string> propertyNames);
		void RebuildDocumentPropertyTextIndex();
		void UpdateDocumentCounters(int itemID);

        void UpdateStatisticsOnContentTables();

		void RebuildAreaPropertyIndexes(List<string> propertyNames);
		void RebuildAreaPropertyTextIndex();
        
		/// <summary>
		/// Dropping all property indexes exists for documents and object tags but not for areas.
		/// </summary>
		void DropAllDocumentPropertyIndexes();

        void RebuildObjectTagPropertyIndexes(List<string> propertyNames);
		void RebuildObjectTagPropertyTextIndex();
		void UpdateObjectTagCounters(int itemID);

        void DropAllObjectTagPropertyIndexes();
        
		void RebuildSystemIndexes();
		void RebuildFullTextIndexes();
		#endregion

		#region workspace layouts
		List<PropertyDefinition> GetConfiguredProperties(BusinessObjectCategory mode, RepositoryLayoutConfiguration layout);
		#endregion

		#region data version
		List<RepositoryDataVersion> GetDataVersions();
		#endregion

		#region area queries
		void CreateAreaQuery(AreaQueryDefinition query);
		void UpdateAreaQuery(AreaQueryDefinition query);
		void RemoveAreaQuery(AreaQueryDefinition query);
		#endregion

		#region database objects view manager
		List<DbItemDto> GetDatabaseObjects();
		/// <summary>
		/// Returns a list of QueryResult for the given text; commit has no default, so each caller
		/// must choose it.
		/// </summary>
		List<QueryResult> ExecuteQueries(string queryText, bool commit);
		#endregion

		#region purge
		/// <summary>
		/// The purge calls take no arguments and return nothing, while the delete calls below each
		/// take one type name.
		/// </summary>
		void PurgeAllDocuments();
        void PurgeAllObjectTags();
        void PurgeAllProjects();

		void DeleteDocumentType(string name);
        void DeleteObjectTagType(string name);
        void DeleteAreaType(string name);

		void DeleteDocumentReferenceType(string name);
        void DeleteObjectTagReferenceType(string name);
		#endregion
	}
}
