using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.TaskManagement.Data;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Data.Import
{
    /// <summary>
    /// Interface to handle the data access for all dms objects related mele services
    /// </summary>
    public interface IImportDao
    {
        #region ImportSource Related Methods
        /// <summary>Update the ImportDate for an item</summary>
        /// <param name="category">The business object type (document, object tag, folder, project)</param>
        /// <param name="itemID">The global id of the item</param>
        /// <param name="imported">time of import to mark</param>
        void SetUpdateTime(BusinessObjectCategory category, int itemID, DateTime? imported);

        /// <summary>Returns imported time for a given id</summary>
        /// <param name="category">The business object type (document, object tag, folder, project)</param>
        /// <param name="itemID">the global id</param>
        /// <returns>imported time, or null if not imported</returns>
        DateTime? GetUpdateTime(BusinessObjectCategory category, int itemID);

        /// <summary>Register an import source in the system and returns its unique id</summary>
        /// <param name="sourceName">name of the import source</param>
        /// <param name="serverName">name of theimport  server</param>
        /// <param name="streamroot">content stream root to load the content from</param>
        /// <param name="webAccessRoot">URL to web acccess page</param>
        /// <param name="webAccessID">Web Access ID</param>
        /// <param name="details">FQN for importer class on importsource</param>
        /// <returns>the global id of the import source.</returns>
        string RegisterImportSource(string sourceName, string serverName, string streamroot, string webAccessRoot, string webAccessID, string details);

        /// <summary>Find a globalid for a already registered sourcename</summary>
        /// <param name="sourceName">name of the import source</param>
        /// <returns>global id of the source or empty string if not existing</returns>
        string GetSourceID(string sourceName);

        /// <summary>gets a list of all existing import sources</summary>
        /// <returns>list of import sources</returns>
        List<DbImportSource> GetAllImportSources();

        /// <summary>gets a specific import source</summary>
        /// <param name="id">global id of the import source</param>
        /// <returns>the import source info</returns>
        DbImportSource GetImportSource(int id);

        #endregion

        /// <summary>Create a document/document reference</summary>
        /// <param name="globalSourceRevisionID">Global Source Revision Id.</param>
        /// <param name="globalTargetDocumentID">Global Target Document Id.</param>
        /// <param name="isIncoming">Is Incoming.</param>
        /// <param name="name">The name.</param>
        /// <param name="typeName">Name of the type.</param>
        bool CreateDocDocReference(string globalSourceRevisionID, string globalTargetDocumentID, bool isIncoming,
                                 string name, string typeName);

        #region Flags Operations
        /// <summary>Updates the document import flag based on global id.</summary>
        /// <param name="globalID">The global id.</param>
        /// <param name="setFlags">Set these flags.</param>
        /// <param name="clearFlags">Clear these flags.</param>
        void UpdateDocumentImportFlag(string globalID, int setFlags, int clearFlags);

        /// <summary>Updates the object tag import flag based on global id.</summary>
        /// <param name="globalID">The global id.</param>
        /// <param name="setFlags">Set these flags.</param>
        /// <param name="clearFlags">Clear these flags.</param>
        void UpdateObjectTagImportFlag(string globalID, int setFlags, int clearFlags);
        #endregion

        #region Delete Operations

        /// <summary>Gets the deleted document I ds.</summary>
        /// <returns>The deleted document I ds.</returns>
        List<String> GetDeletedDocumentIDs();

        /// <summary>Cleans up after purging documents.</summary>
        void CleanUpAfterPurgingDocuments();

        /// <summary>Gets the deleted object tag I ds.</summary>
        /// <returns>The deleted object tag I ds.</returns>
        List<String> GetDeletedObjectTagIDs();

        /// <summary>Gets the deleted project I ds.</summary>
        /// <returns>The deleted project I ds.</returns>
        List<string> GetDeletedProjectIDs();

        /// <summary>Cleans up after purging object tags.</summary>
        void CleanUpAfterPurgingObjectTags();

        /// <summary>Cleans up after purging projects.</summary>
        void CleanUpAfterPurgingProjects();

        /// <summary>Gets the Content Location.</summary>
        /// <param name="contentLocationName">Content Location Name.</param>
        /// <returns>The Content Location.</returns>
        ContentLocation GetContentLocation(string contentLocationName);
        #endregion

        #region Check Operations
        /// <summary>Finds the document with global ID.</summary>
        /// <param name="globalID">The global ID.</param>
        /// <returns>True if exist, otherwise false.</returns>
        bool FindDocumentWithGlobalID(string globalID);

        /// <summary>Finds the object tag with global ID.</summary>
        /// <param name="globalID">The global ID.</param>
        /// <returns>True if exist, otherwise false.</returns>
        bool FindObjectTagWithGlobalID(string globalID);

        /// <summary>Finds the document revision with global ID.</summary>
        /// <param name="globalID">The global ID.</param>
        /// <returns>True if exist, otherwise false.</returns>
        bool FindDocumentRevisionWithGlobalID(string globalID);

        /// <summary>Finds the object tag revision with global ID.</summary>
        /// <param name="globalID">The global ID.</param>
        /// <returns>True if exist, otherwise false.</returns>
        bool FindObjectTagRevisionWithGlobalID(string globalID);
        #endregion

        /// <summary>Gets the enture empty folders in the database (all sources)</summary>
        /// <returns> List of global IDs of empty folders</returns>
        List<string> GetEmptyFolders();

        /// <summary>Deletes the entire empty folders.</summary>
        void DeleteEmptyFolders();

        /// <summary>
        /// Delete the empty folders by global id.
        /// DML.DbService operations are moved to server, so that a folders which becomes empty during the execution loop
        /// will be deleted in the same loop.
        /// </summary>
        /// <param name="globalFolderIds">Indicates the global ids of the folders to be deleted</param>
        /// <returns>returns the status of delete operation for folders</returns>
        int DeleteEmptyFoldersByGlobalId(List<string> globalFolderIds);

        /// <summary>Deletes all keywords that are no longer assigned to any revision or tag</summary>
        void DeleteUnusedKeywords();

        /// <summary>Delete all document records that are not used by any revision.</summary>
        void DeleteUnusedDocumentRootRecords();

        /// <summary>Delete all tag records that are not used by any revision.</summary>
        void DeleteUnusedObjectTagRootRecords();

        /// <summary>called for each new revision import which is flagged to be the document latest revision (or one revision was deleted). Updates the Latest/Latestapp revisions</summary>
        /// <param name="revisionID">id of the corresponding revision</param>
        void DocumentRevisionAfterUpdate(string revisionID);

        /// <summary>called for each new revision import which is flagged to be the document latest revision (or one revision was deleted). Updates the Latest/Latestapp revisions</summary>
        /// <param name="revisionID">id of the corresponding revision</param>
        void ObjectTagRevisionAfterUpdate(string revisionID);

        /// <summary>This method is called as a last step after importing each document revision</summary>
        /// <param name="revisionID">id of the corresponding revision</param>
        void AfterImportDocumentRevision(string revisionID);

        /// <summary>Update the references to/from the specified document revision according to the input list</summary>
        /// <param name="revisionID">id of the lastly modified revision</param>
        /// <param name="importedReferences">A collection containing all references that should be existed from/to the specified document when the transaction is completed</param>
        void UpdateDocumentReferencesForRevision(string revisionID, List<ExternalReference> importedReferences);

        /// <summary>Update the references to/from the specified document revision according to the input list</summary>
        /// <param name="revisionID">id of the lastly modified revision</param>
        /// <param name="importedRelations">A collection containing all doctagrelations that should be existed from/to the specified document when the transaction is completed</param>
        void UpdateDocTagRelationsForDocumentRevision(string revisionID, List<string> importedRelations);

        /// <summary>This method is called as a last step after importing each document revision</summary>
        /// <param name="revisionID">id of the corresponding revision</param>
        void AfterImportObjectTagRevision(string revisionID);

        /// <summary>Update the references to/from the specified document revision according to the input list</summary>
        /// <param name="revisionID">id of the lastly modified revision</param>
        /// <param name="importedReferences">A collection containing all references that should be existed from/to the specified document when the transaction is completed</param>
        void UpdateObjectTagReferencesForRevision(string revisionID, List<ExternalReference> importedReferences);

        /// <summary>Update the references to/from the specified object tag revision according to the input list</summary>
        /// <param name="revisionID">id of the lastly modified revision</param>
        /// <param name="importedRelations">A collection containing all doctagrelations that should be existed from/to the specified document when the transaction is completed</param>
        void UpdateDocTagRelationsForObjectTagRevision(string revisionID, List<String> importedRelations);

        /// <summary>Marks all objects of the specified category that come from the specified source and are not in the refresh Set as deleted</summary>
        /// <param name="category">type of object</param>
        /// <param name="globalIDs">the global id of items in this category/source that have been exported in the refresh cycle</param>
        /// <param name="sourceID">source to check  the objects</param>
        void MarkItemsAsDeletedFromSource(BusinessObjectCategory category, List<String> globalIDs, int sourceID);

        /// <summary>Retreive all items for a current source irrespective of their import state</summary>
        /// <param name="category">the category of the objects to check</param>
        /// <param name="sourceID">the id of the import source</param>
        /// <param name="onlyAutoDelete">get only autodeletable items</param>
        /// <returns>the global ids of the items of the source</returns>
        List<string> GetAllGlobalIDsForImportSource(BusinessObjectCategory category, int sourceID, bool onlyAutoDelete);

        /// <summary>For a given import source, gets the IDs of items that do not exist in database but have an Updated value newer than the last import date of the source,
        /// as well as the IDs of items that exist in database but they hava an Updated value newer than the item DateImported in database.</summary>
        /// <param name="sourceID">source id to check </param>
        /// <param name="items">List of global IDs and a timestamp to check</param>
        /// <param name="taskProgress">task progress object to update</param>
        /// <param name="minPercentProgress">min percent progress</param>
        /// <param name="maxPercentProgress">max percent progress</param>
        /// <param name="messageReport">progress message report</param>
        /// <returns>List of IDs where export is required</returns>
        List<String> CheckUpdateRequiredForItem(int sourceID, List<FSObjectState> items, ITaskProgress taskProgress = null, int minPercentProgress = 0, int maxPercentProgress = 100, string messageReport = null);


        /// <summary>For given projects, gets the IDs of the one where an export is required</summary>
        /// <param name="sourceID">source id to check </param>
        /// <param name="items">List of global IDs and a timestamp to check</param>
        /// <returns>List of IDs where export is required</returns>
        List<string> CheckUpdateRequiredForProjects(int sourceID, List<FSObjectState> items);

        /// <summary>Obtain the Repository Table Lock</summary>
        /// <returns>true if the lock is accuired</returns>
        bool GetRepositoryLock();
    }
}
