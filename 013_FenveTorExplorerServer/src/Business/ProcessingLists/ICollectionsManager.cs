using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Business.ProcessingLists
{
    /// <summary>
    /// Collection manager functionality.
    /// </summary>
    public interface ICollectionsManager
    {
        /// <summary>
        /// Adds the documents to collection.
        /// </summary>
        /// <param name="collectionID">The collection ID.</param>
        /// <param name="revisions">Revision IDs </param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        /// <param name="includeDrawingReferences">if set to <c>true</c> [include drawing references].</param>
        /// <param name="options">The options.</param>
        /// <param name="outOfScope">Documents not added due to permission issues; only returns data if the user could see drawing references</param>
        List<RevisionedItemBase> AddDocumentsToCollection(int collectionID, List<RevisionedItemBase> revisions, int currentUserID, List<int> currentUsersGroupIDs,
            bool includeDrawingReferences, string options, out List<RevisionedItemBase> outOfScope);

        /// <summary>
        /// Adds object tags to collection.
        /// </summary>
        /// <param name="collectionID">The collection ID.</param>
        /// <param name="revisions">The revision IDs.</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        /// <param name="options">The options.</param>
        List<RevisionedItemBase> AddObjectTagToCollection(int collectionID, List<RevisionedItemBase> revisions, int currentUserID,
            List<int> currentUsersGroupIDs, string options);

        /// <summary>
        /// Removes the documents from collection.
        /// </summary>
        /// <param name="collectionID">The collection ID.</param>
        /// <param name="documents">The document's revision item IDs.</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        void RemoveDocumentsFromCollection(int collectionID, List<RevisionedItemBase> documents, int currentUserID,
            List<int> currentUsersGroupIDs);

        /// <summary>
        /// Removes the object tags from collection.
        /// </summary>
        /// <param name="collectionID">The collection ID.</param>
        /// <param name="objectTags">The object tags revision item IDs.</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        void RemoveObjectTagsFromCollection(int collectionID, List<RevisionedItemBase> objectTags, int currentUserID,
            List<int> currentUsersGroupIDs);

        /// <summary>
        /// Gets the collection documents.
        /// </summary>
        /// <param name="collectionID">The collection ID.</param>
        /// <param name="propertyNames">List of properties to be additionally returned with Document data. Properties must belong
        /// only to Document business type. If null, only standard properties are returned..</param>
        /// <param name="dc">Document collection copied into static collection entries.</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        List<StaticCollectionEntry> GetCollectionDocuments(int collectionID, List<string> propertyNames, DocumentCollection dc,
            int currentUserID, List<int> currentUsersGroupIDs);

        /// <summary>
        /// Retrieves the processing list record with its attributes if it exists and returns it.
        /// </summary>
        /// <param name="collectionID">Collection ID</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        DbProcessingList GetCollectionByID(int collectionID, int currentUserID, List<int> currentUsersGroupIDs);

        /// <summary>
        /// Retrieves the processing list record with its attributes if it exists and returns it. Returns NULL if this collection does not exist.
        /// </summary>
        /// <param name="name">The collection Name value.</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        DbProcessingList GetCollectionByName(string name, int currentUserID, List<int> currentUsersGroupIDs);

        /// <summary>
        /// Retrieves the processing list record except packages with its attributes if it exists and returns it.
        /// </summary>
        /// <param name="name">The package Name value.</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        DbProcessingList GetPackageByName(string name, int currentUserID, List<int> currentUsersGroupIDs);

        /// <summary>
        /// Retrieves the processing list records with their attributes based on the passed filter and returns them.
        /// </summary>
        /// <param name="containsFilter">The "Contains Filter" value as in "Starts with" or "Name Like..."</param>
        /// <param name="containingDocID">The "Containing" filter, id of a document</param>
        /// <param name="containingTagID">The "Containing" filter, id of an object tag</param>
        /// <param name="pageIndex">The page number</param>
        /// <param name="pageSize">The page size</param>
        /// <param name="filters">List of Filters consisting of a Property, an Operator, and a Value.</param>
        /// <param name="orderBy">Property by which the list is to be ordered</param>
        /// <param name="orderDesc">Whether the order is asc or desc</param>
        /// <param name="actualCount">Actual total number of rows/records in all pages</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        /// <param name="loadCounters">if set to <c>true</c> [load counters].</param>
        /// <returns>A DATATABLE with RowCount = actualCount and filled with the actual records for the corresponding pages</returns>
        List<DbProcessingList> GetCollections(List<int> currentUsersGroupIDs, int currentUserID,
            string containsFilter, int containingDocID, int containingTagID,
            List<StaticCollectionFilter> filters, StaticCollectionProperty orderBy, bool orderDesc, int pageIndex, int pageSize, out int actualCount, bool loadCounters = false);

        /// <summary>
        /// Creates the collection.
        /// </summary>
        /// <param name="type">The package type</param>
        /// <param name="name">The package Name value.</param>
        /// <param name="description">The package Description value.</param>
        /// <param name="jobName">Job name</param>
        /// <param name="recipient">Recipient</param>
        /// <param name="includeContent">Whether to include content for which transmittal reports on job management side</param>
        /// <param name="shared">Whether this package is meant to be shared by everyone</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="nameAlreadyExist">The name already exist.</param>
        /// <param name="everyoneGroupID">(Future use archiving) The value of the "Everyone" user group (not hardcoded, indeed)</param>
        /// <param name="note">portal destination</param>
        /// <param name="projectID">The project id, if portal options is content matrix or isns179</param>
        /// <param name="projectName">The project name</param>
        /// <param name="portalOptions">The portal options</param>
        /// <returns>
        /// The func return type is the Collection row Id.
        /// </returns>
        DbProcessingList CreateCollection(StaticCollectionType type, string name, string description, string jobName, string recipient, int includeContent,
            bool shared, out bool nameAlreadyExist, int currentUserID, int everyoneGroupID, string note, int projectID, string projectName, int portalOptions);

        /// <summary>
        /// Deletes the collection.
        /// </summary>
        /// <param name="collectionID">The collection ID.</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        void DeleteCollection(int collectionID, int currentUserID, List<int> currentUsersGroupIDs);

        /// <summary>
        /// Updates the collection details.
        /// </summary>
        /// <param name="collectionID">The package ID.</param>
        /// <param name="type">The package type</param>
        /// <param name="name">The package Name value.</param>
        /// <param name="description">Description value, can be empty.</param>
        /// <param name="jobName">Job name</param>
        /// <param name="recipient">Recipient</param>
        /// <param name="includeContent">Whether to include content for which transmittal reports on job management side</param>
        /// <param name="shared">Whether this package is meant to be shared by everyone</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        /// <param name="nameAlreadyExist">The name already exist.</param>
        /// <param name="everyOneGroupID">The the value of the "Everyone" user group</param>
        /// <param name="hasChangeSharedStatusPermission">If true, current user can change shared status regardless wheter he's the package owner</param>
        /// <param name="note">portal destination</param>
        /// <param name="projectID">The project id, if portal options is content matrix or isns179</param>
        /// <param name="projectName">The project name</param>
        /// <param name="portalOptions">The portal options</param>
        void UpdateCollectionDetails(int collectionID, StaticCollectionType type, string name, string description, string jobName, string recipient, int includeContent,
            bool shared, out bool nameAlreadyExist, int currentUserID, List<int> currentUsersGroupIDs, int everyOneGroupID, bool hasChangeSharedStatusPermission, string note,
            int projectID, string projectName, int portalOptions);

        /// <summary>
        /// Updates the "State" of a package.
        /// </summary>
        /// <param name="collectionID">The package ID.</param>
        /// <param name="newState">State of the collection.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="requestUserID">The id of user who requests the status change.</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        /// <returns>
        ///  The AN INTEGER WITH THE PREV PACKAGE STATE (V.4.7.10.1)
        /// </returns>
        StaticCollectionStatus UpdateState(int collectionID, StaticCollectionStatus newState, string comment, int requestUserID, int currentUserID, List<int> currentUsersGroupIDs);

        /// <summary>
        /// Updates the package item.
        /// </summary>
        /// <param name="collectionID">The package ID.</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="currentUsersGroupIDs">The current users group IDs.</param>
        /// <param name="category">Object's category (document or object tag)</param>
        /// <param name="itemID">The revision's ID</param>
        /// <param name="processed">if set to <c>true</c> [processed].</param>
        /// <param name="failed">if set to <c>true</c> [failed].</param>
        /// <param name="comments">The failure comments (if failed)</param>
        /// <param name="lastExported">The document file date (when putting documents the list the first time we should mark all the documents with the file date)</param>
        void UpdateCollectionItem(int collectionID, int currentUserID, List<int> currentUsersGroupIDs, BusinessObjectCategory category, int itemID,
            bool processed, bool failed, string comments, System.DateTime? lastExported);

        /// <summary>
        /// Gets distinct values of collection properties.
        /// </summary>
        /// <param name="currentUsersGroupIDs">Current user's groups.</param>
        /// <param name="currentUserID">The current user ID.</param>
        /// <param name="property">Name and type of the property to be found to distinct.</param>
        /// <param name="containsFilter">The collection containing keyword.</param>
        /// <param name="containingDocID">Document ID that this collection is containing.</param>
        /// <param name="containingTagID">Object tag ID that this collection is containing.</param>
        /// <param name="filters">Advanced filter to distinct collections.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Values of the distinct property - for future use.</returns>
        PropertyValueCollection GetDistinctValues(List<int> currentUsersGroupIDs, int currentUserID,
            StaticCollectionProperty property, string containsFilter, int containingDocID, int containingTagID,
            List<StaticCollectionFilter> filters, int pageIndex, int pageSize);

        /// <summary>
        /// Stores a manifest on package by its id within a DataReader that is created within the function by this and database access parameters.
        /// </summary>
        /// <param name="packageID">The package ID.</param>
        /// <param name="manifestFileName">Name of the manifest file.</param>
        /// <param name="manifestContent">The manifest file content.</param>
        void UpdateManifest(int packageID, string manifestFileName, byte[] manifestContent);

        /// <summary>
        /// Returns a specific package's manifest content.
        /// </summary>
        /// <param name="packageID">The package ID.</param>
        byte[] GetManifest(int packageID);

        /// <summary>
        /// If fromDate is not set, get all export data
        /// </summary>
        /// <param name="repositoryName">Repository name</param>
        /// <param name="fromDate">From export date which you want to list</param>
        ExportPackageDashboardDataSet GetExportPackageDashboardData(string repositoryName, System.DateTime fromDate);

        /// <summary>
        /// When a package is deleted and needs to be purged, this function will be called by jobmanager to update the final destination URL field in Collection in database
        /// </summary>
        /// <param name="packageID">The package id</param>
        /// <param name="FinalURLs">The final URLs of records which will be shown in WIPMgr</param>
        void UpdateFinalURLs(int packageID, List<string> FinalURLs);
    }
}
