using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Data.ProcessingLists
{
    /// <summary>
    /// These are the data-access methods for processing lists, which hold documents and object tags
    /// for export and release. Item ids are database ints. The reads take the current user and that
    /// user's group ids because list visibility depends on who the list is shared with, so callers
    /// must pass both or lists may be hidden. The paging out parameter actualCount reports the
    /// total number of matches, not the size of the returned page.
    /// </summary>
    public interface IProcessingListDao
    {
        #region Items Operations
        /// <summary>Checks the documents exists by item ID.</summary>
        /// <param name="processingListID">Processing list ID.</param>
        /// <param name="ids">ids.</param>
        /// <returns>Processing list IDs.</returns>
        List<int> CheckDocumentsExistancesByItemID(int processingListID, List<int> ids);

        /// <summary>Checks the object tags exists by item ID.</summary>
        /// <param name="processingListID">Processing list ID.</param>
        /// <param name="ids">ids.</param>
        /// <returns>Processing list IDs.</returns>
        List<int> CheckObjectTagsExistancesByItemID(int processingListID, List<int> ids);

        #endregion

        #region List Operations
        /// <summary>Create a new processing list</summary>
        /// <param name="listName">mandatory name of the list</param>
        /// <param name="userID">id of the user</param>
        /// <param name="listType">type of the list (is dynamic?)</param>
        /// <param name="status">status of the list</param>
        /// <param name="description">optional description text</param>
        /// <param name="processed">optional processing date</param>
        /// <param name="recipient">optional recipient for release lists</param>
        /// <param name="projectId">Optional project id.</param>
        /// <param name="projectName"> Project Name</param>
        /// <param name="includeContent">include content</param>
        /// <param name="importSourceID">import source ID</param>
        /// <param name="portalOptions">additional options for portal</param>
        /// <param name="sharedWithUsers">sharedwithuserids</param>
        /// <param name="sharedWithGroups">sharedwithgroupids</param>
        /// <returns>id of the created list</returns>
        int CreateList(string listName, int userID, StaticCollectionType listType, StaticCollectionStatus status, string description,
                        DateTime? processed, string recipient, int projectId, string projectName, int includeContent, int importSourceID, int portalOptions, List<int> sharedWithUsers, List<int> sharedWithGroups);

        /// <summary>Deletes the processing list.</summary>
        /// <param name="listID">list id.</param>
        void DeleteProcessingList(int listID);

        /// <summary>Updates the list security settings</summary>
        /// <param name="listID">ID of list</param>
        /// <param name="shareWithUserIDs">share list with users</param>
        /// <param name="shareWithUGroupIDs">share list with groups</param>
        void UpdateListSecurity(int listID, List<int> shareWithUserIDs, List<int> shareWithUGroupIDs);

        /// <summary> Update list</summary>
        /// <param name="list">the list dto to save</param>
        void UpdateList(DbProcessingList list);

        /// <summary>Updates the item.</summary>
        /// <param name="category">Category.</param>
        /// <param name="packageID">Package ID.</param>
        /// <param name="itemID">Item ID.</param>
        /// <param name="processed">Processed.</param>
        /// <param name="failed">Failed.</param>
        /// <param name="comments">Comments.</param>
        /// <param name="lastExported">Last exported.</param>
        /// <param name="revisionID">Revision ID.</param>
        void UpdateItem(BusinessObjectCategory category, int packageID, int itemID, bool processed, bool failed, string comments, DateTime? lastExported, int revisionID);

        /// <summary>Gets a processinglist via its Id</summary>
        /// <param name="processingListID">Processing List ID</param>
        /// <param name="currentUserID"> The current User make this request</param>
        /// <param name="currentUsersGroupIDs"> The group IDs of the current user</param>
        /// <returns>A processing list object</returns>
        DbProcessingList GetProcessingListByID(int processingListID, int currentUserID, List<int> currentUsersGroupIDs);

        /// <summary>Gets a processing list via its name</summary>
        /// <param name="name">Processing List Name</param>
        /// <param name="currentUserID"> The current User make this request</param>
        /// <param name="currentUsersGroupIDs"> The group IDs of the current user</param>
        /// <param name="typeFilter">Filtering on Type of processinglist.</param>
        /// <returns>A processing list object</returns>
        DbProcessingList GetProcessingListByName(string name, int currentUserID, List<int> currentUsersGroupIDs, StaticCollectionType typeFilter);

        /// <summary>Gets the processing lists.</summary>
        /// <param name="currentUsersGroupIDs">Current users group I ds.</param>
        /// <param name="currentUserID">Current user ID.</param>
        /// <param name="containsFilter">Contains filter.</param>
        /// <param name="containingDocID">Containing doc ID.</param>
        /// <param name="containingTagID">Containing tag ID.</param>
        /// <param name="filters">Filters list.</param>
        /// <param name="orderBy">The orderBy property.</param>
        /// <param name="orderDesc">Is descending.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="actualCount">actual count</param>
        /// <param name="loadCounters">load counters</param>
        /// <returns>Processing Lists.</returns>
        List<DbProcessingList> GetProcessingLists(List<int> currentUsersGroupIDs, int currentUserID, string containsFilter, int containingDocID, int containingTagID, List<StaticCollectionFilter> filters,
                                                  StaticCollectionProperty orderBy, bool orderDesc, int pageIndex, int pageSize, out int actualCount, bool loadCounters = false);

        /// <summary>Get preview of processling list</summary>
        /// <param name="currentUsersGroupIDs">The current users group i ds.</param>
        /// <param name="currentUserID">Current user ID.</param>
        /// <param name="property">The Dimension.</param>
        /// <param name="containsFilter">Contains filter.</param>
        /// <param name="filters">Filters list.</param>
        /// <param name="containingDocID">Containing doc ID.</param>
        /// <param name="containingTagID">Containing tag ID.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="actualCount">actual count</param>
        /// <returns>Processing Lists.</returns>
        List<Object> GetProcessingListDistinctValues(List<int> currentUsersGroupIDs, int currentUserID, StaticCollectionProperty property, string containsFilter, List<StaticCollectionFilter> filters,
                                                     int containingDocID, int containingTagID,
                                                     int pageIndex, int pageSize, out int actualCount);

        /// <summary>Adds the documents to processing list.</summary>
        /// <param name="processinglistID">Processing list ID.</param>
        /// <param name="documentIDs">Document is list.</param>
        /// <param name="options">Processing Options</param>
        void AddDocumentsToProcessingList(int processinglistID, List<int> documentIDs, string options = "");

        /// <summary>Adds the object tags to processing list.</summary>
        /// <param name="processinglistID">Processing list ID.</param>
        /// <param name="objecttagIDs">object tag is list.</param>
        /// <param name="options">Processing Options</param>
        void AddObjectTagsToProcessingList(int processinglistID, List<int> objecttagIDs, string options = "");

        /// <summary>Gets all document I ds from processing list.</summary>
        /// <param name="processingListID">Processing list ID.</param>
        /// <returns>All document IDs.</returns>
        List<Int32> GetAllDocumentIDsFromProcessingList(int processingListID);

        /// <summary>Gets all object tag I ds from processing list.</summary>
        /// <param name="processingListID">Processing list ID.</param>
        /// <returns>All object tag IDs.</returns>
        List<Int32> GetAllObjectTagIDsFromProcessingList(int processingListID);

        /// <summary>Gets the processing list entries.</summary>
        /// <param name="processingListID">Processing list ID.</param>
        /// <param name="category">Category.</param>
        /// <param name="ids">Entries IDs.</param>
        /// <returns>Collection of processin list entries.</returns>
        List<StaticCollectionEntry> GetProcessingListEntries(int processingListID, BusinessObjectCategory category, List<int> ids = null);

        /// <summary>Removes the document from processing list.</summary>
        /// <param name="processingListID">Processing list ID.</param>
        /// <param name="documentIDs">Document IDs.</param>
        void RemoveDocumentsFromProcessingList(int processingListID, List<int> documentIDs);

        /// <summary>Removes the object tags from processing list.</summary>
        /// <param name="processingListID">Processing list ID.</param>
        /// <param name="objectTagIDs">Object tag IDs.</param>
        void RemoveObjectTagsFromProcessingList(int processingListID, List<int> objectTagIDs);
        #endregion

        #region Export & Emport Operations
        /// <summary>Update the Manifest Information of a processing List.</summary>
        /// <param name="packageID">ID of processing list</param>
        /// <param name="manifestFileName">The file name of the Manifest</param>
        /// <param name="manifestContent">The binary Content of Manifest File</param>
        void UpdateManifest(int packageID, string manifestFileName, byte[] manifestContent);

        /// <summary> Retrieve manifest file content</summary>
        /// <param name="packageID">ID of processing list</param>
        /// <returns>manifest file content as binary data</returns>
        byte[] GetManifest(int packageID);

        /// <summary>Run the export dashboard data sql procedure</summary>
        /// <param name="repositoryName">Used to compose a package unique key that will be used in sql procedure</param>
        /// <param name="fromDate">Data from where it should be taken</param>
        /// <returns>the dataset of the exported data</returns>
        ExportPackageDashboardDataSet GetExportPackageDashboardData(string repositoryName, DateTime fromDate);

        /// <summary>Update Final URLs of exported items</summary>
        /// <param name="packageID">ID of exported package</param>
        /// <param name="URLs">list of item URLs</param>
        void UpdateFinalURLs(int packageID, List<string> URLs);
        #endregion

        /// <summary>Get the processing lists linked to a project</summary>
        /// <param name="areaId">areaId carries the id of project</param>
        List<int> GetProcessingListsIdsLinkedToProject(int areaId);
    }
}
