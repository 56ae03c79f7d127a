namespace FenveTor.ExplorerServer.Business.Core
{
    using System;
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
    using FenveTor.ExplorerServer.Business.Security;
    using FenveTor.ExplorerServer.Data;
    using FenveTor.ExplorerServer.Data.DataTransferObjects;

    using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;

    /// <summary>
    /// Represents the system manager
    /// </summary>
    public interface ISystemManager
    {
        /// <summary>
        /// Rewrites the filter for the given category and repository. The sort definition is passed
        /// in so the rewrite can take it into account.
        /// </summary>
        Expression OptimizeFilter(BusinessObjectCategory category, string repositoryName, Expression filter, SortDefinition sortDef);

        /// <summary>
        /// Validates the given <paramref name="typeName"/> of the given odject <paramref name="category"/>
        /// </summary>
        /// <param name="category">Category of business object</param>
        /// <param name="typeName">The descriptor / type name</param>
        /// <returns>The business object id of the given <paramref name="typeName"/></returns>
        /// <exception cref="InvalidTypeNameException ">Thrown when no type exists with the given <paramref name="typeName"/></exception> 
        int ValidateTypeName(BusinessObjectCategory category, string typeName);

        /// <summary>
        /// Validatest the given creation date, only future dates that > 100 seconds exceeded are allowed
        /// </summary>
        /// <param name="creationDate"></param>
        /// <returns></returns>
        DateTime ValidateCreationDate(DateTime? creationDate);

        /// <summary>
        /// Validates the given <paramref name="name"/> of the given odject <paramref name="category"/>
        /// </summary>
        /// <param name="category">Category of business object</param>
        /// <param name="name">The given name</param>
        /// <exception cref="InvalidNameException">Name was invalid <paramref name="name"/> is null, empty unless backup category name is supplied.
        /// Throw invalid name exception</exception> 
        void ValidateName(BusinessObjectCategory category, string name);

        /// <summary>
        /// Valiates the given repository name
        /// </summary>
        /// <param name="name">Already verified repository name</param>
        void ValidateRepositoryName(string name);

        /// <summary>
        /// Registers an enterprise user and returns the matching explorer user ID.
        /// </summary>
        int RegisterEnterpriseUser(EnterpriseUser userName);

        /// <summary>
        /// Checks that the folder item ID belongs to the area and returns it as a number.
        /// </summary>
        int ValidateFolderID(int areaID, string folderItemID);

        /// <summary>
        /// Checks the format of a global ID before it is used.
        /// </summary>
        void ValidateGlobalIDInput(string globalID);

        /// <summary>
        /// Maps the name of an import source DMS to its ID.
        /// </summary>
        int ResolveImportSourceName(string sourceDmsName);

        /// <summary>
        /// Checks a filter expression before it is run.
        /// </summary>
        void ValidateFilter(Expression filter);

        /// <summary>
        /// Parses and checks an ID given as text, and returns it as a number.
        /// </summary>
        int ValidateID(string ID);

        /// <summary>
        /// Checks a full-text search key before it is used.
        /// </summary>
        void ValidateSearchKey(string fullTextSearchKey);

        /// <summary>
        /// Looks up the property in allProperties when that is given. When raiseException is false,
        /// an unknown name is reported without throwing.
        /// </summary>
        DbPropertyDefinition ValidatePropertyName(BusinessObjectCategory category, string propertyName, DbPropertyDefinitionCollection allProperties = null, bool raiseException = true);

        /// <summary>
        /// General validation for propertyname input
        /// </summary>
        /// <param name="category">The object category the property names is from</param>
        /// <param name="propertyNames">The collection of property names input</param>
        /// <returns>The collection of property definitions (<see cref="DbPropertyDefinition"/>) object for the property names</returns>
        /// <exception cref="InvalidPropertyName"> A property name is invalid</exception>
        List<DbPropertyDefinition> ValidatePropertyNames(BusinessObjectCategory category, List<string> propertyNames);

        /// <summary>
        /// Checks the sort definition, and ValidateSortOrder checks the single sort order.
        /// </summary>
        void ValidateSortDefinition(SortDefinition sortDefinition);

        void ValidateSortOrder(SortOrder sortOder);

        /// <summary>
        /// Checks the page index and page size. The area lookups pass a page size of -1.
        /// </summary>
        void ValidatePaging(int pageIndex, int pageSize);

        /// <summary>
        /// Resolves a global ID to an item ID. raiseExceptionWhenNotFound decides whether a missing
        /// ID throws.
        /// </summary>
        int ResolveGlobalIDEx(BusinessObjectCategory category, string globalID, bool raiseExceptionWhenNotFound);

        /// <summary>
        /// Splits a folder path into folders that carry their IDs.
        /// </summary>
        List<FolderWithID> PathToFolderList(string folderPath);

        /// <summary>
        /// Returns the Security Area ID from the given path. The returned path is the path to folderID from the Security Area Root
        /// </summary>
        /// <param name="path">The given path, also contains IDs as part of the item names</param>
        /// <param name="folderPath">The returned path</param>
        /// <returns>The AreaID if found</returns>
        int GetSecurityAreaIDFromPath(List<FolderWithID> path, out List<FolderWithID> folderPath);

        /// <summary>
        /// Sets a new global ID on the item.
        /// </summary>
        void SetGlobalID(BusinessObjectCategory category, string itemID, string newGlobalID);

        /// <summary>
        /// Resolves an item ID and revision ID given as text to a single numeric ID.
        /// </summary>
        int ResolveItemID(BusinessObjectCategory category, string itemID, string revisionID);

        /// <summary>
        /// Resolvese the given ContentItemID (without '/')
        /// </summary>
        /// <param name="contentItemID"></param>
        /// <param name="contentType"></param>
        /// <returns></returns>
        int ResolveDocumentRevisionIDFromCID(string contentItemID, out ContentType contentType);

        /// <summary>
        /// Loads one revision with the given properties. A null property list is allowed.
        /// </summary>
        RevisionedItemBase ResolveRevision(BusinessObjectCategory category, int itemID, int revisionID, List<string> propertyNames = null);

        /// <summary>
        /// Loads several revisions by their revision IDs.
        /// </summary>
        List<RevisionedItemBase> ResolveRevisionFromRevisionIDs(BusinessObjectCategory category, List<int> revisionIDs, List<string> propertyNames = null);

        /// <summary>
        /// Registers an enterprise user group as an explorer user group.
        /// </summary>
        DbExplorerUserGroup RegisterEnterpriseUserGroup(EnterpriseUserGroup group);

        EnterpriseUserGroup ResolveToEnterpriseUserGroup(int explorerUserGroupID);

        EnterpriseUserGroup GetEnterpriseUserGroupEveryOne();

        /// <summary>
        /// Maps enterprise identities to explorer IDs. The methods nearby do the reverse mapping.
        /// </summary>
        int ResolveToExplorerUserGroup(EnterpriseUserGroup enterpriseUserGroup);

        EnterpriseUser ResolveToEnterpriseUser(int explorerUserID);

        int ResolveToExplorerUser(EnterpriseUser enterpriseUser);

        int ResolveToExplorerUser(int enterpriseUserID);

        /// <summary>
        /// Writes a single audit record.
        /// </summary>
        void Audit(AuditRecord action);

        /// <summary>
        /// Adds the precondition's expression to the existing filter. optimizeFilter decides
        /// whether the combined filter is also rewritten.
        /// </summary>
        Expression AppendPreConditionFilter(BusinessObjectCategory category, string preconditionID, Expression existingFilter, bool optimizeFilter = true);

        /// <summary>
        /// Adds the collection's restriction to the existing filter.
        /// </summary>
        Expression AppendCollectionFilter(string collectionID, Expression existingFilter);

        /// <summary>
        /// Updates item with the specified updated timestamp. If null is specified for updated, goes to now.
        /// Unaccessible items should not throw exceptions
        /// </summary>
        /// <param name="category"></param>
        /// <param name="itemID"></param>
        /// <param name="updated"></param>
        void SetUpdateTime(BusinessObjectCategory category, int itemID, DateTime? updated);

        /// <summary>
        /// Returns the item's update time, or null when it has none.
        /// </summary>
        DateTime? GetUpdateTime(BusinessObjectCategory category, int itemID);
    }
}
