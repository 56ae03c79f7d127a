/*
 * Manages the configuration of a content repository's documents, object tags and areas: property
 * definitions and property sets, types, reference types, type groups, saved selection queries,
 * database indexes and bulk purges. Most public methods follow one pattern. Reads look in the
 * shared Cache under a key built from a CacheConstants template and Util.RepositoryName, and on a
 * miss load from a Core method and store the result. Writes call a Core method and then remove the
 * matching keys, so the next read reloads from the database. Provider-specific SQL comes from the
 * abstract Core members and command-text hooks, while the portable SQL is built here with
 * parameters from CreateDbParameters. Property rows are mapped by the nested
 * PropertyDefinitionExtractor through ExtractPropertyDefinition, and long maintenance calls change
 * the command timeout and restore it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Supports;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.DatabaseItems;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Indexes;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
using FenveTor.Supports;

using ConstantExpression = FenveTor.Explorer.Common.BusinessObjects.Expressions.ConstantExpression;
using Expression = FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression;
using Properties = FenveTor.ExplorerServer.Properties.ExplorerServer;
using QueryDefinition = FenveTor.Explorer.Common.BusinessObjects.QueryDefinition;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Configurations
{
    /// <summary>
    /// Provides the generic base for database configuration data access object implementations.
    /// </summary>
    public abstract class DbConfigurationDao : RelationalBaseDao, IApplicationConfigurationDao
    {
        #region Abstract Members

        /// <summary>
        /// Writes the new document type. CreateDocumentType removes both document type cache keys
        /// only after this returns, so an exception here leaves the cached lists as they were.
        /// </summary>
        protected abstract void CreateDocumentTypeCore(DocumentType docType);
        
        /// <summary>
        /// Writes the new object-tag type. CreateObjectTagType clears the object-tag type list and
        /// its keyed collection only after this returns.
        /// </summary>
        protected abstract void CreateObjectTagTypeCore(ObjectTagType tagType);
        
        /// <summary>
        /// Writes the new document reference type. CreateDocumentReferenceType removes the cached
        /// reference type list afterwards.
        /// </summary>
        protected abstract void CreateDocumentReferenceTypeCore(DocumentReferenceType refType);
        
        protected abstract void CreateObjectTagReferenceTypeCore(ObjectTagReferenceType refType);
        
        /// <summary>
        /// The int returned here is passed back unchanged by CreateAreaType, after the area type
        /// cache entry has been removed. isProject is forwarded exactly as the caller gave it.
        /// </summary>
        protected abstract int CreateAreaTypeCore(AreaType areaType, bool isProject);
        
        /// <summary>
        /// When called from UpdateDocumentTypeDisplayName, this receives a DocumentType with only
        /// Name and DisplayName set. An implementation used by that path can rely on no other
        /// fields.
        /// </summary>
        protected abstract void UpdateDocumentTypeCore(DocumentType docType);
        
        protected abstract void UpdateObjectTagTypeCore(ObjectTagType objecttagType);
        
        /// <summary>
        /// When called from UpdateDocumentReferenceTypeDisplayName, this receives only Name,
        /// DisplayName and IsPart.
        /// </summary>
        protected abstract void UpdateDocumentReferenceTypeCore(DocumentReferenceType referenceType);
        
        /// <summary>
        /// When called from UpdateObjectTagReferenceTypeDisplayName, this receives only Name and
        /// DisplayName.
        /// </summary>
        protected abstract void UpdateObjectTagReferenceTypeCore(ObjectTagReferenceType referenceType);
        
        /// <summary>
        /// EnsureDocumentTypeGroupExistance treats a result of 0 as "no group with this name" and
        /// then falls back to the default group. Implementations therefore report a missing group
        /// by returning 0.
        /// </summary>
        protected abstract int GetDocumentTypeGroupIDCore(string groupName);
        
        /// <summary>
        /// Called from EnsureDocumentTypeGroupExistance only for the "Default" group, with that
        /// text as both name and display name. The returned int is used as the group ID.
        /// </summary>
        protected abstract int CreateDocumentTypeGroupCore(string groupName, string displayName);
        
        /// <summary>
        /// Object-tag counterpart of GetDocumentTypeGroupIDCore. EnsureObjectTagTypeGroupExistance
        /// also reads 0 as "not found".
        /// </summary>
        protected abstract int GetObjectTagTypeGroupIDCore(string groupName);
        
        /// <summary>
        /// Called from EnsureObjectTagTypeGroupExistance only to create the "Default" object-tag
        /// group. Its result becomes the group ID.
        /// </summary>
        protected abstract int CreateObjectTagTypeGroupCore(string groupName, string displayName);

        /// <summary>
        /// GetIndexNames runs this with the command timeout raised to 300. RebuildSystemIndexes
        /// passes "IX_%" as the template for every table it walks.
        /// </summary>
        protected abstract List<string> GetIndexNamesCore(string tableName, string indexNameTemplate);

        /// <summary>
        /// Reached through CreateIndex, which changes neither the timeout nor any cache entry.
        /// </summary>
        protected abstract void CreateIndexCore(string tableName, IndexDefinition index);
        
        /// <summary>
        /// Reached through RemoveIndex with no timeout change and no cache work.
        /// </summary>
        protected abstract void RemoveIndexCore(string tableName, string indexName);
        
        /// <summary>
        /// RefreshIndex runs this with the timeout at 300 and resets it in a finally block.
        /// RebuildSystemIndexes calls it once for each matching index name.
        /// </summary>
        protected abstract void RefreshIndexCore(string tableName, string indexName);
        
        /// <summary>
        /// GetDataVersions returns this result directly, so every call reaches the provider with no
        /// caching.
        /// </summary>
        protected abstract List<RepositoryDataVersion> GetDataVersionsCore();

        /// <summary>
        /// Its string result is returned by CreateDocumentPropertySet, which then drops the cached
        /// document property set list.
        /// </summary>
        protected abstract string CreateDocumentPropertySetCore(PropertySet propertySet);

        /// <summary>
        /// CreateDocumentProperty rejects System properties before this runs and removes the cached
        /// document definitions afterwards.
        /// </summary>
        protected abstract void CreateDocumentPropertyCore(PropertyDefinition propertyDefinition);

        /// <summary>
        /// Returned through CreateObjectTagPropertySet, which then removes the object-tag property
        /// set cache key.
        /// </summary>
        protected abstract string CreateObjectTagPropertySetCore(PropertySet propertySet);

        /// <summary>
        /// Returned through CreateAreaPropertySet, which then removes the area property set cache
        /// key.
        /// </summary>
        protected abstract string CreateAreaPropertySetCore(PropertySet propertySet);

        /// <summary>
        /// CreateObjectTagProperty refuses System properties before this runs and clears the
        /// object-tag definition cache afterwards.
        /// </summary>
        protected abstract void CreateObjectTagPropertyCore(PropertyDefinition propertyDefinition);

        /// <summary>
        /// CreateAreaProperty refuses System properties before this runs and clears the area
        /// definition cache afterwards.
        /// </summary>
        protected abstract void CreateAreaPropertyCore(PropertyDefinition propertyDefinition);

        /// <summary>
        /// GetDocumentPropertySetsCore runs this text through PropertySetExtractor, which reads the
        /// set ID from column 0 with GetInt32 and the name from column 1. The column order of the
        /// returned SELECT is therefore fixed.
        /// </summary>
        protected abstract string GetDocumentPropertySetsCommandText();

        /// <summary>
        /// Read by PropertySetExtractor in the same way: an integer ID in column 0 and the name in
        /// column 1.
        /// </summary>
        protected abstract string GetObjectTagPropertySetsCommandText();

        /// <summary>
        /// Read by PropertySetExtractor in the same way: an integer ID in column 0 and the name in
        /// column 1.
        /// </summary>
        protected abstract string GetAreaPropertySetsCommandText();

        protected abstract string GetCreateDocumentPropertyColumnCommandText(
            string tableName, string columnName, PropertyDefinition propertyDefinition);

        protected abstract string GetCreateObjectTagPropertyColumnCommandText(
            string tableName, string columnName, PropertyDefinition propertyDefinition);

        protected abstract string GetCreateAreaPropertyColumnCommandText(
            string tableName, string columnName, PropertyDefinition propertyDefinition);

        protected abstract string GetCreateDocumentTypeCommandText();

        protected abstract string GetCreateObjectTagTypeCommandText();

        /// <summary>
        /// Called by the three Rebuild*PropertyIndexesCore methods. They pass the properties used
        /// by saved selections, the capped list of requested properties, the revision custom table
        /// name as tableName and the property table name as propertyTableName.
        /// </summary>
        protected abstract List<DbPropertyDefinition> RebuildPropertyIndexesCore(
            BusinessObjectCategory mode,
            List<DbPropertyDefinition> selectionProperties, List<DbPropertyDefinition> indexProperties,
            string tableName,
            string propertyTableName,
            DbPropertyDefinitionCollection allProperties);

        /// <summary>
        /// Receives only the document definitions whose IncludeInFullTextIndex is set, taken from
        /// the cached collection by RebuildDocumentPropertyTextIndex.
        /// </summary>
        protected abstract void RebuildDocumentPropertyFTI(List<DbPropertyDefinition> cachedProperties);

        /// <summary>
        /// Receives only the area definitions that have IncludeInFullTextIndex set.
        /// </summary>
        protected abstract void RebuildAreaPropertyFTI(List<DbPropertyDefinition> cachedProperties);

        /// <summary>
        /// Receives only the object-tag definitions that have IncludeInFullTextIndex set.
        /// </summary>
        protected abstract void RebuildObjectTagPropertyFTI(List<DbPropertyDefinition> cachedProperties);

        /// <summary>
        /// GetFolderPropertyDefinitions caches this collection per repository exactly as returned,
        /// without the category tagging applied by the other definition loaders.
        /// </summary>
        protected abstract DbPropertyDefinitionCollection GetFolderPropertyDefinitionsCore();

        /// <summary>
        /// The groups returned here get their DocTypes lists filled by
        /// GetDocumentTypeGroupsNonCache, which matches each type's GroupID to a group ID.
        /// </summary>
        protected abstract List<DbDocTypeGroup> GetDocumentTypeGroupsCore();

        /// <summary>
        /// Stored in the per-repository cache by GetAllDocumentTypes. The ID-keyed collection is
        /// built from that cached list, not from a second call here.
        /// </summary>
        protected abstract List<DbDocType> GetAllDocumentTypesCore();

        /// <summary>
        /// Stored in the per-repository cache by GetAllObjectTagTypes. The keyed collection is
        /// derived from the same list.
        /// </summary>
        protected abstract List<DbObjectTagType> GetAllObjectTagTypesCore();

        /// <summary>
        /// Stored in the per-repository cache by GetAllAreaTypes. GetAreaType searches that list by
        /// name.
        /// </summary>
        protected abstract List<DbAreaType> GetAllAreaTypesCore();

        protected abstract List<DbDocumentReferenceType> GetDocumentReferenceTypesCore();

        protected abstract List<DbObjectTagReferenceType> GetObjectTagReferenceTypesCore();

        protected abstract string GetUpdateObjectTagTypeCommandText();

        protected abstract string GetUpdateDocumentTypeCommandText();

        /// <summary>
        /// RebuildSystemIndexes walks these tables in the returned order and refreshes each index
        /// whose name matches "IX_%".
        /// </summary>
        protected abstract List<string> CreateTableListForReIndexingCore();

        #region - Abstract Properties -

        /// <summary>
        /// Passed as the tableName argument of RebuildPropertyIndexesCore during document index
        /// rebuilds.
        /// </summary>
        protected abstract string DocumentRevisionCustomTableName { get; }

        /// <summary>
        /// Passed as the propertyTableName argument of RebuildPropertyIndexesCore during document
        /// index rebuilds.
        /// </summary>
        protected abstract string DocumentPropertyTableName { get; }

        /// <summary>
        /// Passed as the tableName argument of RebuildPropertyIndexesCore during object-tag index
        /// rebuilds.
        /// </summary>
        protected abstract string ObjectTagRevisionCustomTableName { get; }

        /// <summary>
        /// Passed as the propertyTableName argument of RebuildPropertyIndexesCore during object-tag
        /// index rebuilds.
        /// </summary>
        protected abstract string ObjectTagPropertyTableName { get; }

        /// <summary>
        /// Passed as the tableName argument of RebuildPropertyIndexesCore during area index
        /// rebuilds.
        /// </summary>
        protected abstract string AreaRevisionCustomTableName { get; }

        /// <summary>
        /// Passed as the propertyTableName argument of RebuildPropertyIndexesCore during area index
        /// rebuilds.
        /// </summary>
        protected abstract string AreaPropertyTableName { get; }

        #endregion

        /// <summary>
        /// GetDatabaseObjects returns this list directly, without caching.
        /// </summary>
        protected abstract List<DbItemDto> GetDatabaseObjectsCore();

        /// <summary>
        /// When commit is true, ExecuteQueries logs the query text before this runs. The commit
        /// flag is passed through unchanged.
        /// </summary>
        protected abstract List<QueryResult> ExecuteQueriesCore(string queryText, bool commit);

        #endregion

        #region Constructor

        /// <summary>
        /// Stores nothing itself. Every dependency goes to RelationalBaseDao, which supplies the
        /// cache, logger and command helpers used throughout.
        /// </summary>
        protected DbConfigurationDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, DbUtil dbUtil, DbValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns data versions for all modules in ECM.
        /// </summary>
        /// <returns></returns>
        public List<RepositoryDataVersion> GetDataVersions()
        {
            // Not cached, so each call reaches the provider implementation.
            return GetDataVersionsCore();
        }

        /// <summary>
        /// Returns list of document property definitions.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public DbPropertyDefinitionCollection GetDocumentPropertyDefinitions()
        {
            // The key includes the repository name, so each repository gets its own cached
            // document definitions.
            string key = CacheConstants.Key_DocumentPropertyDefinitions_Template(Util.RepositoryName);
            DbPropertyDefinitionCollection propertyDefinition = Cache.Get<DbPropertyDefinitionCollection>(key);

            // A null from the cache counts as a miss. An empty collection, once cached, is
            // returned as is, unlike in GetAreaPropertyDefinitions.
            if (propertyDefinition == null)
            {
                // Each definition loaded here has PropertyItemType set to Document before the
                // collection is cached.
                propertyDefinition = GetDocumentPropertyDefinitionCore();
                Cache.Add(key, propertyDefinition);
            }

            return propertyDefinition;
        }

        /// <summary>
        /// Returns list of object-tag property definitions.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public DbPropertyDefinitionCollection GetObjectTagPropertyDefinitions()
        {
            // Per-repository key, filled on a miss the same way as the document definitions.
            string key = CacheConstants.Key_ObjectTagPropertyDefinitions_Template(Util.RepositoryName);
            DbPropertyDefinitionCollection propertyDefinition = Cache.Get<DbPropertyDefinitionCollection>(key);

            if (propertyDefinition == null)
            {
                // Each definition is tagged with the ObjectTag category before caching.
                propertyDefinition = GetObjectTagPropertyDefinitionCore();
                Cache.Add(key, propertyDefinition);
            }

            return propertyDefinition;
        }

        /// <summary>
        /// Return list of fixed folder system property definitions
        /// </summary>
        /// <returns></returns>
        public DbPropertyDefinitionCollection GetFolderPropertyDefinitions()
        {
            // Folder definitions are cached per repository like the other categories and are never
            // invalidated by any method here.
            string key = CacheConstants.Key_FolderPropertyDefinitions_Template(Util.RepositoryName);
            DbPropertyDefinitionCollection propertyDefinition = Cache.Get<DbPropertyDefinitionCollection>(key);

            if (propertyDefinition == null)
            {
                // Cached exactly as the provider returns it, without the category tagging applied
                // by the other three loaders.
                propertyDefinition = GetFolderPropertyDefinitionsCore();
                Cache.Add(key, propertyDefinition);
            }

            return propertyDefinition;
        }

        /// <summary>
        /// Returns list of area property definitions.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public DbPropertyDefinitionCollection GetAreaPropertyDefinitions()
        {
            string key = CacheConstants.Key_AreaPropertyDefinitions_Template(Util.RepositoryName);
            DbPropertyDefinitionCollection propertyDefinition = Cache.Get<DbPropertyDefinitionCollection>(key);

            // Unlike the other definition getters, an empty cached collection also forces a
            // reload. A repository with no area properties therefore queries the database on every
            // call.
            if ((propertyDefinition == null) || propertyDefinition.Count == 0)
            {
                propertyDefinition = GetAreaPropertyDefinitionsCore();
                Cache.Add(key, propertyDefinition);
            }

            return propertyDefinition;
        }

        /// <summary>
        /// Returns document property definition by name. Returns null if fails to find.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public PropertyDefinition GetDocumentPropertyDefinition(string propertyName)
        {
            // Reads through the cached document collection, so once the cache is warm the lookup
            // makes no database round trip.
            return GetDocumentPropertyDefinitions().GetPropertyDefinition(propertyName);
        }

        /// <summary>
        /// Returns object-tag property definition by name. Returns null if fails to find.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public PropertyDefinition GetObjectTagPropertyDefinition(string propertyName)
        {
            // Served from the cached object-tag definitions.
            return GetObjectTagPropertyDefinitions().GetPropertyDefinition(propertyName);
        }

        /// <summary>
        /// Returns area property definition by name. Returns null if fails to find.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public PropertyDefinition GetAreaPropertyDefinition(string propertyName)
        {
            // Served from the cached area definitions, which GetAreaPropertyDefinitions reloads
            // while they are empty.
            return GetAreaPropertyDefinitions().GetPropertyDefinition(propertyName);
        }


        /// <summary>
        /// Return Document system property definition by system property name. Returns null if fails to find.
        /// </summary>
        /// <param name="systemProperty">SystemProperty</param>
        /// <remarks></remarks>
        /// <returns></returns>
        public DbPropertyDefinition GetDocumentSystemProperty(SystemProperty systemProperty)
        {
            // Looks up by SystemProperty value rather than by name, against the same cached
            // document collection.
            return GetDocumentPropertyDefinitions().GetPropertyDefinition(systemProperty);
        }

        /// <summary>
        /// Return ObjectTag system property definition by system property name. Returns null if fails to find.
        /// </summary>
        /// <param name="systemProperty">SystemProperty</param>
        /// <remarks></remarks>
        /// <returns></returns>
        public DbPropertyDefinition GetObjectTagSystemProperty(SystemProperty systemProperty)
        {
            // Uses the SystemProperty overload of the lookup on the cached object-tag definitions.
            return GetObjectTagPropertyDefinitions().GetPropertyDefinition(systemProperty);
        }

        /// <summary>
        /// Return Area system property definition by system property name. Returns null if fails to find.
        /// </summary>
        /// <param name="systemProperty">SystemProperty</param>
        /// <remarks></remarks>
        /// <returns></returns>
        public DbPropertyDefinition GetAreaSystemProperty(SystemProperty systemProperty)
        {
            // Uses the SystemProperty overload of the lookup on the cached area definitions.
            return GetAreaPropertyDefinitions().GetPropertyDefinition(systemProperty);
        }

        /// <summary>
        /// Returns object-tag property sets.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public DbPropertySetCollection GetObjectTagPropertySets()
        {
            // Cache-aside per repository: a null result means the sets are loaded through
            // GetObjectTagPropertySetsCore and stored.
            string key = CacheConstants.Key_ObjectTagPropertySets_Template(Util.RepositoryName);
            DbPropertySetCollection propertySets = Cache.Get<DbPropertySetCollection>(key);

            if (propertySets == null)
            {
                propertySets = GetObjectTagPropertySetsCore();
                Cache.Add(key, propertySets);
            }

            return propertySets;
        }

        /// <summary>
        /// Returns document property sets.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public DbPropertySetCollection GetDocumentPropertySets()
        {
            // Per-repository key. CreateDocumentPropertySet removes it, so a newly created set
            // shows up on the next call.
            string key = CacheConstants.Key_DocumentPropertySets_Template(Util.RepositoryName);
            DbPropertySetCollection propertySets = Cache.Get<DbPropertySetCollection>(key);

            if (propertySets == null)
            {
                propertySets = GetDocumentPropertySetsCore();
                Cache.Add(key, propertySets);
            }

            return propertySets;
        }

        /// <summary>
        /// Returns the area's property sets.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public DbPropertySetCollection GetAreaPropertySets()
        {
            // Per-repository key, removed by CreateAreaPropertySet.
            string key = CacheConstants.Key_AreaPropertySets_Template(Util.RepositoryName);
            DbPropertySetCollection propertySets = Cache.Get<DbPropertySetCollection>(key);

            if (propertySets == null)
            {
                propertySets = GetAreaPropertySetsCore();
                Cache.Add(key, propertySets);
            }

            return propertySets;
        }

        /// <summary>
        /// Returns individual document property set.
        /// </summary>
        /// <param name="propertySetName">Name of the property set</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public DbPropertySet GetDocumentPropertySet(string propertySetName)
        {
            GetDocumentPropertySets();

            // Linear scan over the cached sets. Names compare ordinally ignoring case, so
            // "General" matches "GENERAL", and the first match is returned.
            foreach (DbPropertySet propertySet in GetDocumentPropertySets())
            {
                if (((ConfigurationItem)propertySet).Name.Equals(propertySetName, StringComparison.OrdinalIgnoreCase))
                {
                    return propertySet;
                }
            }

            // An unknown set name gives null rather than an exception.
            return null;
        }

        /// <summary>
        /// Returns individual object-tag property set.
        /// </summary>
        /// <param name="propertySetName">Name of the property set</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public DbPropertySet GetObjectTagPropertySet(string propertySetName)
        {
            // Ordinal, case-insensitive name match over the cached object-tag sets; the first
            // match wins.
            foreach (DbPropertySet propertySet in GetObjectTagPropertySets())
            {
                if (((ConfigurationItem)propertySet).Name.Equals(propertySetName, StringComparison.OrdinalIgnoreCase))
                {
                    return propertySet;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns individual area property set.
        /// </summary>
        /// <param name="propertySetName">Name of the property set</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public DbPropertySet GetAreaPropertySet(string propertySetName)
        {
            GetAreaPropertySets();

            // Ordinal, case-insensitive name match over the cached area sets; the first match
            // wins.
            foreach (DbPropertySet propertySet in GetAreaPropertySets())
            {
                if (((ConfigurationItem)propertySet).Name.Equals(propertySetName, StringComparison.OrdinalIgnoreCase))
                {
                    return propertySet;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates a new document property set.
        /// </summary>
        /// <param name="propertySet">Instance of the PropertySet class.</param>
        public string CreateDocumentPropertySet(PropertySet propertySet)
        {
            // The set is created first and the cached list is dropped only after success, so a
            // failed create keeps the old cache entry.
            string result = CreateDocumentPropertySetCore(propertySet);

            // refresh the property sets
            string key = CacheConstants.Key_DocumentPropertySets_Template(Util.RepositoryName);
            // Only the set list is invalidated. The cached property definitions are left alone,
            // because creating a set adds no property.
            Cache.Remove(key);

            return result;
        }

        /// <summary>
        /// Creates a new object-tag property set.
        /// </summary>
        /// <param name="propertySet">Instance of the PropertySet class</param>
        public string CreateObjectTagPropertySet(PropertySet propertySet)
        {
            string result = CreateObjectTagPropertySetCore(propertySet);

            // refresh the property sets
            string key = CacheConstants.Key_ObjectTagPropertySets_Template(Util.RepositoryName);
            // Clears only the object-tag set list, after the provider call has succeeded.
            Cache.Remove(key);

            return result;
        }

        /// <summary>
        /// Creates a new area property set.
        /// </summary>
        /// <param name="propertySet">Instance of the PropertySet class</param>
        public string CreateAreaPropertySet(PropertySet propertySet)
        {
            string result = CreateAreaPropertySetCore(propertySet);

            // refresh the property sets
            string key = CacheConstants.Key_AreaPropertySets_Template(Util.RepositoryName);
            // Clears only the area set list, after the provider call has succeeded.
            Cache.Remove(key);

            return result;
        }

        /// <summary>
        /// Creates a new document property.
        /// </summary>
        /// <param name="propertyDefinition">Instance of the PropertyDefinition class.</param>
        public void CreateDocumentProperty(PropertyDefinition propertyDefinition)
        {
            // System properties are refused before any database work or cache change, so the call
            // has no side effects.
            if (propertyDefinition.PropertyType == PropertyType.System)
            {
                throw new InvalidOperationException("System property set is read-only.");
            }

            CreateDocumentPropertyCore(propertyDefinition);

            // refresh the property definitions
            string key = CacheConstants.Key_DocumentPropertyDefinitions_Template(Util.RepositoryName);
            // Removing the key makes the next GetDocumentPropertyDefinitions call reload from the
            // database, including the new property.
            Cache.Remove(key);
        }

        /// <summary>
        /// Creates a new object-tag property.
        /// </summary>
        /// <param name="propertyDefinition">Instance of the PropertyDefinition class.</param>
        public void CreateObjectTagProperty(PropertyDefinition propertyDefinition)
        {
            // Same System-property guard as CreateDocumentProperty, applied before the provider
            // runs.
            if (propertyDefinition.PropertyType == PropertyType.System)
            {
                throw new InvalidOperationException("System property set is read-only.");
            }

            CreateObjectTagPropertyCore(propertyDefinition);

            // refresh the property definitions
            string key = CacheConstants.Key_ObjectTagPropertyDefinitions_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Creates a new area property.
        /// </summary>
        /// <param name="propertyDefinition">Instance of the PropertyDefinition class.</param>
        public void CreateAreaProperty(PropertyDefinition propertyDefinition)
        {
            // Same System-property guard, applied before the provider runs.
            if (propertyDefinition.PropertyType == PropertyType.System)
            {
                throw new InvalidOperationException("System property set is read-only.");
            }

            CreateAreaPropertyCore(propertyDefinition);

            // refresh the property definitions
            string key = CacheConstants.Key_AreaPropertyDefinitions_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Updates an area property definition
        /// </summary>
        /// <param name="property">Property to be updated.</param>
        public void UpdateAreaProperty(PropertyDefinition property)
        {
            // The key is computed before the try so that the finally block can remove it.
            string key = CacheConstants.Key_AreaPropertyDefinitions_Template(Util.RepositoryName);
            try
            {
                UpdatePropertyCore(BusinessObjectCategory.Area, property);
            }
            finally
            {
                // Runs whether or not the update threw, so a failure part way through still forces
                // the next read to reload the area definitions.
                Cache.Remove(key);
            }
        }

        /// <summary>
        /// Updates an object-tag property definition
        /// </summary>
        /// <param name="property">Property to be updated.</param>
        public void UpdateObjectTagProperty(PropertyDefinition property)
        {
            string key = CacheConstants.Key_ObjectTagPropertyDefinitions_Template(Util.RepositoryName);
            try
            {
                // Goes through the shared UpdatePropertyCore, which writes to ObjectTagProperty
                // for this category.
                UpdatePropertyCore(BusinessObjectCategory.ObjectTag, property);
            }
            finally
            {
                Cache.Remove(key);
            }
        }

        /// <summary>
        /// Updates a document property definition.
        /// </summary>
        /// <param name="property">Property to be updated.</param>
        public void UpdateDocumentProperty(PropertyDefinition property)
        {
            string key = CacheConstants.Key_DocumentPropertyDefinitions_Template(Util.RepositoryName);
            try
            {
                // UpdatePropertyCore overwrites DisplayName, InFullText, ValuePrecision and Length
                // of the row whose Name matches.
                UpdatePropertyCore(BusinessObjectCategory.Document, property);
            }
            finally
            {
                Cache.Remove(key);
            }
        }

        /// <summary>
        /// Updates the display names of the document properties.
        /// </summary>
        /// <param name="propertyNames">The property names</param>
        /// <param name="newDisplayNames">corresponding new display names.</param>
        public void UpdateDocumentPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames)
        {
            string key = CacheConstants.Key_DocumentPropertyDefinitions_Template(Util.RepositoryName);
            try
            {
                // Display names pair with property names by list position. A null or empty display
                // name skips its property; see UpdatePropertyDisplayNameCore.
                UpdatePropertyDisplayNameCore(BusinessObjectCategory.Document, propertyNames, newDisplayNames);
            }
            finally
            {
                Cache.Remove(key);
            }
        }

        /// <summary>
        /// Updates the display names of the object-tag properties.
        /// </summary>
        /// <param name="propertyNames">The property names</param>
        /// <param name="newDisplayNames">corresponding new display names.</param>
        public void UpdateObjectTagPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames)
        {
            string key = CacheConstants.Key_ObjectTagPropertyDefinitions_Template(Util.RepositoryName);
            try
            {
                // Same positional pairing, with the script rewritten to target ObjectTagProperty.
                UpdatePropertyDisplayNameCore(BusinessObjectCategory.ObjectTag, propertyNames, newDisplayNames);
            }
            finally
            {
                Cache.Remove(key);
            }
        }

        /// <summary>
        /// Updates the display names of the area properties.
        /// </summary>
        /// <param name="propertyNames">The property names</param>
        /// <param name="newDisplayNames">corresponding new display names.</param>
        public void UpdateAreaPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames)
        {
            string key = CacheConstants.Key_AreaPropertyDefinitions_Template(Util.RepositoryName);
            try
            {
                // Same positional pairing, with the script rewritten to target AreaProperty.
                UpdatePropertyDisplayNameCore(BusinessObjectCategory.Area, propertyNames, newDisplayNames);
            }
            finally
            {
                Cache.Remove(key);
            }
        }

        /// <summary>
        /// Updates the visibility of the document properties.
        /// </summary>
        /// <param name="visibilityMap">Document properties and their visibility values (true/false).</param>
        public void UpdateDocumentPropertyVisibility(Dictionary<string, bool> visibilityMap)
        {
            string key = CacheConstants.Key_DocumentPropertyDefinitions_Template(Util.RepositoryName);
            try
            {
                // Each map entry sets AllowClientGridColumn for the named document property. The
                // cache is removed even if the script fails.
                UpdatePropertyVisibilityCore(BusinessObjectCategory.Document, visibilityMap);
            }
            finally
            {
                Cache.Remove(key);
            }
        }

        /// <summary>
        /// Returns all document types.
        /// </summary>
        public List<DbDocType> GetAllDocumentTypes()
        {
            // Per-repository cache of the type list, which the ID-keyed collection and the group
            // list are both built from.
            string key = CacheConstants.Key_DocumentTypes_Template(Util.RepositoryName);
            List<DbDocType> all = Cache.Get<List<DbDocType>>(key);

            if (all == null)
            {
                all = GetAllDocumentTypesCore();
                Cache.Add(key, all);
            }

            return all;
        }

        /// <summary>
        /// Returns Document Types as ID Keyed Collection
        /// </summary>
        /// <returns></returns>
        public DbDocumentTypeIDKeyedCollection GetAllDocumentTypesKeyedCollection()
        {
            // The keyed collection has its own key but is built from GetAllDocumentTypes. Every
            // method here that changes document types removes both keys together.
            string key = CacheConstants.Key_DocumentTypesKC_Template(Util.RepositoryName);
            DbDocumentTypeIDKeyedCollection all = Cache.Get<DbDocumentTypeIDKeyedCollection>(key);

            if (all == null)
            {
                // A cold call may first load and cache the list, then build and cache the keyed
                // collection from it.
                all = GetAllDocumentTypes().ConvertToKeyedCollection();
                Cache.Add(key, all);
            }

            return all;
        }

        /// <summary>
        /// Returns all object-tag types.
        /// </summary>
        public List<DbObjectTagType> GetAllObjectTagTypes()
        {
            // Per-repository cache of object-tag types, the source of the object-tag keyed
            // collection.
            string key = CacheConstants.Key_ObjectTagTypes_Template(Util.RepositoryName);
            List<DbObjectTagType> all = Cache.Get<List<DbObjectTagType>>(key);

            if (all == null)
            {
                all = GetAllObjectTagTypesCore();
                Cache.Add(key, all);
            }

            return all;
        }

        /// <summary>
        /// Returns Object Tag Types as ID Keyed Collection
        /// </summary>
        /// <returns></returns>
        public DbObjectTagTypeIDKeyedCollection GetAllObjectTagTypesKeyedCollection()
        {
            string key = CacheConstants.Key_ObjectTagTypesKC_Template(Util.RepositoryName);
            DbObjectTagTypeIDKeyedCollection all = Cache.Get<DbObjectTagTypeIDKeyedCollection>(key);

            if (all == null)
            {
                // Built from the cached list, so both entries describe the same set of types until
                // they are removed together.
                all = GetAllObjectTagTypes().ConvertToKeyedCollection();
                Cache.Add(key, all);
            }

            return all;
        }

        /// <summary>
        /// Returns all document reference types.
        /// </summary>
        public List<DbDocumentReferenceType> GetAllDocumentReferenceTypes()
        {
            // Per-repository cache of document reference types, removed after each create or
            // display-name update.
            string key = CacheConstants.Key_DocumentReferenceTypes_Template(Util.RepositoryName);
            List<DbDocumentReferenceType> all = Cache.Get<List<DbDocumentReferenceType>>(key);

            if (all == null)
            {
                all = GetDocumentReferenceTypesCore();
                Cache.Add(key, all);
            }

            return all;
        }

        /// <summary>
        /// Returns all object-tag reference types.
        /// </summary>
        public List<DbObjectTagReferenceType> GetAllObjectTagReferenceTypes()
        {
            // Per-repository cache of object-tag reference types, removed after each create or
            // display-name update.
            string key = CacheConstants.Key_ObjectTagReferenceTypes_Template(Util.RepositoryName);
            List<DbObjectTagReferenceType> all = Cache.Get<List<DbObjectTagReferenceType>>(key);

            if (all == null)
            {
                all = GetObjectTagReferenceTypesCore();
                Cache.Add(key, all);
            }

            return all;
        }

        /// <summary>
        /// Returns all Area types.
        /// </summary>
        public List<DbAreaType> GetAllAreaTypes()
        {
            // Per-repository cache of area types, removed by CreateAreaType and
            // UpdateAreaTypeDisplayName.
            string key = CacheConstants.Key_AreaTypes_Template(Util.RepositoryName);
            List<DbAreaType> all = Cache.Get<List<DbAreaType>>(key);

            if (all == null)
            {
                all = GetAllAreaTypesCore();
                Cache.Add(key, all);
            }

            return all;
        }

        /// <summary>
        /// Returns the document type whose name is the specified type.
        /// </summary>
        /// <param name="documentType">Name of the document type.</param>
        public DbDocType GetDocumentType(string documentType)
        {
            // Names match culture-invariantly and ignoring case, and List.Find returns the first
            // matching type.
            DbDocType result = GetAllDocumentTypes().Find(delegate(DbDocType dt)
            {
                return dt.Name.CompareCultureInvariantIgnoreCase(documentType);
            });

            // Unlike GetObjectTagType and GetAreaType, an unknown document type name throws here
            // instead of returning null.
            if (result == null)
            {
                throw new InvalidOperationException(
                    string.Format("Document type {0} is invalid.", documentType));
            }

            return result;
        }

        /// <summary>
        /// Returns the object-tag type whose name is the specified type.
        /// </summary>
        /// <param name="objectTagType">Name of the object-tag type.</param>
        public DbObjectTagType GetObjectTagType(string objectTagType)
        {
            // Same culture-invariant, case-insensitive match; no match yields null.
            DbObjectTagType result = GetAllObjectTagTypes().Find(delegate(DbObjectTagType dt)
            {
                return dt.Name.CompareCultureInvariantIgnoreCase(objectTagType);
            });

            // don't throw exceptions, callers know how to deal with null responses.
            return result;
        }

        /// <summary>
        /// Returns the document reference type given by specified name.
        /// Throws exception if fails to find the type.
        /// </summary>
        /// <param name="refTypeName">Name of the ref.</param>
        /// <returns></returns>
        public DbDocumentReferenceType GetDocumentReferenceType(string refTypeName)
        {
            // Same case-insensitive, culture-invariant match as the type lookups, over the cached
            // reference types.
            DbDocumentReferenceType result = GetAllDocumentReferenceTypes().Find(
                delegate(DbDocumentReferenceType dt) { return dt.Name.CompareCultureInvariantIgnoreCase(refTypeName); });

            if (result == null)
            {
                throw new InvalidOperationException(
                    string.Format("Reference type {0} is invalid.", refTypeName));
            }

            return result;
        }

        /// <summary>
        /// Returns the object-tag reference type given by specified name.
        /// Throws exception if fails to find the type.
        /// </summary>
        /// <param name="refTypeName">Name of the ref.</param>
        /// <returns></returns>
        public DbObjectTagReferenceType GetObjectTagReferenceType(string refTypeName)
        {
            // Object-tag reference type lookup; an unknown name throws with the same message
            // format as the document variant.
            DbObjectTagReferenceType result = GetAllObjectTagReferenceTypes().Find(
                delegate(DbObjectTagReferenceType dt) { return dt.Name.CompareCultureInvariantIgnoreCase(refTypeName); });

            if (result == null)
            {
                throw new InvalidOperationException(
                    string.Format("Reference type {0} is invalid.", refTypeName));
            }

            return result;
        }

        /// <summary>
        /// Returns the area type given by name. Null is returned if type is not found.
        /// </summary>
        public DbAreaType GetAreaType(string areaType)
        {
            // Same case-insensitive match over the cached area types.
            DbAreaType result = GetAllAreaTypes().Find(
                delegate(DbAreaType dt) { return dt.Name.CompareCultureInvariantIgnoreCase(areaType); });

            // null should be returned, not exception.
            return result;
        }

        /// <summary>
        /// Returns document type groups.
        /// </summary>
        /// <returns></returns>
        /// <remarks>Document type groups can be used to group the document types logically.</remarks>
        public List<DbDocTypeGroup> GetDocumentTypeGroups()
        {
            // Cached under its own key. The groups hold the document types that existed at the
            // time the entry was filled.
            string key = CacheConstants.Key_DocumentTypeGroup_Template(Util.RepositoryName);
            List<DbDocTypeGroup> all = Cache.Get<List<DbDocTypeGroup>>(key);

            if (all == null)
            {
                // Loads the groups and attaches their types in one pass; see
                // GetDocumentTypeGroupsNonCache.
                all = GetDocumentTypeGroupsNonCache();
                Cache.Add(key, all);
            }

            return all;
        }

        private List<DbDocTypeGroup> GetDocumentTypeGroupsNonCache()
        {
            // Groups come from the provider, and their DocTypes lists are filled in the loop
            // below.
            List<DbDocTypeGroup> groups = GetDocumentTypeGroupsCore();

            // Reads the cached type list, so a cold call here may also fill the document type
            // cache.
            foreach (DbDocType docType in GetAllDocumentTypes())
            {
                // Picks the first group whose ID equals the type's GroupID. For example, a type
                // with GroupID 3 goes into the group with ID 3.
                DbDocTypeGroup g = groups.FirstOrDefault(gp => gp.ID == docType.GroupID);

                // A type whose GroupID matches no group is left out of every group's DocTypes.
                if (g != null)
                {
                    g.DocTypes.Add(docType);
                }
            }

            return groups;
        }

        /// <summary>
        /// Creates a new Document Type.
        /// </summary>
        /// <param name="docType">DocumentType.</param>
        public void CreateDocumentType(DocumentType docType)
        {
            // create the type
            CreateDocumentTypeCore(docType);

            // refresh the type list
            string key = CacheConstants.Key_DocumentTypes_Template(Util.RepositoryName);
            // The list key goes first, then the keyed collection derived from it. Keeping either
            // would serve the old set of types.
            Cache.Remove(key);

            // refresh the type keyed collection
            string key2 = CacheConstants.Key_DocumentTypesKC_Template(Util.RepositoryName);
            Cache.Remove(key2);
        }

        /// <summary>
        /// Creates a new Object Tag Type.
        /// </summary>
        /// <param name="tagType">ObjectTagType.</param>
        public void CreateObjectTagType(ObjectTagType tagType)
        {
            // create the type
            CreateObjectTagTypeCore(tagType);

            // refresh the type list
            string key = CacheConstants.Key_ObjectTagTypes_Template(Util.RepositoryName);
            // Both object-tag keys are removed after the provider call, the list first and then
            // the keyed collection.
            Cache.Remove(key);

            // refresh the type keyed collection
            string key2 = CacheConstants.Key_ObjectTagTypesKC_Template(Util.RepositoryName);
            Cache.Remove(key2);
        }

        /// <summary>
        /// Creates a new Document Reference Type.
        /// </summary>
        /// <param name="refType">New reference type.</param>
        public void CreateDocumentReferenceType(DocumentReferenceType refType)
        {
            // create the reference type
            CreateDocumentReferenceTypeCore(refType);

            // refresh the ref type list
            string key = CacheConstants.Key_DocumentReferenceTypes_Template(Util.RepositoryName);
            // Only the document reference type list is cached, so only that key is removed.
            Cache.Remove(key);
        }

        /// <summary>
        /// Creates a new Object Tag Reference Type.
        /// </summary>
        /// <param name="refType">New reference type.</param>
        public void CreateObjectTagReferenceType(ObjectTagReferenceType refType)
        {
            // create the reference type
            CreateObjectTagReferenceTypeCore(refType);

            // refresh the ref type list
            string key = CacheConstants.Key_ObjectTagReferenceTypes_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Creates a new Area Type.
        /// </summary>
        public int CreateAreaType(AreaType areaType, bool isProject)
        {
            // The provider's int result is kept so that it can be returned after the area type
            // cache is cleared.
            int r = CreateAreaTypeCore(areaType, isProject);

            // refresh the area type list
            string key = CacheConstants.Key_AreaTypes_Template(Util.RepositoryName);
            Cache.Remove(key);

            return r;
        }

        /// <summary>
        /// Updates a document type display name.
        /// </summary>
        /// <param name="typeName">The name of the document type</param>
        /// <param name="newDisplayName">the new display name</param>
        public void UpdateDocumentTypeDisplayName(string typeName, string newDisplayName)
        {
            // Only Name and DisplayName are set. The provider locates the type by Name and
            // receives no other values from the caller.
            DocumentType obj = new DocumentType { Name = typeName, DisplayName = newDisplayName };

            UpdateDocumentTypeCore(obj);

            // refresh the type list
            string key = CacheConstants.Key_DocumentTypes_Template(Util.RepositoryName);
            Cache.Remove(key);

            // refresh the type keyed collection
            string key2 = CacheConstants.Key_DocumentTypesKC_Template(Util.RepositoryName);
            // The keyed collection holds the same type objects' data, so it is removed along with
            // the list.
            Cache.Remove(key2);
        }

        /// <summary>
        /// Updates an Object Tag type display name.
        /// </summary>
        /// <param name="typeName">The name of the object tag type</param>
        /// <param name="newDisplayName">the new display name</param>
        public void UpdateObjectTagTypeDisplayName(string typeName, string newDisplayName)
        {
            // Only Name and DisplayName are sent to UpdateObjectTagTypeCore.
            ObjectTagType obj = new ObjectTagType { Name = typeName, DisplayName = newDisplayName };

            UpdateObjectTagTypeCore(obj);

            // refresh the type list
            string key = CacheConstants.Key_ObjectTagTypes_Template(Util.RepositoryName);
            Cache.Remove(key);

            // refresh the type keyed collection
            string key2 = CacheConstants.Key_ObjectTagTypesKC_Template(Util.RepositoryName);
            Cache.Remove(key2);
        }

        /// <summary>
        /// Updates a document reference type display name.
        /// </summary>
        /// <param name="typeName">The name of the reference type</param>
        /// <param name="newDisplayName">the new display name</param>
        public void UpdateDocumentReferenceTypeDisplayName(string typeName, string newDisplayName, bool isPart)
        {
            // IsPart is sent along with the display name, so this call also writes that flag.
            DocumentReferenceType obj = new DocumentReferenceType { Name = typeName, DisplayName = newDisplayName, IsPart = isPart };

            UpdateDocumentReferenceTypeCore(obj);

            // refresh the ref type list
            string key = CacheConstants.Key_DocumentReferenceTypes_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Updates an object-tag reference type display name.
        /// </summary>
        /// <param name="typeName">The name of the reference type</param>
        /// <param name="newDisplayName">the new display name</param>
        public void UpdateObjectTagReferenceTypeDisplayName(string typeName, string newDisplayName)
        {
            // Only Name and DisplayName reach UpdateObjectTagReferenceTypeCore.
            ObjectTagReferenceType obj = new ObjectTagReferenceType { Name = typeName, DisplayName = newDisplayName };

            UpdateObjectTagReferenceTypeCore(obj);

            // Refresh the ref type list
            string key = CacheConstants.Key_ObjectTagReferenceTypes_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Updates an Area's type display name.
        /// </summary>
        /// <param name="typeName">The name of the Area type</param>
        /// <param name="newDisplayName">the new display name</param>
        public void UpdateAreaTypeDisplayName(string typeName, string newDisplayName)
        {
            // Only Name and DisplayName reach UpdateAreaTypeCore, which finds the row by Name.
            AreaType obj = new AreaType { Name = typeName, DisplayName = newDisplayName };

            UpdateAreaTypeCore(obj);

            // Refresh the area type list
            string key = CacheConstants.Key_AreaTypes_Template(Util.RepositoryName);
            Cache.Remove(key);
        }


        /// <summary>
        /// Updates the display name of an area type.
        /// </summary>
        /// <param name="areaType">The type of the area.</param>
        protected virtual void UpdateAreaTypeCore(AreaType areaType)
        {
            // create and add the parameters
            DbParameterCollection parameters = CreateDbParameters();

            // p0 carries the new display name and p1 the type name that selects the row. The same
            // Util.Var names are placed in the SQL below.
            parameters.AddWithValue(Util.Var("p0"), areaType.DisplayName);
            parameters.AddWithValue(Util.Var("p1"), areaType.Name);

            // command text.
            string commandText = string.Format(
                " UPDATE AreaType SET DisplayName = {0} WHERE (Name = {1}) ", Util.Var("p0"),
                Util.Var("p1"));

            // execute
            ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Returns the ID of the document type group with the given name; falls back to the default group,
        /// which is created when needed.
        /// </summary>
        /// <param name="docType"></param>
        protected int EnsureDocumentTypeGroupExistance(DocumentType docType)
        {
            int groupID = 0;
            const string defaultTypeGroup = "Default";

            // An empty or null GroupName is replaced with "Default" on the caller's object, so
            // after the call the caller sees the group name that was used.
            if (string.IsNullOrEmpty(docType.GroupName))
            {
                docType.GroupName = defaultTypeGroup;
            }

            // A result of 0 means no group with that name exists.
            groupID = GetDocumentTypeGroupIDCore(docType.GroupName);
            if (groupID == 0)
            {
                // Only the default group is created on demand. For example, a GroupName of
                // "Invoices" that does not exist falls through to the lookup of "Default" instead
                // of creating an "Invoices" group.
                if (docType.GroupName == defaultTypeGroup)
                {
                    groupID = CreateDocumentTypeGroupCore(defaultTypeGroup, defaultTypeGroup);
                }
                else
                {
                    // Looks up "Default" only; this branch creates nothing.
                    groupID = GetDocumentTypeGroupIDCore(defaultTypeGroup);
                }
            }

            return groupID;
        }

        /// <summary>
        /// Returns the ID of the object-tag type group with the given name; falls back to the default group,
        /// which is created when needed.
        /// </summary>
        /// <param name="tagType"></param>
        protected int EnsureObjectTagTypeGroupExistance(ObjectTagType tagType)
        {
            int groupID = 0;
            const string defaultTypeGroup = "Default";

            if (string.IsNullOrEmpty(tagType.GroupName))
            {
                // Writes "Default" back onto the caller's tag type when no group name was given.
                tagType.GroupName = defaultTypeGroup;
            }

            // 0 signals a missing object-tag group, as in the document variant.
            groupID = GetObjectTagTypeGroupIDCore(tagType.GroupName);
            if (groupID == 0)
            {
                // As with document types, only "Default" is created when it is missing; any other
                // unknown name falls back to the ID of "Default".
                if (tagType.GroupName == defaultTypeGroup)
                {
                    groupID = CreateObjectTagTypeGroupCore(defaultTypeGroup, defaultTypeGroup);
                }
                else
                {
                    groupID = GetObjectTagTypeGroupIDCore(defaultTypeGroup);
                }
            }

            return groupID;
        }

        /// <summary>
        /// Returns list of index names for the specified table.
        /// </summary>
        /// <param name="tableName">name of the table</param>
        /// <param name="indexNameTemplate">A template such as '%abstr%'</param>
        public List<string> GetIndexNames(string tableName, string indexNameTemplate)
        {
            try
            {
                // The timeout is raised only for this lookup. ResetCommandTimeout in the finally
                // block runs even if the provider throws.
                SetCommandTimeout(300);
                return GetIndexNamesCore(tableName, indexNameTemplate);
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Creates an index as stated in the <paramref name="index">index definition</paramref>.
        /// </summary>
        /// <param name="tableName">
        /// Target table name for the index.
        /// </param>
        /// <param name="index">
        /// Index definition.
        /// </param>
        public void CreateIndex(string tableName, IndexDefinition index)
        {
            // No timeout change and no cache work; the provider does everything.
            CreateIndexCore(tableName, index);
        }

        /// <summary>
        /// Removes the index with the given name.
        /// </summary>
        /// <param name="tableName">Table from which the index is to be removed.</param>
        /// <param name="indexName">Name of the index</param>
        public void RemoveIndex(string tableName, string indexName)
        {
            // No timeout change and no cache work; the provider does everything.
            RemoveIndexCore(tableName, indexName);
        }

        /// <summary>
        /// Updates the statistics (and possibly rebuilds the index) for the specified index.
        /// </summary>
        /// <param name="tableName">Name of the Table</param>
        /// <param name="indexName">Name of the index</param>
        public void RefreshIndex(string tableName, string indexName)
        {
            try
            {
                // Index refreshes get 300 instead of the normal timeout, and the finally block
                // resets it even on failure.
                SetCommandTimeout(300);
                RefreshIndexCore(tableName, indexName);
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Purges all documents from the repository.
        /// </summary>
        public void PurgeAllDocuments()
        {
            // Link, comment, attachment and content tables are emptied ahead of revisionTables.
            // Rows that point at revisions and documents are thus removed before the rows they
            // point at.
            string[] tables = new string[] {
                "DocumentReference",
                "DocumentReferenceExt",
                "DocumentObjectTagRelation",
                "DocumentObjectTagRelationExt",
                "ObjectTagDocumentRelationExt",
                "AreaDocumentRelation",
                "LnkDocumentRevisionContent",
                "LnkKeywordDocumentRevision",
                Util.Tables.DocumentProcessingListRelation.UnderlyingName,
                "DocumentAttachment",
                "DocumentComment",
                "DocumentRevisionContentData",
                "DocumentRevisionContentIndex",
                "DocumentRevisionContent" };

            // Emptied last, after the custom property tables. Within this list, import and
            // revision rows come before document roots and keywords.
            string[] revisionTables = new string[] {
                "ImportDocumentRevision",
                "DocumentRevisionIndex",
                "DocumentRevision",
                "ImportDocument",
                "Document",
                "DocumentRoot",
                "DocumentKeyword" };

            try
            {
                // Timeout 0 stays in force for every DELETE in the three loops. The finally block
                // restores the timeout even if one DELETE throws, but tables emptied before the
                // failure stay empty.
                SetCommandTimeout(0);

                foreach (string table in tables)
                {
                    // Table names come only from the fixed lists and Util. Each DELETE has no
                    // WHERE clause, so it removes every row of its table.
                    string command = string.Format("DELETE FROM {0}", table);
                    ExecuteNonQuery(CommandType.Text, command);
                }

                // custom property tables are emptied before the revisions they belong to
                foreach (string table in Util.GetAllCustomTables(BusinessObjectCategory.Document))
                {
                    string command = string.Format("DELETE FROM {0}", table);
                    ExecuteNonQuery(CommandType.Text, command);
                }

                foreach (string table in revisionTables)
                {
                    string command = string.Format("DELETE FROM {0}", table);
                    ExecuteNonQuery(CommandType.Text, command);
                }
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Purges all object-tags from the repository.
        /// </summary>
        public void PurgeAllObjectTags()
        {
            // Shares DocumentObjectTagRelation and its Ext tables with PurgeAllDocuments, so
            // purging object tags also removes document-to-tag links.
            string[] tables = new string[] {
                "ObjectTagReference",
                "ObjectTagReferenceExt",
                "DocumentObjectTagRelation",
                "DocumentObjectTagRelationExt",
                "ObjectTagDocumentRelationExt",
                "AreaObjectTagRelation",
                "LnkKeywordObjectTagRevision",
                Util.Tables.ObjectTagProcessingListRelation.UnderlyingName,
                "ObjectTagAttachment",
                "ObjectTagComment",
                "ObjectTagRevisionContent" };

            // Revision, import, root and keyword tables for object tags, emptied after the custom
            // tables.
            string[] revisionTables = new string[] {
                "ImportObjectTagRevision",
                "ObjectTagRevisionIndex",
                "ObjectTagRevision",
                "ImportObjectTag",
                "ObjectTag",
                "ObjectTagRoot",
                "ObjectTagKeyword" };

            try
            {
                // Timeout 0 for the whole purge, restored in finally even if a DELETE fails part
                // way.
                SetCommandTimeout(0);

                foreach (string table in tables)
                {
                    string command = string.Format("DELETE FROM {0}", table);
                    ExecuteNonQuery(CommandType.Text, command);
                }

                // custom property tables are emptied before the revisions they belong to
                foreach (string table in Util.GetAllCustomTables(BusinessObjectCategory.ObjectTag))
                {
                    string command = string.Format("DELETE FROM {0}", table);
                    ExecuteNonQuery(CommandType.Text, command);
                }

                foreach (string table in revisionTables)
                {
                    string command = string.Format("DELETE FROM {0}", table);
                    ExecuteNonQuery(CommandType.Text, command);
                }
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Purges all projects from the repository.
        /// </summary>
        public void PurgeAllProjects()
        {
            // Only areas flagged IsProject=1 and their dependent rows are removed, except
            // LnkKeywordArea and AreaKeyword, which are emptied completely.
            string[] commands = new string[] {
                "DELETE FROM LnkKeywordArea",
                "DELETE FROM AreaCustom WHERE AreaID IN (SELECT ID FROM Area WHERE IsProject=1)",
                "DELETE FROM AreaIndex WHERE AreaID IN (SELECT ID FROM Area WHERE IsProject=1)",
                "DELETE FROM ImportArea WHERE ID IN (SELECT ID FROM Area WHERE IsProject=1)",
                "DELETE FROM SecUserAssignment WHERE ID IN (SELECT ID FROM Area WHERE IsProject=1);",
                "DELETE FROM Area WHERE IsProject=1",
                "DELETE FROM AreaKeyword" };
            try
            {
                SetCommandTimeout(0);

                // Statements run in list order. The Area delete comes after the statements whose
                // subqueries read Area.IsProject; moved earlier, those subqueries would find no
                // project IDs and leave the dependent rows behind.
                foreach (string command in commands)
                {
                    ExecuteNonQuery(CommandType.Text, command);
                }
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Returns list of database objects and their details.
        /// </summary>
        public List<DbItemDto> GetDatabaseObjects()
        {
            return GetDatabaseObjectsCore();
        }

        /// <summary>
        /// Executes specified query and optionally commits the update.
        /// </summary>
        /// <param name="queryText">Query text.</param>
        /// <param name="commit">Whether the changes made by the queries are committed.</param>
        public List<QueryResult> ExecuteQueries(string queryText, bool commit)
        {
            // Only committing runs are logged, at trace level, with the repository name and the
            // full query text.
            if (commit)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat("Queries Performed (With Commit ON) on Repository : {0}", Context.Repository.Name);
                builder.AppendLine();
                builder.AppendFormat("Query : {0}", queryText);
                builder.AppendLine();
                Logger.WriteLog(builder.ToString(), LogCategory.Trace, LogPriority.Normal);
            }

            // Logging happens before execution, so a query that then fails is still in the log.
            return ExecuteQueriesCore(queryText, commit);
        }

        /// <summary>
        /// Deletes the document type specified with the name.
        /// </summary>
        /// <param name="name"></param>
        public void DeleteDocumentType(string name)
        {
            // The cache is cleared only if the delete succeeds. A type still in use throws from
            // DeleteDocumentTypeCore and leaves the cache untouched.
            DeleteDocumentTypeCore(name);

            // refresh the type list
            string key = CacheConstants.Key_DocumentTypes_Template(Util.RepositoryName);
            Cache.Remove(key);

            // refresh the type keyed collection
            string key2 = CacheConstants.Key_DocumentTypesKC_Template(Util.RepositoryName);
            Cache.Remove(key2);
        }

        protected virtual void DeleteDocumentTypeCore(string name)
        {
            // One parameter collection serves both the count and the delete, so both commands bind
            // the same name value.
            DbParameterCollection parameters = CreateDbParameters();

            parameters.AddWithValue("pdname", name);

            string commandText = string.Format(
@"Select count(*) from DocumentRevision dr, DocumentType dt
                                            where dt.ID =  dr.DocumentTypeID
                                            and dt.Name = {0}", Util.Var("pdname"));

            // Counts the revisions whose DocumentTypeID points at the named type.
            object result = ExecuteScalar(CommandType.Text, commandText, parameters);

            // Any revision still using the type blocks the delete with the resource message. For
            // example, a count of 5 throws and nothing is deleted.
            if ((int)result != 0)
            {
                throw new Exception(
                    FenveTor.ExplorerServer.Properties.ExplorerServer.ERR_DocTypeInUse);

            }

            // Reached only when the count is 0. The check and the delete run as two separate
            // commands.
            commandText = string.Format("Delete from DocumentType where Name = {0}",
                                        Util.Var("pdname"));

            ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Deletes the object-tag type specified with the name.
        /// </summary>
        /// <param name="name"></param>
        public void DeleteObjectTagType(string name)
        {
            // Delegates to the virtual core, which checks for use before deleting.
            DeleteObjectTagTypeCore(name);
        }

        /// <summary>
        /// Same check-then-delete sequence as DeleteDocumentTypeCore, counting ObjectTagRevision
        /// rows by ObjectTagTypeID.
        /// </summary>
        protected virtual void DeleteObjectTagTypeCore(string name)
        {
            DbParameterCollection parameters = CreateDbParameters();

            parameters.AddWithValue("pdname", name);

            string commandText = string.Format(
@"Select count(*) from ObjectTagRevision dr, ObjectTagType dt
                                            where dt.ID =  dr.ObjectTagTypeID
                                            and dt.Name = {0}", Util.Var("pdname"));

            // A non-zero count of object-tag revisions of this type throws before the delete is
            // issued.
            object result = ExecuteScalar(CommandType.Text, commandText, parameters);

            if ((int)result != 0)
            {
                throw new Exception(FenveTor.ExplorerServer.Properties.ExplorerServer.ERR_TagTypeInUse);
            }

            commandText = string.Format("Delete from ObjectTagType where Name = {0}",
                                        Util.Var("pdname"));

            ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Deletes the area type specified with the name.
        /// </summary>
        /// <param name="name"></param>
        public void DeleteAreaType(string name)
        {
            // Delegates to the virtual core, which refuses to delete a type still assigned to any
            // area.
            DeleteAreaTypeCore(name);
        }

        /// <summary>
        /// Counts Area rows by AreaTypeID with no IsProject filter, so any area of the type blocks
        /// the delete, project or not.
        /// </summary>
        protected virtual void DeleteAreaTypeCore(string name)
        {
            DbParameterCollection parameters = CreateDbParameters();

            parameters.AddWithValue("pdname", name);

            string commandText = string.Format(
@"Select count(*) from Area dr, AreaType dt
                                            where dt.ID =  dr.AreaTypeID
                                            and dt.Name = {0}", Util.Var("pdname"));

            object result = ExecuteScalar(CommandType.Text, commandText, parameters);

            if ((int)result != 0)
            {
                throw new Exception(FenveTor.ExplorerServer.Properties.ExplorerServer.ERR_PropjectTypeInUse);
            }

            commandText = string.Format("Delete from AreaType where Name = {0}",
                                        Util.Var("pdname"));

            ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Deletes the document reference type specified with the name.
        /// </summary>
        /// <param name="name"></param>
        public void DeleteDocumentReferenceType(string name)
        {
            // Delegates to the virtual core, which refuses while references of the type exist.
            DeleteDocumentReferenceTypeCore(name);
        }

        /// <summary>
        /// Counts DocumentReference rows by ReferenceTypeID. A non-zero count throws with the
        /// resource message before the delete.
        /// </summary>
        protected virtual void DeleteDocumentReferenceTypeCore(string name)
        {
            DbParameterCollection parameters = CreateDbParameters();

            parameters.AddWithValue("pdname", name);

            string commandText = string.Format(
@"Select count(*) from DocumentReference dr, DocumentReferenceType dt
                                            where dt.ID =  dr.ReferenceTypeID
                                            and dt.Name = {0}", Util.Var("pdname"));

            object result = ExecuteScalar(CommandType.Text, commandText, parameters);

            if ((int)result != 0)
            {
                throw new Exception(FenveTor.ExplorerServer.Properties.ExplorerServer.ERR_DocRefTypeNotFound);

            }

            commandText = string.Format("Delete from DocumentReferenceType where Name = {0}",
                                        Util.Var("pdname"));

            ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Deletes the object-tag reference type specified with the name.
        /// </summary>
        /// <param name="name"></param>
        public void DeleteObjectTagReferenceType(string name)
        {
            // Delegates to the virtual core, which refuses while object-tag references of the type
            // exist.
            DeleteObjectTagReferenceTypeCore(name);
        }

        /// <summary>
        /// Counts ObjectTagReference rows by ReferenceTypeID and deletes the type only when none
        /// remain.
        /// </summary>
        protected virtual void DeleteObjectTagReferenceTypeCore(string name)
        {
            DbParameterCollection parameters = CreateDbParameters();

            parameters.AddWithValue("pdname", name);

            string commandText = string.Format(
@"Select count(*) from ObjectTagReference dr, ObjectTagReferenceType dt
                                            where dt.ID =  dr.ReferenceTypeID
                                            and dt.Name = {0}", Util.Var("pdname"));

            object result = ExecuteScalar(CommandType.Text, commandText, parameters);

            if ((int)result != 0)
            {
                throw new Exception(FenveTor.ExplorerServer.Properties.ExplorerServer.ERR_TagRefTypeInUse);
            }

            commandText = string.Format("Delete from ObjectTagReferenceType where Name = {0}",
                                        Util.Var("pdname"));

            ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Returns document, object tag or area property definitions that are used to compose layouts for the given type.
        /// e.g. advanced searches, navigation schemes, browse schemes.
        /// </summary>
        /// <param name="mode">
        /// Browse mode of which the configured properties are to be returned.
        /// </param>
        /// <param name="layout">
        /// 
        /// </param>
        /// <returns></returns>
        public List<PropertyDefinition> GetConfiguredProperties(
            BusinessObjectCategory mode, RepositoryLayoutConfiguration layout)
        {
            // The result keeps the order in which names first appear: advanced search defaults
            // first, then navigation schemas, then browse schemas.
            List<PropertyDefinition> properties = new List<PropertyDefinition>();
            DbPropertyDefinitionCollection propertyList = null;

            // Chooses the cached definition collection for the category. The three independent ifs
            // each match exactly one category.
            if (mode == BusinessObjectCategory.Document)
            {
                propertyList = GetDocumentPropertyDefinitions();
            }

            if (mode == BusinessObjectCategory.ObjectTag)
            {
                propertyList = GetObjectTagPropertyDefinitions();
            }

            if (mode == BusinessObjectCategory.Area)
            {
                propertyList = GetAreaPropertyDefinitions();
            }

            // Distinct keeps the first occurrence of each name, so a property used in several
            // layouts appears once. Names compare case-sensitively here.
            foreach (string propName in GetConfigurationProperties(layout, mode).Distinct().ToList())
            {
                // Resolves each name against the cached definitions chosen above, in the order of
                // the distinct list.
                DbPropertyDefinition dbPropertyDefinition = propertyList.GetPropertyDefinition(propName);
                PropertyDefinition def = (PropertyDefinition)dbPropertyDefinition;
                properties.Add(def);
            }

            return properties;
        }

        /// <summary>
        /// Rebuilds database indexes for the document properties specified by given <paramref name="propertyNames">property names</paramref>.
        /// </summary>
        /// <param name="propertyNames">
        /// Names of the document properties to rebuild indexes for.
        /// </param>
        public void RebuildDocumentPropertyIndexes(List<string> propertyNames)
        {
            // Index limits come from the repository configuration and are read before the timeout
            // changes.
            IndexConfig indexConfig = Util.RepositoryConfig.DatabaseIndexingSettings;
            try
            {
                SetCommandTimeout(0);
                // Runs with timeout 0, which stays in force until the finally block restores it.
                RebuildDocumentPropertyIndexesCore(indexConfig, propertyNames);
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Empty in this class; a provider overrides it to do the work.
        /// </summary>
        public virtual void UpdateStatisticsOnContentTables()
        {
        }

        /// <summary>
        /// Rebuilds the document full-text index over the flagged properties. The list is taken
        /// from the cached definitions before the timeout changes.
        /// </summary>
        public void RebuildDocumentPropertyTextIndex()
        {
            // ExtractPropertyDefinition already clears IncludeInFullTextIndex for types without
            // text search, so this filter only ever sees text-searchable properties.
            List<DbPropertyDefinition> inFTIProperties = GetDocumentPropertyDefinitions().Select(p => p).Where(p => p.IncludeInFullTextIndex).ToList();
            try
            {
                SetCommandTimeout(0);
                RebuildDocumentPropertyFTI(inFTIProperties);
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Area counterpart of RebuildDocumentPropertyIndexes, reading the same
        /// DatabaseIndexingSettings and using timeout 0 until the finally block.
        /// </summary>
        public void RebuildAreaPropertyIndexes(List<string> propertyNames)
        {
            try
            {
                SetCommandTimeout(0);
                RebuildAreaPropertyIndexesCore(Util.RepositoryConfig.DatabaseIndexingSettings, propertyNames);
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Picks the area properties flagged for full-text indexing from the cached definitions,
        /// then rebuilds under timeout 0.
        /// </summary>
        public void RebuildAreaPropertyTextIndex()
        {
            List<DbPropertyDefinition> inFTIProperties = GetAreaPropertyDefinitions().Select(p => p).Where(p => p.IncludeInFullTextIndex).ToList();
            try
            {
                SetCommandTimeout(0);
                RebuildAreaPropertyFTI(inFTIProperties);
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Drops all indexes on document properties.
        /// </summary>
        public void DropAllDocumentPropertyIndexes()
        {
            // DropAllDocumentPropertyIndexesCore is empty in this class, so without an override
            // this call only changes and restores the timeout.
            try
            {
                SetCommandTimeout(0);
                DropAllDocumentPropertyIndexesCore();
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Object-tag counterpart of RebuildDocumentPropertyIndexes. It runs the virtual
        /// RebuildObjectTagPropertyIndexesCore under timeout 0.
        /// </summary>
        public void RebuildObjectTagPropertyIndexes(List<string> propertyNames)
        {
            try
            {
                SetCommandTimeout(0);
                RebuildObjectTagPropertyIndexesCore(Util.RepositoryConfig.DatabaseIndexingSettings, propertyNames);
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Picks the object-tag properties flagged for full-text indexing from the cached
        /// definitions, then rebuilds under timeout 0.
        /// </summary>
        public void RebuildObjectTagPropertyTextIndex()
        {
            List<DbPropertyDefinition> inFTIProperties = GetObjectTagPropertyDefinitions().Select(p => p).Where(p => p.IncludeInFullTextIndex).ToList();
            try
            {
                SetCommandTimeout(0);
                RebuildObjectTagPropertyFTI(inFTIProperties);
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Drops all indexes on object-tag properties.
        /// </summary>
        public void DropAllObjectTagPropertyIndexes()
        {
            // DropAllObjectTagPropertyIndexesCore is empty here, so the work happens only in an
            // override.
            try
            {
                SetCommandTimeout(0);
                DropAllObjectTagPropertyIndexesCore();
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Refreshes the indexes whose names start with IX_ on every table listed for re-indexing.
        /// Failures are logged and do not stop the remaining indexes from being refreshed.
        /// </summary>
        public void RebuildSystemIndexes()
        {
            // The table list comes from the provider, and each table's index names are fetched
            // separately.
            List<string> tableList = CreateTableListForReIndexingCore();
            // The pattern text is handed to GetIndexNamesCore as the name template.
            string indexNameConvention = "IX_%";
            foreach (string t in tableList)
            {
                // GetIndexNames sets and resets its own timeout. A failure there is not caught in
                // this method, so it ends the whole rebuild.
                foreach (string indName in GetIndexNames(t, indexNameConvention))
                {
                    try
                    {
                        SetCommandTimeout(0);
                        RefreshIndex(t, indName);
                    }
                    catch (Exception e)
                    {
                        // A failed refresh is logged at trace level and the loop moves on to the
                        // next index, so one bad index does not stop the rest.
                        Logger.WriteLog(e, LogCategory.Trace, LogPriority.Normal);
                    }
                    finally
                    {
                        ResetCommandTimeout();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds all full text indexes.
        /// </summary>
        public void RebuildFullTextIndexes()
        {
            try
            {
                SetCommandTimeout(0);
                // Timeout 0 around the provider's full-text rebuild, restored in finally.
                RebuildFullTextIndexesCore();
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Empty by default; RebuildFullTextIndexes only wraps it with timeout handling.
        /// </summary>
        public virtual void RebuildFullTextIndexesCore()
        {
        }

        /// <summary>
        /// Updates the document counters.
        /// </summary>
        /// <param name="itemID">The document item ID.</param>
        public void UpdateDocumentCounters(int itemID)
        {
            // itemID is an int written straight into the text. For example, 42 gives "... WHERE
            // dr.DocumentID=42) WHERE ID=42", which sets RevisionCount to the number of revisions
            // of document 42.
            string commandText = string.Format(
                "UPDATE Document SET RevisionCount=(SELECT COUNT(id) FROM DocumentRevision dr WHERE dr.DocumentID={0}) WHERE ID={0}",
                itemID);

            ExecuteNonQuery(CommandType.Text, commandText);
        }

        /// <summary>
        /// Updates the object-tag counters.
        /// </summary>
        /// <param name="itemID">The object-tag item ID.</param>
        public void UpdateObjectTagCounters(int itemID)
        {
            // Same pattern for object tags: RevisionCount becomes the count of ObjectTagRevision
            // rows with that ObjectTagID.
            string commandText = string.Format(
                "UPDATE ObjectTag SET RevisionCount=(SELECT COUNT(id) FROM ObjectTagRevision dr WHERE dr.ObjectTagID={0}) WHERE ID={0}",
                itemID);

            ExecuteNonQuery(CommandType.Text, commandText);
        }


        #endregion

        #region Protected Methods

        /// <summary>
        /// Compares ShortColumnName ordinally ignoring case, so "C_AMOUNT" counts as taken when
        /// "c_Amount" exists. GetUniquePDefColumnName passes its candidate column name here.
        /// </summary>
        private bool IsExistingPropertyName(string name, DbPropertyDefinitionCollection definitions)
        {
            foreach (DbPropertyDefinition def in definitions)
            {
                if (def.ShortColumnName.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns all object tag property definitions configured on the repository.
        /// </summary>
        /// <returns>
        /// Collection of object tag property definitions configured on the repository.
        /// </returns>
        private DbPropertyDefinitionCollection GetObjectTagPropertyDefinitionCore()
        {
            DbPropertyDefinitionCollection result = new DbPropertyDefinitionCollection();

            foreach (DbPropertyDefinition def in GetObjectTagPropertyDefinitionsFromDb())
            {
                // Each definition is tagged with its category here, so cached collections carry
                // PropertyItemType regardless of the row data.
                def.PropertyItemType = BusinessObjectCategory.ObjectTag;
                result.Add(def);
            }

            return result;
        }

        /// <summary>
        /// Returns the list of document property definitions that are configured on the repository.
        /// </summary>
        /// <returns>
        /// Returns the list of document property definitions that are configured on the repository.The result is always
        /// non-null.
        /// </returns>
        private DbPropertyDefinitionCollection GetDocumentPropertyDefinitionCore()
        {
            DbPropertyDefinitionCollection result = new DbPropertyDefinitionCollection();

            foreach (DbPropertyDefinition def in GetDocumentPropertyDefinitionsFromDb())
            {
                // Tags every document definition with the Document category before it enters the
                // collection that is cached.
                def.PropertyItemType = BusinessObjectCategory.Document;
                result.Add(def);
            }

            return result;
        }

        private DbPropertyDefinitionCollection GetAreaPropertyDefinitionsCore()
        {
            DbPropertyDefinitionCollection result = new DbPropertyDefinitionCollection();

            foreach (DbPropertyDefinition def in GetAreaPropertyDefinitionsFromDb())
            {
                // Tags every area definition with the Area category before it enters the
                // collection that is cached.
                def.PropertyItemType = BusinessObjectCategory.Area;
                result.Add(def);
            }

            return result;
        }

        #region - CONFIGURATION PROPERTIES -

        /// <summary>
        /// Collects names from the three layout sources. Duplicates are kept here and removed by
        /// the caller with Distinct.
        /// </summary>
        private List<string> GetConfigurationProperties(
            RepositoryLayoutConfiguration layout, BusinessObjectCategory mode)
        {
            List<string> properties = new List<string>();

            PopulateAdvancedSearchProperties(layout, properties, mode);
            PopulatePropertyBasedNavigationProperties(layout, properties, mode);
            PopulatePropertyBrowsingSchemaProperties(layout, properties, mode);

            return properties;
        }

        private void PopulatePropertyBrowsingSchemaProperties(
            RepositoryLayoutConfiguration layout, List<string> properties, BusinessObjectCategory mode)
        {
            // Stays null for a category other than the three handled, and then nothing is added.
            List<PropertyBrowserSchema> schemas = null;

            if (mode == BusinessObjectCategory.Document)
            {
                schemas = layout.DocumentPropertyBrowseSchemas;
            }

            if (mode == BusinessObjectCategory.ObjectTag)
            {
                schemas = layout.ObjectTagPropertyBrowseSchemas;
            }

            if (mode == BusinessObjectCategory.Area)
            {
                schemas = layout.AreaPropertyBrowseSchemas;
            }

            if (schemas != null)
            {
                foreach (PropertyBrowserSchema al in schemas)
                {
                    // Each browse schema's filter tree is walked depth-first, adding every node's
                    // property name.
                    PopulatePBNPropertiesRecursively(al.Properties, properties, mode);
                }
            }
        }

        private void PopulatePropertyBasedNavigationProperties(
            RepositoryLayoutConfiguration layout, List<string> properties, BusinessObjectCategory mode)
        {
            List<PropertyBasedNavigationSchema> schemas = null;

            if (mode == BusinessObjectCategory.Document)
            {
                schemas = layout.DocumentPropertyNavigationSchemas;
            }

            if (mode == BusinessObjectCategory.ObjectTag)
            {
                schemas = layout.ObjectTagPropertyNavigationSchemas;
            }

            if (mode == BusinessObjectCategory.Area)
            {
                schemas = layout.AreaPropertyNavigationSchemas;
            }

            if (schemas != null)
            {
                foreach (PropertyBasedNavigationSchema al in schemas)
                {
                    // Navigation schemas use the same filter-tree walk as browse schemas, so every
                    // level contributes its property name.
                    PopulatePBNPropertiesRecursively(al.Properties, properties, mode);
                }
            }
        }

        /// <summary>
        /// Pre-order walk: a parent's name is added before its children's. For example, A with
        /// children B and C, where C has child D, yields A, B, C, D.
        /// </summary>
        private void PopulatePBNPropertiesRecursively(
            List<PropertyFilterSchema> collection, List<string> properties, BusinessObjectCategory mode)
        {
            // A null or empty child list both end the recursion.
            if (collection == null || collection.Count <= 0)
            {
                return;
            }

            foreach (PropertyFilterSchema pfs in collection)
            {
                properties.Add(pfs.PropertyName);
                PopulatePBNPropertiesRecursively(pfs.Childs, properties, mode);
            }
        }

        private void PopulateAdvancedSearchProperties(
            RepositoryLayoutConfiguration layout, List<string> properties, BusinessObjectCategory mode)
        {
            List<AdvancedSearchSchema> schemas = null;

            if (mode == BusinessObjectCategory.Document)
            {
                schemas = layout.DocumentAdvancedSearchSchemas;
            }

            if (mode == BusinessObjectCategory.ObjectTag)
            {
                schemas = layout.ObjectTagAdvancedSearchSchemas;
            }

            if (mode == BusinessObjectCategory.Area)
            {
                schemas = layout.AreaAdvancedSearchSchemas;
            }

            if (schemas != null)
            {
                foreach (AdvancedSearchSchema al in schemas)
                {
                    // Only advanced search properties marked AddAsDefault count, whereas the
                    // navigation and browse sources add every property name in their trees.
                    properties.AddRange(
                        al.Properties.Where(
                            p => (p.AddAsDefault)).Select(
                            p => p.PropertyName));
                }
            }
        }

        #endregion

        /// <summary>
        /// Estimates a column's storage in bytes from its declared type. Strings take two bytes per
        /// character, so Length 50 gives 100; the other listed types have fixed sizes.
        /// </summary>
        protected int CalculateRowSize(DbPropertyDefinition property)
        {
            switch (property.DataType)
            {
                case DataType.String:
                    return property.Length * 2;

                case DataType.Int32:
                    return 4;

                case DataType.Decimal:
                    return 8;

                case DataType.Bool:
                    return 1;

                case DataType.DateTime:
                    return 8;

                default:
                    // Any DataType not listed above counts as 32 bytes.
                    return 32;
            }
        }

        /// <summary>
        /// Names are gathered from every non-template saved document query, deduplicated, then
        /// resolved to definitions in the order first seen.
        /// </summary>
        private List<DbPropertyDefinition> AllDocumentPropertiesUsedInSelections()
        {
            var queries = GetAllDocumentQueries();
            List<string> names = new List<string>();

            // Template queries are skipped, so only properties used by actual selections are
            // reported.
            foreach (DbQueryDefinition selection in queries.Where(selection => !selection.IsTemplateQuery))
            {
                foreach (string name in Util.GetAllPropertyNamesFromExpression(selection.Expression))
                {
                    // List.Contains compares case-sensitively, so two names that differ only in
                    // case are both kept.
                    if (!names.Contains(name))
                    {
                        names.Add(name);
                    }
                }
            }

            return AllDocumentPropertiesByName(names);
        }

        private List<DbPropertyDefinition> AllAreaPropertiesUsedInSelections()
        {
            // Area variant: reads the cached area queries and resolves names against the area
            // definitions.
            var queries = GetAllAreaQueries();
            List<string> names = new List<string>();

            foreach (DbQueryDefinition selection in queries.Where(selection => !selection.IsTemplateQuery))
            {
                foreach (string name in Util.GetAllPropertyNamesFromExpression(selection.Expression))
                {
                    if (!names.Contains(name))
                    {
                        names.Add(name);
                    }
                }
            }

            return AllAreaPropertiesByName(names);
        }

        private List<DbPropertyDefinition> AllObjectTagPropertiesUsedInSelections()
        {
            // Object-tag variant: reads the cached object-tag queries and resolves names against
            // the object-tag definitions.
            var queries = GetAllObjectTagQueries();
            List<string> names = new List<string>();

            foreach (DbQueryDefinition selection in queries.Where(selection => !selection.IsTemplateQuery))
            {
                foreach (string name in Util.GetAllPropertyNamesFromExpression(selection.Expression))
                {
                    if (!names.Contains(name))
                    {
                        names.Add(name);
                    }
                }
            }

            return AllObjectTagPropertiesByName(names);
        }

        /// <summary>
        /// Resolves names against the cached document definitions in the order given, adding one
        /// entry per name.
        /// </summary>
        private List<DbPropertyDefinition> AllDocumentPropertiesByName(List<string> names)
        {
            List<DbPropertyDefinition> results = new List<DbPropertyDefinition>();
            DbPropertyDefinitionCollection propertyList = GetDocumentPropertyDefinitions();

            foreach (string name in names)
            {
                var propertyDefinition = propertyList.GetPropertyDefinition(name);
                results.Add(propertyDefinition);
            }

            return results;
        }

        /// <summary>
        /// Resolves names against the cached area definitions in the order given, adding one entry
        /// per name.
        /// </summary>
        private List<DbPropertyDefinition> AllAreaPropertiesByName(List<string> names)
        {
            List<DbPropertyDefinition> results = new List<DbPropertyDefinition>();
            DbPropertyDefinitionCollection propertyList = GetAreaPropertyDefinitions();

            foreach (string name in names)
            {
                var propertyDefinition = propertyList.GetPropertyDefinition(name);
                results.Add(propertyDefinition);
            }

            return results;
        }

        /// <summary>
        /// Resolves names against the cached object-tag definitions in the order given, adding one
        /// entry per name.
        /// </summary>
        private List<DbPropertyDefinition> AllObjectTagPropertiesByName(List<string> names)
        {
            List<DbPropertyDefinition> results = new List<DbPropertyDefinition>();
            DbPropertyDefinitionCollection propertyList = GetObjectTagPropertyDefinitions();

            foreach (string name in names)
            {
                var propertyDefinition = propertyList.GetPropertyDefinition(name);
                results.Add(propertyDefinition);
            }

            return results;
        }

        /// <summary>
        /// Maps one row of the SELECT built in the *PropertyDefinitionsFromDb methods by fixed
        /// ordinals: 0 ID, 1 NAME, 2 DISPLAYNAME, 3 COLUMNNAME, 4 DATATYPE, 5 set ID, 6 set name, 7
        /// Length, 8 Indexed, 10 INFULLTEXT, 11 PROPERTYTYPE, 12 COLUMNALIAS, 13 and 14 client
        /// flags, 15 TABLEALIAS, 16 ValuePrecision. Column 9 is not read.
        /// </summary>
        protected DbPropertyDefinition ExtractPropertyDefinition(
            IDataReader reader, BusinessObjectCategory category, DbTableDefinition customPropertyTable, 
            List<DbTableDefinition> externalPropertyTables)
        {
        	DbPropertyDefinition propertyDefinition = new DbPropertyDefinition
        	{
        	    ID = Util.GetIDAsString(reader, 0),
        	    Name = Util.GetString(reader, 1, "").Trim(),
        	    DisplayName = Util.GetString(reader, 2, "")
        	};

            // A null PROPERTYTYPE is read as Custom.
            propertyDefinition.PropertyType = Util.GetEnumValue(reader, 11, PropertyType.Custom);
            var columnName = Util.GetString(reader, 3, "").Trim();
            // Column 15 names the table that holds the value. For a custom property, an empty
            // value means the category's own custom table.
            var tableName = Util.GetString(reader, 15, "").Trim();

            if (string.IsNullOrEmpty(tableName) && propertyDefinition.PropertyType == PropertyType.Custom)
            {
                tableName = customPropertyTable.TableName;
            }

            // The stored column name is qualified with its table. For example, table "Extra" and
            // column "c_Amount" give "Extra.c_Amount".
            propertyDefinition.ColumnName = $"{tableName}.{columnName}";
            propertyDefinition.ColumnAlias = Util.GetString(reader, 12, "").Trim();

            // When no alias is stored, the bare column name from column 3 is used, for example
            // "c_Amount".
            if (string.IsNullOrEmpty(propertyDefinition.ColumnAlias))
            {
                propertyDefinition.ColumnAlias = columnName;
            }

            // Enum.Parse is case-sensitive here and throws for text that names no DataType member,
            // which aborts the whole read.
            propertyDefinition.DataType = (DataType)Enum.Parse(typeof(DataType), reader.GetString(4).Trim());
            propertyDefinition.PropertySetID = Util.GetIDAsString(reader, 5);
            string propertySetName = Util.GetString(reader, 6, "");
            propertyDefinition.Length = Util.GetInt32(reader, 7, 0);
            propertyDefinition.IsIndexed = Util.GetBoolean(reader, 8);
            // When INFULLTEXT is null, string properties default to being in the full-text index
            // and other types do not.
            propertyDefinition.IncludeInFullTextIndex = Util.GetBoolean(reader, 10, propertyDefinition.DataType == DataType.String);
            propertyDefinition.ValuePrecision = Util.GetInt32(reader, 16, 0);
            // The stored flags say whether clients may use the property, and the definition keeps
            // the inverse. A stored true or null therefore means not hidden.
            propertyDefinition.IsHiddenForConfigurationColumns = !Util.GetBoolean(reader, 13, true);
            propertyDefinition.IsHiddenForConfigurationFilters = !Util.GetBoolean(reader, 14, true);

            propertyDefinition.PropertySet = new PropertySet { Name = propertySetName, DisplayName = propertySetName };
            // Overrides the flag read above for types without text search, so such properties
            // never report full-text indexing.
            propertyDefinition.IncludeInFullTextIndex = PropertyDefinition.SupportsTextSearch(propertyDefinition) ? propertyDefinition.IncludeInFullTextIndex : false;

            switch (propertyDefinition.PropertyType)
            {
                case PropertyType.System:
                    {
                        // System properties get their owner table from Util, looked up by name and
                        // qualified column name.
                        propertyDefinition.OwnerTable = Util.Tables.GetOwnerTableForSystemProperty(propertyDefinition.Name, propertyDefinition.ColumnName);
                        break;
                    }

                case PropertyType.Custom:

                    // The category's custom table owns the property when the table name matches it
                    // ignoring case. An empty table name was already replaced with that table
                    // above.
                    if (string.IsNullOrEmpty(tableName) || tableName.Equals(customPropertyTable.TableName, StringComparison.OrdinalIgnoreCase))
                    {
                        propertyDefinition.OwnerTable = customPropertyTable;
                    }
                    else
                    {
                        var revCusTableName = string.Empty;

                        // Any other table is joined to the category's revision table through a
                        // column named after that table.
                        switch (category)
                        {
                            case BusinessObjectCategory.ObjectTag:
                                revCusTableName = "ObjectTagRevision";
                                break;
                            case BusinessObjectCategory.Area:
                                revCusTableName = "Area";
                                break;
                            default:
                                revCusTableName = "DocumentRevision";
                                break;
                        }

                        // For example, table "Extra" gives the relation "DocumentRevision.ID =
                        // Extra.DocumentRevisionID" for documents and "Area.ID = Extra.AreaID" for
                        // areas.
                        propertyDefinition.OwnerTable = new DbTableDefinition
                        {
                            TableName = tableName,
                            UnderlyingName = tableName,
                            Relation = $"{revCusTableName}.ID = {tableName}.{revCusTableName}ID"
                        };
                    }
                    break;

                case PropertyType.External:
                    {
                        // External properties take their owner table from the external table list
                        // handed to the extractor, matched by table and property name.
                        propertyDefinition.OwnerTable = Util.Tables.GetOwnerTableForExternalProperty(externalPropertyTables, tableName, propertyDefinition.Name);
                        break;
                    }

                default:
                    // An unknown property type stops the read, with the property name as the
                    // message.
                    throw new NotSupportedException(propertyDefinition.Name);
            }

            return propertyDefinition;
        }

        /// <summary>
        /// Empty here; DropAllObjectTagPropertyIndexes calls it under timeout 0.
        /// </summary>
        protected virtual void DropAllObjectTagPropertyIndexesCore()
        {
        }

        /// <summary>
        /// Empty here; DropAllDocumentPropertyIndexes calls it under timeout 0.
        /// </summary>
        protected virtual void DropAllDocumentPropertyIndexesCore()
        {
        }

        /// <summary>
        /// Reads every document property row joined to its set name. A property whose set ID has no
        /// matching set row is dropped by the inner join.
        /// </summary>
        protected DbPropertyDefinitionCollection GetDocumentPropertyDefinitionsFromDb()
        {
            // get custom table info
            DbTableDefinition customPropertyTable = Util.Tables.GetCustomPropertyTable(BusinessObjectCategory.Document);
            List<DbTableDefinition> externalPropertyTables = Util.Tables.GetExternalPropertyTables(BusinessObjectCategory.Document);

            // Query text
            const string query = @"SELECT P.ID, P.NAME,P.DISPLAYNAME,P.COLUMNNAME,P.DATATYPE,P.DocumentPropertySetID,PS.NAME,P.Length,P.Indexed,P.HasLookupIndex,P.INFULLTEXT,P.PROPERTYTYPE,P.COLUMNALIAS,P.ALLOWCLIENTGRIDCOLUMN,P.ALLOWCLIENTCRITERIA,P.TABLEALIAS,P.ValuePrecision FROM DOCUMENTPROPERTY P INNER JOIN DOCUMENTPROPERTYSET PS ON P.DocumentPropertySetID=PS.ID";

            // The SELECT list order is what ExtractPropertyDefinition reads by ordinal. Inserting
            // or moving a column shifts every index after it.
            return QueryWithResultSetExtractor(
                CommandType.Text,
                query,
                new PropertyDefinitionExtractor<DbPropertyDefinitionCollection>(this, BusinessObjectCategory.Document, customPropertyTable, externalPropertyTables));
        }

        /// <summary>
        /// Same column list as the document query, read from AREAPROPERTY and AREAPROPERTYSET with
        /// the area custom and external tables.
        /// </summary>
        protected DbPropertyDefinitionCollection GetAreaPropertyDefinitionsFromDb()
        {
            // get custom table info
            DbTableDefinition customPropertyTable = Util.Tables.GetCustomPropertyTable(BusinessObjectCategory.Area);
            List<DbTableDefinition> externalPropertyTables = Util.Tables.GetExternalPropertyTables(BusinessObjectCategory.Area);

            // Query text
            string query = @"SELECT P.ID, P.NAME,P.DISPLAYNAME,P.COLUMNNAME,P.DATATYPE,P.AreaPropertySetID,PS.NAME,P.Length,P.Indexed,P.HasLookupIndex,P.INFULLTEXT,P.PROPERTYTYPE,P.COLUMNALIAS,P.ALLOWCLIENTGRIDCOLUMN,P.ALLOWCLIENTCRITERIA,P.TABLEALIAS,P.ValuePrecision FROM AREAPROPERTY P INNER JOIN AREAPROPERTYSET PS ON P.AreaPropertySetID=PS.ID";

            return QueryWithResultSetExtractor(
                CommandType.Text,
                query,
                new PropertyDefinitionExtractor<DbPropertyDefinitionCollection>(this, BusinessObjectCategory.Area, customPropertyTable, externalPropertyTables));
        }

        /// <summary>
        /// Returns all document property sets.
        /// </summary>
        protected virtual DbPropertySetCollection GetDocumentPropertySetsCore()
        {
            // command text that should be generated by specific DAO implementations.
            string commandText = GetDocumentPropertySetsCommandText();

            // execute.
            DbPropertySetCollection result = QueryWithResultSetExtractor(
                CommandType.Text, commandText,
                new PropertySetExtractor<DbPropertySetCollection>());

            // The provider supplies the SELECT text, and PropertySetExtractor maps its rows, so
            // the two must agree on columns 0 and 1.
            return result;
        }

        /// <summary>
        /// Returns all object-tag property sets.
        /// </summary>
        protected virtual DbPropertySetCollection GetObjectTagPropertySetsCore()
        {
            // command text that should be generated by specific DAO implementations.
            string commandText = GetObjectTagPropertySetsCommandText();

            // execute.
            DbPropertySetCollection result = QueryWithResultSetExtractor(
                CommandType.Text, commandText,
                new PropertySetExtractor<DbPropertySetCollection>());

            return result;
        }

        /// <summary>
        /// Returns all area property sets.
        /// </summary>
        protected virtual DbPropertySetCollection GetAreaPropertySetsCore()
        {
            // command text that should be generated by specific DAO implementations.
            string commandText = GetAreaPropertySetsCommandText();

            // execute.
            DbPropertySetCollection result = QueryWithResultSetExtractor(
                CommandType.Text, commandText,
                new PropertySetExtractor<DbPropertySetCollection>());

            return result;
        }

        /// <summary>
        /// Same column list as the document query, read from OBJECTTAGPROPERTY joined to
        /// OBJECTTAGPROPERTYSET.
        /// </summary>
        protected DbPropertyDefinitionCollection GetObjectTagPropertyDefinitionsFromDb()
        {
            // get custom table info
            DbTableDefinition customPropertyTable = Util.Tables.GetCustomPropertyTable(BusinessObjectCategory.ObjectTag);
            List<DbTableDefinition> externalPropertyTables = Util.Tables.GetExternalPropertyTables(BusinessObjectCategory.ObjectTag);

            // Query text
            string query =
            @"SELECT P.ID, P.NAME,P.DISPLAYNAME,P.COLUMNNAME,P.DATATYPE,P.OBJECTTAGPropertySetID,PS.NAME,P.Length,P.Indexed,P.HasLookupIndex,P.INFULLTEXT,P.PROPERTYTYPE,P.COLUMNALIAS,P.ALLOWCLIENTGRIDCOLUMN,P.ALLOWCLIENTCRITERIA,P.TABLEALIAS,P.ValuePrecision FROM OBJECTTAGPROPERTY P INNER JOIN OBJECTTAGPROPERTYSET PS ON P.OBJECTTAGPropertySetID=PS.ID";

            // execute the query.
            return QueryWithResultSetExtractor(
                CommandType.Text,
                query,
                new PropertyDefinitionExtractor<DbPropertyDefinitionCollection>(this, BusinessObjectCategory.ObjectTag, customPropertyTable, externalPropertyTables));
        }

        /// <summary>
        /// Returns unique column name for the given document property definition.
        /// </summary>
        /// <param name="propertyDefinitions">Document property definitions that are already in the system.</param>
        /// <param name="propertyDefinition">Document property definition</param>
        protected virtual string GetUniqueDocumentPropertyColumnName(DbPropertyDefinitionCollection propertyDefinitions, PropertyDefinition propertyDefinition)
        {
            // Document and object-tag names share one algorithm, so overriding this method alone
            // changes only document columns.
            return GetUniquePDefColumnName(propertyDefinition, propertyDefinitions);
        }

        /// <summary>
        /// Returns unique column name for the given object-tag property definition.
        /// </summary>
        /// <param name="propertyDefinitions">Object-tag property definitions that are already in the system.</param>
        /// <param name="propertyDefinition">Object-tag property definition</param>
        protected virtual string GetUniqueObjectTagPropertyColumnName(DbPropertyDefinitionCollection propertyDefinitions, PropertyDefinition propertyDefinition)
        {
            // Also uses GetUniquePDefColumnName, checking uniqueness only against the definitions
            // passed in.
            return GetUniquePDefColumnName(propertyDefinition, propertyDefinitions);
        }

        /// <summary>
        /// Builds a column name of at most 30 characters starting with c_ that is unique, ignoring
        /// case, among the ShortColumnName values of defs.
        /// </summary>
        protected virtual string GetUniquePDefColumnName(PropertyDefinition propertyDefinition, DbPropertyDefinitionCollection defs)
        {
            if (propertyDefinition != null)
            {
                string name = propertyDefinition.Name;

                if (!string.IsNullOrEmpty(name))
                {
                    // The prefix check is case-sensitive, so "C_Amount" still becomes
                    // "c_C_Amount".
                    if (!name.StartsWith("c_", StringComparison.Ordinal))
                    {
                        name = "c_" + name;
                    }

                    // Caps the name at 30 characters. For example, a 40-character property name
                    // becomes 42 characters with the prefix and is cut to its first 30.
                    if (name.Length > 30)
                    {
                        name = name.Substring(0, 30);
                    }

                    name = name.ReplaceNoneAlphaNumeric('_');

                    // A free candidate is returned at once. For example, "Amount" becomes
                    // "c_Amount" when no definition uses that short column name.
                    if (!IsExistingPropertyName(name, defs))
                    {
                        return name;
                    }

                    string nameSeed = name;

                    // The seed is cut to 25 characters so that "_" plus up to three digits stays
                    // within 30; "_999" gives 25 + 4 = 29.
                    if (nameSeed.Length > 25)
                    {
                        nameSeed = nameSeed.Substring(0, 25);
                    }

                    // change the column name, up to 999.
                    for (int postfix = 0; postfix < 1000; postfix++)
                    {
                        // Tries seed_0, seed_1 and so on up to seed_999. For example, with
                        // c_Amount and c_Amount_0 taken, the result is c_Amount_1.
                        name = $"{nameSeed}_{postfix}";

                        if (!IsExistingPropertyName(name, defs))
                        {
                            return name;
                        }
                    }
                }
            }

            // Reached for a null definition, an empty name, or when all 1000 suffixes are taken.
            // The N-format GUID is 32 hex digits, so "c_" plus 32 gives 34 characters, cut to 30.
            return $"c_{Guid.NewGuid().ToString("N")}".Substring(0, 30);
        }

        /// <summary>
        /// Updates the property's display name, full text index flag, precision and length.
        /// </summary>
        /// <param name="mode">
        /// Document, ObjectTag or Area business object category. 
        /// Property parameters are stored on separate tables for these items.
        /// </param>
        /// <param name="propertyDefinition"></param>
        protected void UpdatePropertyCore(BusinessObjectCategory mode, PropertyDefinition propertyDefinition)
        {
            // Chooses the property table for the category. An unsupported category throws before
            // any parameter is built.
            string type = string.Empty;
            switch (mode)
            {
                case BusinessObjectCategory.Document: type = "DocumentProperty";
                    break;
                case BusinessObjectCategory.ObjectTag: type = "ObjectTagProperty";
                    break;
                case BusinessObjectCategory.Area: type = "AreaProperty";
                    break;
                default:
                    throw new NotSupportedException(mode.ToString());
            }

            IEnumerator<string> paramNameEnumerator = Util.GetParameterNameGenerator();

            DbParameterCollection parameters = CreateDbParameters();
            // The full-text flag written is forced to false for types without text search, which
            // matches what ExtractPropertyDefinition reports on read.
            bool isFtiApplicable = PropertyDefinition.SupportsTextSearch(propertyDefinition) ? propertyDefinition.IncludeInFullTextIndex : false;            

            // A null, empty or whitespace-only display name throws before any SQL runs.
            if (string.IsNullOrEmpty(propertyDefinition.DisplayName != null ? propertyDefinition.DisplayName.Trim() : string.Empty))
            {
                throw new ArgumentNullException("displayName");
            }

            // Each parameter takes its name from the generator's Current. That name is then placed
            // in the SQL through ParameterName, so the text matches the parameters actually added.
            IDbDataParameter displayNameParameter = parameters.AddWithValue(paramNameEnumerator.Current, propertyDefinition.DisplayName);
            IDbDataParameter nameParameter = parameters.AddWithValue(paramNameEnumerator.Current, propertyDefinition.Name);
            IDbDataParameter ftiParameter = parameters.AddWithValue(paramNameEnumerator.Current, isFtiApplicable);
            IDbDataParameter precisionParameter = parameters.AddWithValue(paramNameEnumerator.Current, propertyDefinition.ValuePrecision);
            IDbDataParameter lengthParameter = parameters.AddWithValue(paramNameEnumerator.Current, propertyDefinition.Length);

            // The row is found by Name, and DisplayName, InFullText, ValuePrecision and Length are
            // all overwritten. Callers therefore pass the full current values, not only the
            // changed ones.
            string commandText = string.Format(@" UPDATE {0} SET DisplayName = {1}, InFullText={2}, ValuePrecision={3}, Length={4}  WHERE (Name = {5}) ", type, 
                displayNameParameter.ParameterName, ftiParameter.ParameterName, precisionParameter.ParameterName, lengthParameter.ParameterName,
                nameParameter.ParameterName);

            ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        protected void UpdatePropertyDisplayNameCore(BusinessObjectCategory mode, List<string> names, List<string> newDisplayNames)
        {
            StringBuilder sb = new StringBuilder();
            IEnumerator<string> paramNameEnumerator = Util.GetParameterNameGenerator();
            DbParameterCollection parameters = CreateDbParameters();
            bool hasChanges = false;

            // Builds one BEGIN ... END; script so that all the updates go to the database as a
            // single command.
            if (names.Count > 0)
            {
                sb.Append(" BEGIN ");

                // Depending on the client settings, newDisplayNames collection may have null values, 
                // If the display name value is null or empty, update does not take place.

                for (int i = 0; i < names.Count; i++)
                {
                    // Display names pair with property names by index, so newDisplayNames needs at
                    // least as many entries as names. For example, names [A, B] with ["Alpha",
                    // null] update only A.
                    string newDisplayName = newDisplayNames[i];

                    if (!string.IsNullOrEmpty(newDisplayName))
                    {
                        string displayName = parameters.AddWithValue(paramNameEnumerator.Current, newDisplayName).ParameterName;
                        string propertyName = parameters.AddWithValue(paramNameEnumerator.Current, names[i]).ParameterName;

                        // The script is written for DocumentProperty and retargeted below by text
                        // replacement for the other categories.
                        sb.AppendFormat("UPDATE DocumentProperty SET DisplayName = {0} WHERE Name={1};", displayName, propertyName);
                        sb.AppendLine();

                        hasChanges = true;
                    }
                }

                sb.Append(" END;");
            }

            // Only execute the update if there are defined properties.
            if (hasChanges)
            {
                // When no entry had a display name, hasChanges stays false and nothing is sent to
                // the database.
                string commandText = string.Empty;

                switch (mode)
                {
                    case BusinessObjectCategory.Document: commandText = sb.ToString();
                        break;
                    // Replace turns each "UPDATE DocumentProperty" in the finished script into the
                    // category's own table.
                    case BusinessObjectCategory.ObjectTag: commandText = sb.ToString().Replace("DocumentProperty", "ObjectTagProperty");
                        break;
                    case BusinessObjectCategory.Area: commandText = sb.ToString().Replace("DocumentProperty", "AreaProperty");
                        break;
                    default:
                        throw new NotSupportedException(mode.ToString());
                }

                ExecuteNonQuery(CommandType.Text, commandText, parameters);
            }
        }

        protected void UpdatePropertyVisibilityCore(BusinessObjectCategory mode, Dictionary<string, bool> visibilityMap)
        {
            string tableName = string.Empty;
            // Maps the category to its property table, as UpdatePropertyCore does.
            switch (mode)
            {
                case BusinessObjectCategory.Document: tableName = "DocumentProperty";
                    break;
                case BusinessObjectCategory.ObjectTag: tableName = "ObjectTagProperty";
                    break;
                case BusinessObjectCategory.Area: tableName = "AreaProperty";
                    break;
                default:
                    throw new NotSupportedException(mode.ToString());
            }

            IEnumerator<string> paramNameEnumerator = Util.GetParameterNameGenerator();
            DbParameterCollection parameters = CreateDbParameters();
            StringBuilder sb = new StringBuilder();

            if (visibilityMap.Count > 0)
            {
                sb.Append(" BEGIN ");
                // Each entry adds one UPDATE that sets AllowClientGridColumn to the bool.
                // ExtractPropertyDefinition later reads a true value as
                // IsHiddenForConfigurationColumns false.
                foreach (KeyValuePair<string, bool> pair in visibilityMap)
                {
                    string propertyName = pair.Key;

                    // Entries with a null or empty key are skipped.
                    if (!string.IsNullOrEmpty(propertyName))
                    {
                        string name = parameters.AddWithValue(paramNameEnumerator.Current, propertyName).ParameterName;
                        string value = parameters.AddWithValue(paramNameEnumerator.Current, pair.Value).ParameterName;

                        sb.Append("UPDATE " + tableName + " SET AllowClientGridColumn = " + value + " WHERE Name=" + name + ";");
                        sb.AppendLine();
                    }
                }

                sb.Append(" END;");
            }

            string commandText = sb.ToString();

            // An empty map produces an empty script, and then nothing is sent to the database.
            if (!string.IsNullOrWhiteSpace(commandText))
            {
                ExecuteNonQuery(CommandType.Text, commandText, parameters);
            }
        }

        /// <summary>
        /// Calculates the size of the longest data saved as string in a property column.
        /// This method calls the CalculateMaximumColumnLength(mode, property) for each property specified
        /// in the input list.
        /// </summary>
        /// <param name="mode">Business object category of the properties.</param>
        /// <param name="properties">
        /// List of property definitions specifying properties for which the maximum column length
        /// will be calculated.
        /// </param>
        /// <param name="allProps">all available properties in the database.</param>
        /// <returns></returns>
        protected Dictionary<string, int> CalculateMaximumColumnLength(BusinessObjectCategory mode, List<DbPropertyDefinition> properties, DbPropertyDefinitionCollection allProps, bool useActualStringSize)
        {
            // Builds one entry per property, keyed by ColumnName. Dictionary.Add throws if two
            // properties share a column name.
            Dictionary<string, int> result = new Dictionary<string, int>();
            foreach (DbPropertyDefinition propertyDefinition in properties)
            {
                int maxLen = CalculateMaximumColumnLength(mode, propertyDefinition, allProps, useActualStringSize);
                result.Add(propertyDefinition.ColumnName, maxLen);
            }
            return result;
        }

        /// <summary>
        /// Calculates the size of the longest data saved as string in a property column.
        /// </summary>
        /// <param name="mode">Business object category of the property.</param>
        /// <param name="property">
        /// Property definition object specifying the property for which the maximum column length will
        /// be calculated.
        /// </param>
        /// <returns></returns>
        protected int CalculateMaximumColumnLength(BusinessObjectCategory mode, DbPropertyDefinition property, DbPropertyDefinitionCollection allProps, bool useActualStringSize)
        {
            // Without actual sizes, the declared size from CalculateRowSize is returned at once
            // and no query runs.
            if (!useActualStringSize)
            {
                return CalculateRowSize(property);
            }

            int maxLenght = 0;

            // Expression makes sure the result set covers instances.
            Expression constraint = null;
            // area does not have affected fields.
            if (mode != BusinessObjectCategory.Area)
            {
                // For documents and object tags, only rows whose Affected system property equals
                // true are measured. Areas are measured without a constraint.
                constraint = Expression.Equal(Expression.Parameter(DtoProperty.SystemPropertyAffected), new ConstantExpression(true));
            }

            if (property.DataType == DataType.String)
            {
                DbParameterCollection parameters = CreateDbParameters();
                // Util builds the maximum-length query for this property and adds any parameters
                // it needs to the collection passed in.
                string commandText = Util.BuildMaxLengthQueryCommandText(mode, allProps, property.Name, constraint, parameters);

                object value = ExecuteScalar(CommandType.Text, commandText, parameters);

                if (value is System.DBNull)
                {
                    // A DBNull result gives 2, which is doubled to 4 below.
                    maxLenght = 2;
                }
                else
                {
                    try
                    {
                        maxLenght = Convert.ToInt32(value);
                    }
                    catch (Exception)
                    {
                        // A value that does not convert counts as 0, so the result falls back to
                        // CalculateRowSize.
                        maxLenght = 0;
                    }
                }
                // Converts characters to bytes. For example, a longest value of 37 characters
                // gives 74.
                maxLenght = 2 * maxLenght;
            }

            // Non-string properties and zero results use the declared size. For example, an Int32
            // property returns 4.
            return maxLenght == 0 ? CalculateRowSize(property) : maxLenght;
        }

        /// <summary>
        /// Returns document indexed properties
        /// </summary>
        protected List<PropertyDefinition> GetDocumentIndexedPropertiesCore()
        {
            var allProperties = GetDocumentPropertyDefinitions();
            var indexedProperties = new List<PropertyDefinition>();

            foreach (DbPropertyDefinition propertyDefinition in allProperties)
            {
                if (propertyDefinition.IsIndexed)
                {
                    // Returns PropertyDefinition objects built by ConvertToPropertyDefinition, in
                    // the order of the cached collection, for indexed properties only.
                    indexedProperties.Add(propertyDefinition.ConvertToPropertyDefinition());
                }
            }

            return indexedProperties;
        }

        /// <summary>
        /// Returns object tag indexed properties
        /// </summary>
        protected List<PropertyDefinition> GetObjectTagIndexedPropertiesCore()
        {
            var allProperties = GetObjectTagPropertyDefinitions();
            var indexedProperties = new List<PropertyDefinition>();

            foreach (DbPropertyDefinition propertyDefinition in allProperties)
            {
                if (propertyDefinition.IsIndexed)
                {
                    // Only definitions with IsIndexed set are converted and returned, in the order
                    // of the cached collection.
                    indexedProperties.Add(propertyDefinition.ConvertToPropertyDefinition());
                }
            }

            return indexedProperties;
        }

        /// <summary>
        /// Rebuilds index on document property storage table.
        /// </summary>
        /// <param name="propertyNames">The property names.</param>
        /// <param name="settings"></param>
        protected void RebuildDocumentPropertyIndexesCore(IndexConfig settings, List<string> propertyNames)
        {
            // The local tableName holds the property table and customTableName the revision custom
            // table. Note their swapped positions in the RebuildPropertyIndexesCore call below.
            string tableName = DocumentPropertyTableName;
            string customTableName = DocumentRevisionCustomTableName;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Rebuilding Document indexes...");
            sb.AppendLine();

            // Properties already used by saved selections are passed as a separate list from the
            // requested ones. System and non-indexable properties are removed from both lists.
            List<DbPropertyDefinition> selectionProperties = AllDocumentPropertiesUsedInSelections();
            selectionProperties.RemoveAll(p => p.PropertyType == PropertyType.System);
            selectionProperties.RemoveAll(p => !PropertyDefinition.SupportsIndexing(p));
            sb.AppendFormat("Precondition property names: {0}", string.Join("; ", selectionProperties.Select(p => p.Name).ToArray()));
            sb.AppendLine();

            // Requested names are resolved in the order given, and that order decides which
            // survive the cap below.
            List<DbPropertyDefinition> indexedProperties = AllDocumentPropertiesByName(propertyNames);
            indexedProperties.RemoveAll(p => p.PropertyType == PropertyType.System);
            indexedProperties.RemoveAll(p => !PropertyDefinition.SupportsIndexing(p));

            // Keeps only the first MaxIndexedProperties entries. For example, a cap of 10 with 14
            // eligible properties removes the last 4.
            if (indexedProperties.Count > settings.MaxIndexedProperties)
            {
                indexedProperties.RemoveRange(settings.MaxIndexedProperties, indexedProperties.Count - settings.MaxIndexedProperties);
            }

            sb.AppendLine("Property names: ");
            sb.AppendFormat(" * {0}", string.Join(Environment.NewLine + " * ", indexedProperties.Select(p => p.Name).ToArray()));
            sb.AppendLine();

            // customTableName goes in as tableName and the property table as propertyTableName,
            // matching the abstract signature.
            List<DbPropertyDefinition> unIndexed = RebuildPropertyIndexesCore(BusinessObjectCategory.Document,
                selectionProperties, indexedProperties, customTableName, tableName, GetDocumentPropertyDefinitions());

            // The log is written after the rebuild, at lowest priority. If the rebuild throws,
            // nothing is logged.
            Logger.WriteLog(sb.ToString(), LogCategory.Trace, LogPriority.Lowest);
        }

        /// <summary>
        /// Rebuild index on area property storage table.
        /// </summary>
        protected void RebuildAreaPropertyIndexesCore(IndexConfig settings, List<string> propertyNames)
        {
            string tableName = AreaPropertyTableName;
            string customTableName = AreaRevisionCustomTableName;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Rebuilding Area indexes...");
            sb.AppendLine();

            // Area selection properties come from non-template saved area queries and get the same
            // two filters as the requested list.
            List<DbPropertyDefinition> selectionProperties = AllAreaPropertiesUsedInSelections();
            selectionProperties.RemoveAll(p => p.PropertyType == PropertyType.System);
            selectionProperties.RemoveAll(p => !PropertyDefinition.SupportsIndexing(p));
            sb.AppendFormat("Precondition property names: {0}", string.Join("; ", selectionProperties.Select(p => p.Name).ToArray()));
            sb.AppendLine();

            List<DbPropertyDefinition> indexedProperties = AllAreaPropertiesByName(propertyNames);
            indexedProperties.RemoveAll(p => p.PropertyType == PropertyType.System);
            indexedProperties.RemoveAll(p => !PropertyDefinition.SupportsIndexing(p));

            // Same cap as for documents: the first MaxIndexedProperties requested area properties
            // are kept.
            if (indexedProperties.Count > settings.MaxIndexedProperties)
            {
                indexedProperties.RemoveRange(settings.MaxIndexedProperties, indexedProperties.Count - settings.MaxIndexedProperties);
            }

            sb.AppendLine("Property names: ");
            sb.AppendFormat(" * {0}", string.Join(Environment.NewLine + " * ", indexedProperties.Select(p => p.Name).ToArray()));
            sb.AppendLine();

            // AreaRevisionCustomTableName goes in as tableName and AreaPropertyTableName as
            // propertyTableName.
            List<DbPropertyDefinition> unIndexed = RebuildPropertyIndexesCore(BusinessObjectCategory.Area,
                selectionProperties, indexedProperties, customTableName, tableName, GetAreaPropertyDefinitions());

            Logger.WriteLog(sb.ToString(), LogCategory.Trace, LogPriority.Lowest);
        }

        /// <summary>
        /// Rebuilds index on object tag property storage table.
        /// </summary>
        protected virtual void RebuildObjectTagPropertyIndexesCore(IndexConfig settings, List<string> propertyNames)
        {
            // Virtual, unlike the document and area variants, so a provider can replace the whole
            // object-tag flow.
            string tableName = ObjectTagPropertyTableName;
            string customTableName = ObjectTagRevisionCustomTableName;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Rebuilding ObjectTag indexes...");
            sb.AppendLine();

            List<DbPropertyDefinition> selectionProperties = AllObjectTagPropertiesUsedInSelections();
            selectionProperties.RemoveAll(p => p.PropertyType == PropertyType.System);
            selectionProperties.RemoveAll(p => !PropertyDefinition.SupportsIndexing(p));
            sb.AppendFormat("Precondition property names: {0}", string.Join("; ", selectionProperties.Select(p => p.Name).ToArray()));
            sb.AppendLine();

            List<DbPropertyDefinition> indexedProperties = AllObjectTagPropertiesByName(propertyNames);
            indexedProperties.RemoveAll(p => p.PropertyType == PropertyType.System);
            indexedProperties.RemoveAll(p => !PropertyDefinition.SupportsIndexing(p));

            // Caps the requested object-tag properties at MaxIndexedProperties, keeping the first
            // ones in request order.
            if (indexedProperties.Count > settings.MaxIndexedProperties)
            {
                indexedProperties.RemoveRange(settings.MaxIndexedProperties, indexedProperties.Count - settings.MaxIndexedProperties);
            }

            sb.AppendLine("Property names: ");
            sb.AppendFormat(" * {0}", string.Join(Environment.NewLine + " * ", indexedProperties.Select(p => p.Name).ToArray()));
            sb.AppendLine();

            // ObjectTagRevisionCustomTableName goes in as tableName and ObjectTagPropertyTableName
            // as propertyTableName.
            List<DbPropertyDefinition> unIndexed = RebuildPropertyIndexesCore(BusinessObjectCategory.ObjectTag,
                selectionProperties, indexedProperties, customTableName, tableName, GetObjectTagPropertyDefinitions());

            Logger.WriteLog(sb.ToString(), LogCategory.Trace, LogPriority.Lowest);
        }

        /// <summary>
        /// Throws for the first property that fails SupportsIndexing or is not Custom. Both cases
        /// use the same message.
        /// </summary>
        protected void CheckIndexingSupport(List<DbPropertyDefinition> props)
        {
            foreach (DbPropertyDefinition def in props)
            {
                if (!PropertyDefinition.SupportsIndexing(def))
                {
                    throw new NotSupportedException(string.Format("Indexing feature not supported for property {0}.", def.Name));
                }

                if (def.PropertyType != PropertyType.Custom)
                {
                    throw new NotSupportedException(string.Format("Indexing feature not supported for property {0}.", def.Name));
                }
            }
        }

        #endregion

        #region - baby data queries -

        /// <summary>
        /// Returns all Document selections configured on the system.
        /// </summary>
        /// <returns>
        /// List of document selections configured on the system.
        /// </returns>
        public List<DbQueryDefinition> GetAllDocumentQueries()
        {
            // Saved document queries are cached per repository. The index rebuild reads them
            // through AllDocumentPropertiesUsedInSelections.
            string key = CacheConstants.Key_DocumentQueries_Template(Util.RepositoryName);
            var queryDefs = Cache.Get<List<DbQueryDefinition>>(key);

            if (queryDefs == null)
            {
                queryDefs = GetAllDocumentQueriesCore();
                Cache.Add(key, queryDefs);
            }

            return queryDefs;
        }

        /// <summary>
        /// Returns all Object-Tag selections configured on the system.
        /// </summary>
        /// <returns>
        /// List of Object-Tag selections configured on the system.
        /// </returns>
        public List<DbQueryDefinition> GetAllObjectTagQueries()
        {
            // Per-repository cache of object-tag queries, removed after each create, rename,
            // update or remove.
            string key = CacheConstants.Key_ObjectTagQueries_Template(Util.RepositoryName);
            var queryDefs = Cache.Get<List<DbQueryDefinition>>(key);

            if (queryDefs == null)
            {
                queryDefs = GetAllObjectTagQueriesCore();
                Cache.Add(key, queryDefs);
            }

            return queryDefs;
        }

        /// <summary>
        /// Returns all Area selections configured on the system.
        /// </summary>
        /// <returns>
        /// List of area selections configured on the system.
        /// </returns>
        public List<DbQueryDefinition> GetAllAreaQueries()
        {
            // Per-repository cache of area queries, filled by GetAllAreasQueriesCore on a miss.
            string key = CacheConstants.Key_AreaQueries_Template(Util.RepositoryName);
            var queryDefs = Cache.Get<List<DbQueryDefinition>>(key);

            if (queryDefs == null)
            {
                queryDefs = GetAllAreasQueriesCore();
                Cache.Add(key, queryDefs);
            }

            return queryDefs;
        }

        /// <summary>
        /// Creates a new document selection.
        /// </summary>
        /// <param name="query">Document query definition object</param>
        /// <exception cref="System.ArgumentNullException">
        /// Exception thrown when the query name is null or empty.
        /// </exception>
        public void CreateDocumentQuery(DocumentQueryDefinition query)
        {
            // The cache is cleared after the insert succeeds. A null or empty name throws from
            // CreateQueryCore first.
            CreateDocumentQueryCore(query);

            string key = CacheConstants.Key_DocumentQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Creates a new object-tag selection.
        /// </summary>
        /// <param name="query">Object-Tag query definition object</param>
        /// <exception cref="System.ArgumentNullException">
        /// Exception thrown when the query name is null or empty.
        /// </exception>
        public void CreateObjectTagQuery(ObjectTagQueryDefinition query)
        {
            // Inserts through CreateQueryCore, then drops the cached object-tag queries.
            CreateObjectTagQueryCore(query);

            string key = CacheConstants.Key_ObjectTagQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Creates a new area selection.
        /// </summary>
        /// <param name="query">Area query definition object</param>
        /// <exception cref="System.ArgumentNullException">
        /// Exception thrown when the query name is null or empty.
        /// </exception>
        public void CreateAreaQuery(AreaQueryDefinition query)
        {
            // Inserts through CreateQueryCore, then drops the cached area queries.
            CreateAreaQueryCore(query);

            string key = CacheConstants.Key_AreaQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Renames the document query which is specified.
        /// </summary>
        /// <param name="oldName">The old query name.</param>
        /// <param name="newName">The new query name.</param>

        public void RenameDocumentQuery(string oldName, string newName)
        {
            // create and add the parameters
            DbParameterCollection parameters = CreateDbParameters();
            // The new and old names go in separate named parameters, and the row is found by its
            // old NAME.
            IDbDataParameter p0 = parameters.AddWithValue(Util.Var("QNEWNAME"), newName);
            IDbDataParameter p1 = parameters.AddWithValue(Util.Var("QOLDNAME"), oldName);

            // run the command.
            ExecuteNonQuery(CommandType.Text,
                string.Format("UPDATE DocumentSelection SET NAME={0} WHERE NAME={1}", p0.ParameterName,
                              p1.ParameterName), parameters);

            // refresh cache.
            string key = CacheConstants.Key_DocumentQueries_Template(Util.RepositoryName);
            // Clearing the cache makes the next read return the query under its new name.
            Cache.Remove(key);
        }

        /// <summary>
        /// Renames the object-tag query which is specified.
        /// </summary>
        /// <param name="oldName">The old query name.</param>
        /// <param name="newName">The new query name.</param>

        public void RenameObjectTagQuery(string oldName, string newName)
        {
            // create and add the parameters
            DbParameterCollection parameters = CreateDbParameters();
            // The row is found by its old NAME in ObjectTagSelection, and then the cache is
            // cleared.
            IDbDataParameter p0 = parameters.AddWithValue(Util.Var("QNEWNAME"), newName);
            IDbDataParameter p1 = parameters.AddWithValue(Util.Var("QOLDNAME"), oldName);

            // run the command.
            ExecuteNonQuery(CommandType.Text,
                string.Format("UPDATE ObjectTagSelection SET NAME={0} WHERE NAME={1}", p0.ParameterName,
                              p1.ParameterName), parameters);

            // refresh cache.
            string key = CacheConstants.Key_ObjectTagQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Renames the area query which is specified.
        /// </summary>
        /// <param name="oldName">The old query name.</param>
        /// <param name="newName">The new query name.</param>

        public void RenameAreaQuery(string oldName, string newName)
        {
            // create and add the parameters
            DbParameterCollection parameters = CreateDbParameters();
            // The row is found by its old NAME in AreaSelection, and then the cache is cleared.
            IDbDataParameter p0 = parameters.AddWithValue(Util.Var("QNEWNAME"), newName);
            IDbDataParameter p1 = parameters.AddWithValue(Util.Var("QOLDNAME"), oldName);

            // run the command.
            ExecuteNonQuery(CommandType.Text,
                string.Format("UPDATE AreaSelection SET NAME={0} WHERE NAME={1}", p0.ParameterName,
                              p1.ParameterName), parameters);

            // refresh cache.
            string key = CacheConstants.Key_AreaQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }
        /// <summary>
        /// Updates the document query avaiable on the system.
        /// </summary>
        /// <param name="query">DocumentQueryDefinition object.</param>
        public void UpdateDocumentQuery(DocumentQueryDefinition query)
        {
            // Overwrites the stored query whose NAME equals query.Name, then clears the cache.
            UpdateDocumentQueryCore(query);

            string key = CacheConstants.Key_DocumentQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Updates the object-tag query avaiable on the system.
        /// </summary>
        /// <param name="query">ObjectTagQueryDefinition object.</param>
        public void UpdateObjectTagQuery(ObjectTagQueryDefinition query)
        {
            UpdateObjectTagQueryCore(query);

            string key = CacheConstants.Key_ObjectTagQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Updates the area query avaiable on the system.
        /// </summary>
        /// <param name="query">AreaQueryDefinition object.</param>
        public void UpdateAreaQuery(AreaQueryDefinition query)
        {
            UpdateAreaQueryCore(query);

            string key = CacheConstants.Key_AreaQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Removes the document selection from the system.
        /// </summary>
        /// <param name="query">DocumentQueryDefinition object.</param>
        public void RemoveDocumentQuery(DocumentQueryDefinition query)
        {
            // Deletes by name only, then clears the cached document queries.
            RemoveDocumentQueryCore(query);

            string key = CacheConstants.Key_DocumentQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Removes the object-tag selection from the system.
        /// </summary>
        /// <param name="query">ObjectTagQueryDefinition object.</param>
        public void RemoveObjectTagQuery(ObjectTagQueryDefinition query)
        {
            RemoveObjectTagQueryCore(query);

            string key = CacheConstants.Key_ObjectTagQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Removes the area selection from the system.
        /// </summary>
        /// <param name="query">AreaQueryDefinition object.</param>
        public void RemoveAreaQuery(AreaQueryDefinition query)
        {
            RemoveAreaQueryCore(query);

            string key = CacheConstants.Key_AreaQueries_Template(Util.RepositoryName);
            Cache.Remove(key);
        }

        /// <summary>
        /// Returns all document query definitions.
        /// </summary>
        protected virtual List<DbQueryDefinition> GetAllDocumentQueriesCore()
        {
            // The provider can change the SELECT through GetAllDocumentQueriesCommandText while
            // the row mapping stays shared.
            return GetAllQueriesCore(GetAllDocumentQueriesCommandText());
        }

        /// <summary>
        /// Returns all object-tag query definitions.
        /// </summary>
        protected virtual List<DbQueryDefinition> GetAllObjectTagQueriesCore()
        {
            return GetAllQueriesCore(GetAllObjectTagQueriesCommandText());
        }

        /// <summary>
        /// Returns all area query definitions.
        /// </summary>
        protected virtual List<DbQueryDefinition> GetAllAreasQueriesCore()
        {
            return GetAllQueriesCore(GetAllAreaQueriesCommandText());
        }

        /// <summary>
        /// Returns the text to be executed to get all document queries.
        /// </summary>
        protected virtual string GetAllDocumentQueriesCommandText()
        {
            // GetAllQueriesCore reads these nine columns by ordinal, so overrides must return the
            // same columns in this order.
            const string commandText = "SELECT ID, NAME, DISPLAYNAME, EXPRESSION, ISSYSTEM, ISTEMPLATE, CLROWS, CLGROUPS, CLSERIALIZEDSTATE FROM DocumentSelection";
            return commandText;
        }

        /// <summary>
        /// Returns the text to be executed to get all object-tag queries.
        /// </summary>
        protected virtual string GetAllObjectTagQueriesCommandText()
        {
            const string commandText = "SELECT ID, NAME,DISPLAYNAME,EXPRESSION,ISSYSTEM,ISTEMPLATE,CLROWS,CLGROUPS,CLSERIALIZEDSTATE FROM ObjectTagSelection";
            return commandText;
        }

        /// <summary>
        /// Returns the text to be executed to get all area queries.
        /// </summary>
        protected virtual string GetAllAreaQueriesCommandText()
        {
            const string commandText = "SELECT ID,NAME,DISPLAYNAME,EXPRESSION,ISSYSTEM,ISTEMPLATE,CLROWS, CLGROUPS,CLSERIALIZEDSTATE FROM AreaSelection";
            return commandText;
        }

        /// <summary>
        /// Returns all available queries as a list.
        /// </summary>
        /// <param name="cmdText">All queries command text.</param>
        /// <returns></returns>
        protected virtual List<DbQueryDefinition> GetAllQueriesCore(string cmdText)
        {
            // Each row becomes one DbQueryDefinition. Blob columns are read through GetBytes and
            // decoded as UTF-8 before deserializing.
            List<DbQueryDefinition> result = QueryWithRowMapperDelegate(
                CommandType.Text, cmdText,
                delegate(IDataReader dataReader, int rowNum)
                    {
                        DbQueryDefinition query = new DbQueryDefinition();

                        query.ID = Util.GetIDAsString(dataReader, 0);
                        query.Name = Util.GetString(dataReader, 1, "");
                        query.DisplayName = Util.GetString(dataReader, 2, "");
                        query.IsSystemDefinedQuery = Util.GetBoolean(dataReader, 4);
                        query.IsTemplateQuery = Util.GetBoolean(dataReader, 5);

                        // A missing or unreadable expression leaves Expression null rather than
                        // failing the whole read.
                        query.Expression = null;
                        byte[] data = GetBytes(dataReader, 3);

                        if (data != null && data.Length > 0)
                        {
                            try
                            {
                                string text = Encoding.UTF8.GetString(data);
                                query.Expression = CommonUtilities.Deserialize<BinaryExpression>(text);
                            }
                            catch (Exception)
                            {
                                query.Expression = null;
                            }
                        }

                        // read the binary blobs back into the object.
                        byte[] rowsData = GetBytes(dataReader, 6);
                        // An empty blob leaves RAW_ROWS as the new DbQueryDefinition has it, while
                        // a blob that fails to deserialize yields an empty list.
                        if (rowsData != null && rowsData.Length > 0)
                        {
                            try
                            {
                                string text = Encoding.UTF8.GetString(rowsData);
                                query.RAW_ROWS = CommonUtilities.Deserialize<List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY>>(text);
                            }
                            catch (Exception)
                            {
                                query.RAW_ROWS =
                                    new List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY>();
                            }
                        }

                        byte[] groupsData = GetBytes(dataReader, 7);
                        // Same rule for groups: an empty blob leaves RAW_GROUPS untouched, and a
                        // failed deserialize gives an empty list.
                        if (groupsData != null && groupsData.Length > 0)
                        {
                            try
                            {
                                string text = Encoding.UTF8.GetString(groupsData);
                                query.RAW_GROUPS = CommonUtilities.Deserialize<List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP>>(text);
                            }
                            catch (Exception)
                            {
                                query.RAW_GROUPS =
                                    new List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP>();
                            }
                        }

                        // GetBytes returns an empty array for a null column, so this field becomes
                        // an empty string rather than null.
                        query.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = Encoding.UTF8.GetString(GetBytes(dataReader, 8));

                        return query;
                    }).ToList();

            return result;
        }

        /// <summary>
        /// Returns all bytes.
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="ordinal"></param>
        protected Byte[] GetBytes(IDataReader dataReader, Int32 ordinal)
        {
            // Reads a binary column in 64000-byte chunks into a MemoryStream and returns the whole
            // value as one array.
            int read = 0;
            int bufferSize = 64000;
            Byte[] result;
            Byte[] outbyte = new Byte[bufferSize];
            Int64 startIndex = 0;

            if (!dataReader.IsDBNull(ordinal))
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    read = (int)dataReader.GetBytes(ordinal, startIndex, outbyte, 0, bufferSize);

                    // A full chunk means more data may follow. For example, 150000 bytes arrive as
                    // 64000, 64000 and 22000, and a value of exactly 128000 ends with a read of 0
                    // that writes nothing.
                    while (read == bufferSize)
                    {
                        stream.Write(outbyte, 0, outbyte.Length);
                        startIndex += bufferSize;

                        read = (int)dataReader.GetBytes(ordinal, startIndex, outbyte, 0, bufferSize);
                    }

                    // Writes only the bytes of the final, partial chunk.
                    stream.Write(outbyte, 0, read);
                    result = stream.ToArray();
                }
            }
            else
            {
                // A null column gives an empty array, never null, so callers can test Length
                // alone.
                return new byte[0];
            }

            return result;
        }

        /// <summary>
        /// Creates a new selection query.
        /// </summary>
        /// <param name="query">DocumentQueryDefinition to create.</param>
        protected virtual void CreateDocumentQueryCore(QueryDefinition query)
        {
            // Create and update share CreateQueryCore; false selects the INSERT form.
            CreateQueryCore(query, BusinessObjectCategory.Document, false);
        }

        /// <summary>
        /// Creates a new selection query.
        /// </summary>
        /// <param name="query">ObjectTagQueryDefinition to create.</param>
        protected virtual void CreateObjectTagQueryCore(QueryDefinition query)
        {
            CreateQueryCore(query, BusinessObjectCategory.ObjectTag, false);
        }

        /// <summary>
        /// Creates a new selection query.
        /// </summary>
        /// <param name="query">AreaQueryDefinition to create.</param>
        protected virtual void CreateAreaQueryCore(QueryDefinition query)
        {
            CreateQueryCore(query, BusinessObjectCategory.Area, false);
        }

        /// <summary>
        /// Shared by create and update. bUpdateOnly false inserts a new row; true overwrites the
        /// row whose NAME equals query.Name, so renames go through the separate Rename methods.
        /// </summary>
        protected virtual void CreateQueryCore(QueryDefinition query, BusinessObjectCategory category, bool bUpdateOnly)
        {
            //-- input validation.
            if (string.IsNullOrEmpty(query.Name))
            {
                // Only a null or empty name is rejected. The other fields are written as given or
                // defaulted below.
                throw new ArgumentNullException("Query name is null or empty.");
            }

            string commandText = string.Empty;

            //-- create the command text.
            string table = string.Empty;
            switch (category)
            {
                case BusinessObjectCategory.Document: table = "DocumentSelection";
                    break;
                case BusinessObjectCategory.ObjectTag: table = "ObjectTagSelection";
                    break;
                case BusinessObjectCategory.Area: table = "AreaSelection";
                    break;
                default:
                    throw new NotSupportedException(category.ToString());
            }

            if (bUpdateOnly)
            {
                // string.Format below fills placeholders {0} to {7} with parameter names in this
                // order: name, display name, expression, system, template, rows, groups,
                // serialized state.
                commandText = "UPDATE " + table + " SET DISPLAYNAME={1},EXPRESSION={2}, ISSYSTEM = {3}, ISTEMPLATE = {4},CLROWS={5}, CLGROUPS={6}, CLSERIALIZEDSTATE={7} WHERE NAME={0}";
            }
            else
            {
                commandText = "INSERT INTO " + table + " (NAME,DISPLAYNAME,EXPRESSION,ISSYSTEM,ISTEMPLATE,CLROWS,CLGROUPS,CLSERIALIZEDSTATE) VALUES ( {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7} )";
            }

            //-- create and add the parameters
            DbParameterCollection parameters = CreateDbParameters();

            string pName = parameters.AddWithValue("name", query.Name).ParameterName;
            string pDispName = parameters.AddWithValue("dispname", query.DisplayName).ParameterName;
            string pE = string.Empty;

            // Only a BinaryExpression is serialized. Any other or null expression is stored as an
            // empty blob, which GetAllQueriesCore reads back as a null Expression.
            if (query.Expression != null && query.Expression is BinaryExpression)
            {
                pE = CommonUtilities.Serialize((BinaryExpression)query.Expression);
            }

            byte[] eByteData = Encoding.UTF8.GetBytes(pE);
            string pExpression = parameters.AddBlobWithValue("expression", eByteData).ParameterName;

            string pIsSystem = parameters.AddWithValue("isSystem", query.IsSystemDefinedQuery).ParameterName;
            string pIsTemplate = parameters.AddWithValue("isTemplate", query.IsTemplateQuery).ParameterName;

            // These defaults are written onto the caller's query object, not only used for the
            // parameters.
            if (string.IsNullOrEmpty(query.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012))
            {
                query.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = string.Empty;
            }

            query.RAW_ROWS = query.RAW_ROWS ?? new List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY>();
            query.RAW_GROUPS = query.RAW_GROUPS ?? new List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP>();
            // Bound to {7}, the CLSERIALIZEDSTATE column, which GetAllQueriesCore reads back from
            // ordinal 8.
            string serialStrParamName = parameters.AddBlobWithValue("SRLSTR",
                Encoding.UTF8.GetBytes(query.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012)).ParameterName;

            string rowSelectionSerialized = CommonUtilities.Serialize<List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY>>(query.RAW_ROWS);
            byte[] rowBytes = Encoding.UTF8.GetBytes(rowSelectionSerialized);
            // Rows bind to {5} (CLROWS) and groups to {6} (CLGROUPS), matching ordinals 6 and 7
            // read in GetAllQueriesCore.
            string rowBytesParamName = parameters.AddBlobWithValue("SERIALIZEDROWBYTES", rowBytes).ParameterName;

            string rowGroupsSerialized = CommonUtilities.Serialize<List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP>>(query.RAW_GROUPS);
            byte[] rowGroupsBytes = Encoding.UTF8.GetBytes(rowGroupsSerialized);
            string rowGroupsBytesParamName = parameters.AddBlobWithValue("SERIALIZEDGROUPSBYTES", rowGroupsBytes).ParameterName;

            //-- replace fake parameters, add real parameters and pass to database for run.
            string finalCommandText = string.Format(
                commandText, pName, pDispName, pExpression, pIsSystem, pIsTemplate, rowBytesParamName, rowGroupsBytesParamName, serialStrParamName);

            // execute
            ExecuteNonQuery(CommandType.Text, finalCommandText, parameters);
        }

        /// <summary>
        /// Updates the document query name and expression tree.
        /// </summary>
        /// <param name="query">Selection query to be updated.</param>
        protected virtual void UpdateDocumentQueryCore(QueryDefinition query)
        {
            // true selects the UPDATE form, matching the row by query.Name.
            CreateQueryCore(query, BusinessObjectCategory.Document, true);
        }

        /// <summary>
        /// Updates the object-tag query name and expression tree.
        /// </summary>
        /// <param name="query">Selection query to be updated.</param>
        protected virtual void UpdateObjectTagQueryCore(QueryDefinition query)
        {
            // Update form for ObjectTagSelection, matching on NAME.
            CreateQueryCore(query, BusinessObjectCategory.ObjectTag, true);
        }

        /// <summary>
        /// Updates the area query name and expression tree.
        /// </summary>
        /// <param name="query">Selection query to be updated.</param>
        protected virtual void UpdateAreaQueryCore(QueryDefinition query)
        {
            CreateQueryCore(query, BusinessObjectCategory.Area, true);
        }

        /// <summary>
        /// Removes the object-tag query from the system.
        /// </summary>
        /// <param name="query">Selection query to be removed.</param>
        protected virtual void RemoveObjectTagQueryCore(ObjectTagQueryDefinition query)
        {
            // create and add the parameters
            DbParameterCollection parameters = CreateDbParameters();

            // The row is found by NAME only; no other field of the query is used.
            var namePar = parameters.AddWithValue(Util.Var("QNAME"), query.Name);

            // command text.
            string commandText = string.Format("DELETE FROM ObjectTagSelection WHERE NAME={0}", namePar.ParameterName);

            // execute
            ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Removes the area query from the system.
        /// </summary>
        /// <param name="query">Selection query to be removed.</param>
        protected virtual void RemoveAreaQueryCore(AreaQueryDefinition query)
        {
            // create and add the parameters
            DbParameterCollection parameters = CreateDbParameters();

            // Deletes from AreaSelection by NAME only.
            var namePar = parameters.AddWithValue(Util.Var("QNAME"), query.Name);

            // command text.
            string commandText = string.Format("DELETE FROM AreaSelection WHERE NAME={0}", namePar.ParameterName);

            // execute
            ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        /// <summary>
        /// Removes the document query from the system.
        /// </summary>
        /// <param name="query">Selection query to be removed.</param>
        protected virtual void RemoveDocumentQueryCore(DocumentQueryDefinition query)
        {
            // create and add the parameters
            DbParameterCollection parameters = CreateDbParameters();

            // Deletes from DocumentSelection by NAME only.
            var namePar = parameters.AddWithValue(Util.Var("QNAME"), query.Name);

            // command text.
            string commandText = string.Format("DELETE FROM DocumentSelection WHERE NAME={0}", namePar.ParameterName);

            // execute
            ExecuteNonQuery(CommandType.Text, commandText, parameters);
        }

        #region - helpers -

        /// <summary>
        /// Turns the reader of a property SELECT into a collection of T by calling the owning DAO's
        /// ExtractPropertyDefinition for each row, with the category and table details given at
        /// construction.
        /// </summary>
        internal class PropertyDefinitionExtractor<T> : IResultSetExtractor<T> where T : ICollection<DbPropertyDefinition>, new()
        {
            /// <summary>
            /// The DAO whose protected ExtractPropertyDefinition maps each row.
            /// </summary>
            private DbConfigurationDao _configDao;
            private BusinessObjectCategory _category;
            private DbTableDefinition _customPropertyTable;
            /// <summary>
            /// Passed through to ExtractPropertyDefinition so that External properties can find
            /// their owner table.
            /// </summary>
            private List<DbTableDefinition> _externalPropertyTables;

            internal PropertyDefinitionExtractor(DbConfigurationDao configDao, BusinessObjectCategory category, DbTableDefinition customPropertyTable, List<DbTableDefinition> externalPropertyTables)
            {
                _configDao = configDao;
                _category = category;
                _customPropertyTable = customPropertyTable;
                _externalPropertyTables = externalPropertyTables;
            }

            /// <summary>
            /// A row that fails to map ends the whole read with that exception, and no partial
            /// collection is returned.
            /// </summary>
            T IResultSetExtractor<T>.ExtractData(IDataReader reader)
            {
                T results = new T();

                while (reader.Read())
                {
                    try
                    {
                        DbPropertyDefinition def = _configDao.ExtractPropertyDefinition(reader, _category, _customPropertyTable, _externalPropertyTables);
                        results.Add(def);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return results;
            }
        }

        /// <summary>
        /// Maps a property set SELECT into a collection of T: the ID from column 0, read as an
        /// Int32 and turned into text, and the trimmed name from column 1.
        /// </summary>
        internal class PropertySetExtractor<T> : IResultSetExtractor<T>
            where T : ICollection<DbPropertySet>, new()
        {
            T IResultSetExtractor<T>.ExtractData(IDataReader reader)
            {
                T results = new T();

                while (reader.Read())
                {
                    // Creates one set per row, in reader order, with only ID and Name filled.
                    DbPropertySet propertySet = new DbPropertySet();

                    propertySet.ID = reader.GetInt32(0).ToString();
                    propertySet.Name = (string.Empty + reader.GetString(1)).Trim();

                    results.Add(propertySet);
                }

                return results;
            }
        }

        #endregion

        #endregion
    }
}
