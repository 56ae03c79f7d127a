using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using FenveTor.Afx.Collections;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Data.Documents
{
    /// <summary>Interface for Document Data Access class</summary>
    public interface IDocumentDao
    {
        /// <summary>Retrieves the Project Copies of a selected revision</summary>
        /// <param name="revisionID">Carries the global id of the revision</param>
        /// <param name="precondition">The precondition parameter is an expression that carries criteria that will not be shown as filter criteria but will be added automatically to the filter</param>
        /// <param name="requestedPropertyNames">Carries required property names</param>
        /// <param name="sortDefinition">Sort definition</param>
        /// <param name="pageIndex">Carries the page index</param>
        /// <param name="pageSize">Carries the number of returned results</param>
        /// <param name="calculateRowCount">This parameter indicates whether it is required to count items in each page, if this parameter is true, (pageIndex *pageSize) items are counted and the remainings are ignored</param>
        /// <returns> A document collection of the project copies of the current revision </returns>
        DocumentCollection GetProjectCopies(string revisionID, Expression precondition, List<String> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>Retrieves the Master Copy of a selected revision</summary>
        /// <param name="revisionID">Carries the global id of the revision</param>
        /// <param name="filter">Carries the filtering criteria, in form of a filter expression</param>
        /// <param name="requestedPropertyNames">Carries required property names</param>
        /// <returns>A document carrying the master copy of the current revision</returns>
        Document GetMasterCopy(string revisionID, Expression filter, List<String> requestedPropertyNames);

        /// <summary>Search for documents that satisfy the filter or the searchkey</summary>
        /// <param name="filter">Carries the filtering criteria, in form of a filter expression</param>
        /// <param name="searchKey">Search keys</param>
        /// <param name="currentRevisionOnly">Indicates whether only the current revisions have to be retrieved or the full history</param>
        /// <param name="requestedPropertyNames">Carries required property names</param>
        /// <param name="sortDefinition">Sort definition</param>
        /// <param name="pageIndex">Carries the page index</param>
        /// <param name="pageSize">Carries the number of returned results</param>
        /// <param name="calculateRowCount">This parameter indicates whether it is required to count items in each page, if this parameter is true, (pageIndex *pageSize) items are counted and the remainings are ignored</param>
        /// <returns>A document collection that carries the search results</returns>
        DocumentCollection SearchForDocumentsByFilter(Expression filter, string searchKey, bool currentRevisionOnly, List<string> requestedPropertyNames, SortDefinition sortDefinition,
                                                        int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>Query Document Collection From RevisionIDs</summary>
        /// <param name="sortDefinition">Sort definition</param>
        /// <param name="revisionIds">Document Revision ids</param>
        /// <param name="requestedPropertyNames">Carries required property names</param>
        /// <param name="actualRowCount">Carries the actual records count</param>
        /// <returns>A document collection carries containing revision ids</returns>
        DocumentCollection QDocumentCollectionFromRevisionIDs(List<int> revisionIds, List<string> requestedPropertyNames, SortDefinition sortDefinition, int actualRowCount);

        /// <summary>Retrieves the document revision of a selected document in the context of the current user</summary>
        /// <param name="documentID">The global id of the document</param>
        /// <param name="revisionID">The global id of the revision</param>
        /// <param name="filter">Carries the filtering criteria, in form of a filter expression</param>
        /// <param name="propertyNames">Carries required property names</param>
        /// <returns>A document revision that is the specified revision of the specified document in the context of the current user</returns>
        Document GetDocumentRevision(string documentID, string revisionID, Expression filter, List<String> propertyNames);

        /// <summary>Returns the Document Revision ID from Content Item ID</summary>
        /// <param name="contentItemID">The content item id.</param>
        /// <returns>The Document Revision ID corresponding to Content Item ID</returns>
        int GetDocumentRevisionIDFromCID(string contentItemID);

        /// <summary>Sets a memo property</summary>
        /// <param name="revisionID">revision id</param>
        /// <param name="propertyDef">memo property definiton that needs to be updated.</param>
        /// <param name="propertyValue">internal value of the property</param>
        void SetMemoProperty(int revisionID, DbPropertyDefinition propertyDef, string propertyValue);

        /// <summary>Retrieves the references and referencedby   of a selected document revision in the context of the current user</summary>
        /// <param name="documentID">The global id of the document</param>
        /// <param name="revisionID">The global id of the revision</param>
        /// <param name="referenceTypes"> collection of allowed referenceTypes</param>
        /// <param name="direction"> reference direction,whether to view "references" or "referencedby"</param>
        /// <param name="filter"> filting expression</param>
        /// <param name="propertyNames">Carries required property names</param>
        /// <param name="sortDefinition">Sort definition</param>
        /// <param name="pageIndex">Carries the page index</param>
        /// <param name="pageSize">Carries the number of returned results</param>
        /// <param name="calculateRowCount">This parameter indicates whether it is required to count items in each page, if this parameter is true, (pageIndex *pageSize) items are counted and the remainings are ignored</param>
        /// <returns>A list of references and referencedby document revisions of the specified revision of the specified document in the context of the current user</returns>
        DocumentReferenceCollection GetReferencedDocumentRevisions(string documentID, string revisionID, List<DocumentReferenceType> referenceTypes, ReferenceDirection direction, Expression filter, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>Retrieves the distinct values for the given property in the context of the current user</summary>
        /// <param name="filter">filting expression</param>
        /// <param name="property">requested property for which distinct values should be fetched</param>
        /// <param name="globalPermission">flag indicating whether global permission settings should be used</param>
        /// <param name="sortOrder">sort order for results</param>
        /// <param name="pageIndex">page index</param>
        /// <param name="pageSize">page size</param>
        /// <param name="calculateRowCount">This parameter indicates whether it is required to count items in each page, if this parameter is true, (pageIndex *pageSize) items are counted and the remainings are ignored</param>
        /// <returns>A collection of values.</returns>
        PropertyValueCollection GetDistinctPropertyValues(Expression filter, PropertyDefinition property, bool globalPermission, SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>Returns the current revision id of a document</summary>
        /// <param name="documentID">document id</param>
        /// <returns>current revision id</returns>
        int GetCurrentRevisionID(int documentID);

        /// <summary>Returns the document id from revision id</summary>
        /// <param name="revisionID">revision id</param>
        /// <returns>document id</returns>
        int GetDocumentIDFromRevisionID(int revisionID);

        /// <summary>Determines whether a specified revision is the latest revision</summary>
        /// <param name="revisionID">Revision id</param>
        /// <returns>true if it is the latest revision, otherwise returns false</returns>
        bool IsLatestRevision(string revisionID);

        /// <summary>Creates a document record bt according to the specified parameters and returns the global id of the created document</summary>
        /// <param name="areaID">the container area of the document</param>
        /// <param name="sourceID">the id of the source of the document</param>
        /// <param name="globalDocumentID">the unique global id of the document</param>
        /// <param name="folderID">the folder where the document should be located</param>
        /// <param name="documentNumber">the document number</param>
        /// <param name="autoDelete">the auto delete flag of the document</param>
        /// <returns>The unique global id of the object</returns>
        string CreateDocument(int areaID, string sourceID, string globalDocumentID, string folderID, string documentNumber, bool autoDelete);

        /// <summary>create new revision for the document</summary>
        /// <param name="documentID">the document id</param>
        /// <param name="globalRevisionID">the global id of the revision</param>
        /// <param name="documentName">the name to carry to the document revision</param>
        /// <param name="fileSize">file size of the revision of the document</param>
        /// <param name="docTypeID">the type of the document</param>
        /// <param name="createdByUserID">the user id of the generating user</param>
        /// <param name="startDate">the start date of the first revision, if null, the current date will be set</param>
        /// <param name="endDate">the end date of the first revision, if null, then maximum datetime value will be set</param>
        /// <param name="modifiedByUserID">the user id of the modifying user, if 0 is passed, it is assumed to be the createdby userid </param>
        /// <param name="modificationDate">the modification date of the revision, if MinValue is passed, the current date is used</param>
        /// <param name="properties">the property values of the revision</param>
        /// <param name="revisionNumber">the revision number</param>
        /// <param name="isLatestRevision">indicates whether this revision is the latest/current revision </param>
        /// <param name="revState"> the state of the revision</param>
        /// <param name="docPropertyDefinitions">Document property definitions.</param>
        string CreateDocumentRevision(string documentID, string globalRevisionID, string documentName, int fileSize, int docTypeID, int createdByUserID,
                                      DateTime startDate, DateTime? endDate, int modifiedByUserID, DateTime modificationDate, Collection<Property> properties, string revisionNumber, bool isLatestRevision,
                                      DocumentWorkflowState revState, DbPropertyDefinitionCollection docPropertyDefinitions);

        /// <summary>Updates the document record of the corresponding global id in the server data</summary>
        /// <param name="areaID">the container area of the document</param>
        /// <param name="documentID">the global id of the document</param>
        /// <param name="folderID">the folder where the document should be located</param>
        /// <param name="documentNumber">the document number</param>
        /// <param name="autoDelete">the auto delete flag of the document</param>
        void UpdateDocument(int areaID, string documentID, string folderID, string documentNumber, bool autoDelete);

        /// <summary>Update the workflow information of the document if it is not released yet, otherwise the workflow information is kept for the latest release</summary>
        /// <param name="documentID">documentID carries the id of the document</param>
        /// <param name="stateText">Carries the state text of the document</param>
        /// <param name="toDoPersons">Carries the list of users or user groups that can view this item in "to do" folder</param>
        /// <param name="toDoAction">carries the to do action of the document</param>
        /// <param name="workflowState">carries the state of the document workflow</param>
        /// <param name="lockedInProjectID">Carries the project id if the document is under project lock</param>
        /// <param name="workflowLog">Carries the workflow log of the document</param>
        /// <param name="hasRevisionUnderChange">indicates whether the one of the revisions of the document has "UnderChanging" state</param>
        void UpdateDocumentWorkflow(int documentID, string stateText, List<string> toDoPersons, string toDoAction,
                                    string workflowState, int lockedInProjectID, string workflowLog, bool hasRevisionUnderChange);

        /// <summary>Set lock area to the specified document</summary>
        /// <param name="documentID">the document id</param>
        /// <param name="lockAreaID">lock area id</param>
        void SetDocumentLockForArea(int documentID, int lockAreaID);
        /// <summary>Update the document record of the corresponding global id in the server data with expiration,removelocalcopy and restrictedAccessDate</summary>
        /// <param name="documentID">the document id</param>
        /// <param name="expirationDate">Expiration date</param>
        /// <param name="removeLocalCopy">remove local copy flag</param>
        /// <param name="restrictedAccessDate">restricted access date</param>
        /// <param name="retentionModified">modified date</param>
        /// <param name="retentionModifiedBy">modified user</param>
        void UpdateDocumentRetention(int documentID, DateTime? expirationDate, bool? removeLocalCopy, DateTime? restrictedAccessDate, DateTime? retentionModified, string retentionModifiedBy);
        /// <summary>Update the document record with the rendition parameters of the corresponding global id in the server data</summary>
        /// <param name="documentID">the document id</param>
        /// <param name="pageLayout">page layout of the document</param>
        /// <param name="pageSize">page size of the document</param>
        /// <param name="pageOrientation">page orientation of the document</param>
        /// <param name="renderColor">render color of the document</param>
        /// <param name="penSettingsFile">pen setting file of the document</param>
        void UpdateDocumentRendition(int documentID, string pageLayout, string pageSize, string pageOrientation, string renderColor, string penSettingsFile);
        /// <summary>Update the document revision record of the corresponding global id in the server data</summary>
        /// <param name="documentRevisionID">the document revision id</param>
        /// <param name="documentName">the name to carry to the document revision</param>
        /// <param name="docTypeID">the type of the document</param>
        /// <param name="revisionNumber">the revision number</param>
        /// <param name="isLatestRevision">indicates whether this revision is the latest/current revision </param>
        /// <param name="revState"> the state of the revision</param>
        /// <param name="modificationDate">the modification date of the revision</param>
        /// <param name="modifiedByUserID">the user id of the modifying user</param>
        /// <param name="properties">the property values of the revision</param>
        /// <param name="propertyDefinitions">Document property definitions</param>
        void UpdateDocumentRevision(string documentRevisionID, string documentName, int docTypeID, string revisionNumber, bool isLatestRevision,
                                    DocumentWorkflowState revState, DateTime modificationDate, int modifiedByUserID,
                                    Collection<Property> properties, DbPropertyDefinitionCollection propertyDefinitions);
        /// <summary>Update rendition updated date time in a master document, else, update Null </summary>
        /// <param name="documentRevisionID">docRevision ID</param>
        /// <param name="renditionUpdated">rendition Updated date</param>
        void SetDocumentRenditionUpdated(string documentRevisionID, DateTime? renditionUpdated);

        /// <summary>Set owner source for document</summary>
        /// <param name="documentID">document ID</param>
        /// <param name="sourceID">owner source ID</param>
        void SetDocumentOwnerSourceID(int documentID, int sourceID);

        /// <summary>Clear the owner source of the specified document</summary>
        /// <param name="documentID">DocumentID carries the id of the document</param>
        void ClearDocumentOwnerSourceID(int documentID);

        /// <summary> Ensures that the specified folder exists, updates its name and parent info, if the folder was already present in the system.
        /// If the folder id does not exist, it will be added to the data as a container.
        /// This function is recursively called to add all parent objects of the specified folder, starting from root</summary>
        /// <param name="areaID">area where the specified folder should be stored</param>
        /// <param name="parentFolderID">global id of the parent path folder</param>
        /// <param name="name">the node name of the current folder </param>
        /// <param name="globalID">the global id of this folder</param>
        /// <param name="userID">The user id.</param>
        /// <returns>the id of the folder</returns>
        int EnsureFolderExistance(int areaID, int parentFolderID, string name, string globalID, int userID);

        /// <summary>Gets the sub-folders of a specific parent folder in the context of the current user </summary>
        /// <param name="parentFolderID">the global id of the parent folder, "/" is considered the root and no results are returned</param>
        /// <param name="filter">filter conditions of the returned subfolders.</param>
        /// <param name="sortDefinition">Sort definition</param>
        /// <param name="pageIndex">    The page index.</param>
        /// <param name="pageSize">   Size of the page.</param>
        /// <param name="calculateRowCount">This parameter indicates whether it is required to count items in each page, if this parameter is true, (pageIndex *pageSize) items are counted and the remainings are ignored</param>
        /// <returns>A list of folder objects</returns>
        FolderCollection GetFolders(String parentFolderID, Expression filter, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Gets the folder information of a specific folder in the context of the current user
        /// </summary>
        /// <param name="folderID">the global id of the folder, "/" is considered the root</param>
        /// <returns>a folder object with Path and childcount information</returns>
        Folder GetFolder(string folderID);

        /// <summary>
        /// Gets the hierarchy of the specific folder in the context of the current user.
        /// The results of the first 'list' is identical to a GetFolder(parentID) call, where on each level only the childcount and name of the node are set.
        /// This data structure is the input for a typical folder tree on the client.
        /// </summary>
        /// <param name="folderID">the global id of the folder, "/" is considered the root</param>
        /// <returns> List that contains the folder nodes, that are represented as folder that contains all information of a subnode. The first folder is the specified one.</returns>
        List<Folder> GetFolderHierarchy(string folderID);

        /// <summary>Gets the path of the specified folder</summary>
        /// <param name="folderID">the global id of the folder</param>
        /// <returns>The folder path</returns>
        string GetFolderPath(string folderID);

        /// <summary>
        /// Searching the Document ID associated to global ID
        /// </summary>
        /// <param name="globalID">the global id.</param>
        /// <param name="docID">The Document ID found.</param>
        /// <param name="mustHaveRevision">If true, ensure the document has a Revision record.</param>
        /// <returns>True if the Document ID exists</returns>
        bool TryFindDocumentIDFromGlobalID(string globalID, out int docID, bool mustHaveRevision);

        /// <summary>Sets the global ID.</summary>
        /// <param name="itemID">Name of the item ID.</param>
        /// <param name="newGlobalID">The new global ID.</param>
        void SetGlobalID(string itemID, string newGlobalID);

        /// <summary>Gets the document import source ID.</summary>
        /// <param name="documentID">Document ID.</param>
        /// <returns>Document import source ID if any, 0 otherwise.</returns>
        int GetDocumentImportSourceID(int documentID);

        /// <summary>Gets the revision Global ID by ID</summary>
        /// <param name="ID">Revision ID</param>
        /// <returns>Global ID</returns>
        string GetRevisionGlobalIDFromID(string ID);

        /// <summary>Gets the global document revision identifier from global identifier.</summary>
        /// <param name="globalRevisionID">global revision ID.</param>
        /// <returns>Global Document Revision ID</returns>
        string GetDocumentRevisionIDFromGlobalID(string globalRevisionID);

        /// <summary>Deletes all relations.</summary>
        /// <param name="revisionID">revision id.</param>
        void DeleteAllRelationsForDocumentRevision(string revisionID);

        /// <summary>Deletes all relations of an object tag revision.</summary>
        /// <param name="revisionID">revision id.</param>
        void DeleteAllRelationsForObjectTagRevision(string revisionID);

        /// <summary>Truncate a documents related data from all relevant DB tables</summary>
        /// <param name="documentID">document id</param>
        void PurgeDocument(string documentID);

        /// <summary>Truncate a document revisions related data from all relevant DB tables</summary>
        /// <param name="documentID">document id</param>
        /// <param name="revisionID">revision id.</param>
        void PurgeDocumentRevision(string documentID, string revisionID);

        /// <summary>Delete fts entries for specific properties</summary>
        /// <param name="documentID">document id</param>
        void UpdatePropertyFTI(string documentID);

        /// <summary>Clear empty content data</summary>
        /// <param name="type">type of the content</param>
        void ClearEmptyContentData(ContentDataType type);

        /// <summary>Clear Empty FullText Index</summary>
        void ClearEmptyFullTextIndex();

        /// <summary>Save property value</summary>
        /// <param name="documentID">documentID</param>
        /// <param name="properties">Property Values</param>
        /// <param name="allPropertyDefinitions">All property definitions</param>
        void SavePropertyValues(int documentID, List<Property> properties, DbPropertyDefinitionCollection allPropertyDefinitions);

        /// <summary>Searches for a document project copy in a specified project</summary>
        /// <param name="documentID">Global id of the document</param>
        /// <param name="projectID">id of the project</param>
        /// <param name="propertyNames"> names of the properties to be returned</param>
        /// <returns> Document object</returns>
        Document FindProjectCopy(string documentID, int projectID, List<String> propertyNames);
        /// <summary>
        /// Returns the database ids of the master copies recorded for the given document. The
        /// caller passes the document id as a string, but the ids come back as integers. The method
        /// carries no contract for a document that has no master copy, so callers should expect an
        /// empty list or an error depending on the implementation. Any new implementation must keep
        /// the element type as int, because callers compare these values with other integer ids
        /// such as those returned by GetCurrentRevisionID and GetDocumentIDFromRevisionID.
        /// </summary>
        List<int> GetMasterIDs(string documentID);
        #region Deletion/Export Optimization
        /// <summary>TO flag the document to delete along with the project </summary>
        bool flagfordeletedoc { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines value enumerator.
    /// </summary>
    [ComImport, Guid("0002E000-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumeratorGUID
    {
        /// <summary>
        /// Mirrors the standard IEnumGUID COM contract, so the methods must stay in this exact
        /// order and keep these signatures; the vtable is laid out by declaration order, and moving
        /// or inserting a member would call the wrong native slot. PreserveSig returns the raw
        /// HRESULT instead of throwing, which lets callers tell S_OK (0) from S_FALSE (1). S_FALSE
        /// means fewer than celt items were fetched, which is the normal end of the enumeration and
        /// not an error. The rgelt array must hold at least celt elements, because SizeParamIndex =
        /// 0 tells the marshaller to size it from celt; pceltFetched then reports how many were
        /// actually filled. For example, with celt = 10 and 3 GUIDs remaining, the call returns 1,
        /// fills rgelt[0..2] and sets pceltFetched to 3.
        /// </summary>
        [PreserveSig]
        Int32 Next(
            uint celt, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] Guid[] rgelt,
            out uint pceltFetched);

        /// <summary>
        /// Advances the enumeration past celt items without returning them. The raw HRESULT is kept
        /// so that S_FALSE, meaning the end was reached before celt items were skipped, reaches the
        /// caller as a value rather than being treated as an error.
        /// </summary>
        [PreserveSig]
        Int32 Skip(uint celt);

        /// <summary>
        /// Puts the enumeration back at its first element so it can be walked again from the start.
        /// PreserveSig is kept here for consistency with the rest of the interface, so the caller
        /// checks the returned HRESULT itself.
        /// </summary>
        [PreserveSig]
        Int32 Reset();

        /// <summary>
        /// This member has no PreserveSig, so a failing HRESULT from the native side is turned into
        /// an exception instead of being returned. The out parameter is typed as the interop
        /// IEnumGUID from the referenced library, not as this interface, so any caller that wants
        /// to use the clone must cast it.
        /// </summary>
        void Clone(out ICEdmCIClient.Interop.IEnumGUID ppenum);
    }
}
