using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Data.ObjectTags
{

    /// <summary>
    /// This is the object tag counterpart of IDocumentDao and follows the same paging convention.
    /// When calculateRowCount is true, only pageIndex * pageSize rows are counted. For example,
    /// pageIndex 3 with pageSize 50 counts at most 150 rows, so the count is a bound and not a true
    /// total. String ids are global ids, while int ids are database ids, and the two forms must not
    /// be mixed.
    /// </summary>
    public interface IObjectTagDao
    {
        /// <summary>Search for object tags that satisfy the filter or the searchkey</summary>
        /// <param name="filter">Carries the filtering criteria, in form of a filter expression</param>
        /// <param name="searchKey">Search keys</param>
        /// <param name="currentRevisionOnly">Indicates whether only the current revisions have to be retrieved or the full history</param>
        /// <param name="requestedPropertyNames">carries the required propertynames from a tag</param>
        /// <param name="sortDefinition">Sort definition</param>
        /// <param name="pageIndex">Carries the page index</param>
        /// <param name="pageSize">Carries the number of returned results</param>
        /// <param name="calculateRowCount">This parameter indicates whether it is required to count items in each page, if this parameter is true, (pageIndex *pageSize) items are counted and the remainings are ignored</param>
        /// <returns>An ObjectTagcollection that carries the search results</returns>
        ObjectTagCollection SearchForObjectTagsByFilter(Expression filter, string searchKey, bool currentRevisionOnly, List<String> requestedPropertyNames,
             SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>Retrieves the ObjectTag Master Copy of a selected revision</summary>
        /// <param name="revisionID">Carries the global id of the revision</param>
        /// <param name="filter">Carries the filtering criteria, in form of a filter expression</param>
        /// <param name="requestedPropertyNames">carries the required propertynames from a tag</param>
        /// <returns>A Object Tag carring the master copy of the current revision</returns>
        ObjectTag GetMasterCopy(string revisionID, Expression filter, List<String> requestedPropertyNames);

        /// <summary>Retrieves the ObjectTagd Project Copies of a selected revision</summary>
        /// <param name="revisionID">Carries the global id of the revision</param>
        /// <param name="filter">Carries the filtering criteria, in form of a filter expression</param>
        /// <param name="requestedPropertyNames">carries the required propertynames from a tag</param>
        /// <param name="sortDefinition">Sort definition</param>
        /// <param name="pageIndex">Carries the page index</param>
        /// <param name="pageSize">Carries the number of returned results</param>
        /// <param name="calculateRowCount">This parameter indicates whether it is required to count items in each page, if this parameter is true, (pageIndex *pageSize) items are counted and the remainings are ignored</param>
        /// <returns> A object tag collection of the project copies of the current revision </returns>
        ObjectTagCollection GetProjectCopies(string revisionID, Expression filter, List<String> requestedPropertyNames,
                                             SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>Query Object Tag Collection From RevisionIDs</summary>
        /// <param name="sortDefinition">Sort definition</param>
        /// <param name="revisionIds">Object Tag Revision ids</param>
        /// <param name="requestedPropertyNames">Carries required property names</param>
        /// <param name="actualRowCount">Carries the actual records count</param>
        /// <returns>A collection carries containing revision ids</returns>
        ObjectTagCollection QObjectTagCollectionFromRevisionIDs(List<int> revisionIds, List<String> requestedPropertyNames, SortDefinition sortDefinition, int actualRowCount);

        /// <summary>Retrieves the requested revision of a requested object tag in the context of the current user</summary>
        /// <param name="tagID">The global id of the Tag</param>
        /// <param name="revisionID">The global id of the revision</param>
        /// <param name="filter">Carries the filtering criteria, in form of a filter expression</param>
        /// <param name="requestedPropertyNames">carries the required propertynames from a tag</param>
        /// <returns>A ObjectTagcarring the specified revision in the context of the current user</returns>
        ObjectTag GetObjectTagRevision(string tagID, string revisionID, Expression filter, List<String> requestedPropertyNames);

        /// <summary>Sets a memo property</summary>
        /// <param name="revisionID">revision id</param>
        /// <param name="propDef">memo property definiton that needs to be updated.</param>
        /// <param name="propertyValue">internal value of the property</param>
        void SetMemoProperty(int revisionID, DbPropertyDefinition propDef, string propertyValue);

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

        /// <summary>Retrieves the references and referenced  for the current revision of a object tag</summary>
        /// <param name="ObjectTagID">The global id of the Tag</param>
        /// <param name="revisionID">The global id of the revision</param>
        /// <param name="referenceTypes">carries the required references , if empty all references are returned</param>
        /// <param name="direction">direction of references, always 'outbound' for object tagss</param>
        /// <param name="filter">Carries the filtering criteria, in form of a filter expression</param>
        /// <param name="propertyNames">carries the required propertynames from the referenced document</param>
        /// <param name="sortDefinition">Sort definition</param>
        /// <param name="pageIndex">Carries the page index</param>
        /// <param name="pageSize">Carries the number of returned results</param>
        /// <param name="calculateRowCount">This parameter indicates whether it is required to count items in each page, if this parameter is true, (pageIndex *pageSize) items are counted and the remainings are ignored</param>
        /// <returns> A list of references and referencedby documentRevisions of the specified revision of the specified ObjectTagin the context of the current user</returns>
        ObjectTagReferenceCollection GetReferencedObjectTagRevisions(string ObjectTagID, string revisionID, List<ObjectTagReferenceType> referenceTypes, ReferenceDirection direction, Expression filter, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>Returns the current revision id of a Object tag</summary>
        /// <param name="tagID">Object tag id</param>
        /// <returns>current revision id</returns>
        int GetCurrentRevisionID(int tagID);

        /// <summary>Returns the Object tag id from revision id</summary>
        /// <param name="revisionID">revision id</param>
        /// <returns>Object tag  id</returns>
        int GetObjectTagIDFromRevisionID(int revisionID);

        /// <summary>Creates a Object tag  record by according to the specified parameters and returns the global id of the created document</summary>
        /// <param name="areaID">the container area of the Object tag </param>
        /// <param name="sourceID">the id of the source of the Object tag </param>
        /// <param name="globalObjectTagID">the unique global id of the document</param>
        /// <param name="objectTagNumber">the object tag number</param>
        /// <param name="autoDelete">the auto delete flag of the Object tag </param>
        /// <returns>The unique global id of the object</returns>
        string CreateObjectTag(int areaID, string sourceID, string globalObjectTagID, string objectTagNumber, bool autoDelete);

        /// <summary>create new revision for the object tag</summary>
        /// <param name="tagID">the Object tag  id</param>
        /// <param name="globalRevisionID">the global id of the revision</param>
        /// <param name="tagName">the name to carry to the document revision</param>
        /// <param name="tagTypeID">the type of the Object tag </param>
        /// <param name="createdByUserID">the user id of the generating user</param>
        /// <param name="startDate">the start date of the first revision, if null, the current date will be set</param>
        /// <param name="endDate">the end date of the first revision, if null, then maximum datetime value will be set</param>
        /// <param name="modifiedByUserID">the user id of the modifying user, if 0 is passed, it is assumed to be the createdby userid </param>
        /// <param name="modificationDate">the modification date of the revision, if MinValue is passed, the current date is used</param>
        /// <param name="properties">the property values of the revision</param>
        /// <param name="revisionNumber">the revision number</param>
        /// <param name="isLatestRevision">indicates whether this revision is the latest/current revision </param>
        /// <param name="revState"> the state of the revision</param>
        /// <param name="propertyDefinitions">Property definitions.</param>
        string CreateObjectTagRevision(string tagID, string globalRevisionID, string tagName, int tagTypeID, int createdByUserID,
                                        DateTime startDate, DateTime? endDate, int modifiedByUserID, DateTime modificationDate, System.Collections.ObjectModel.Collection<Property> properties, string revisionNumber, bool isLatestRevision, DocumentWorkflowState revState, DbPropertyDefinitionCollection propertyDefinitions);

        /// <summary>Updates the Object tag  record of the corresponding global id in the server data</summary>
        /// <param name="areaID">the container area of the Object tag </param>
        /// <param name="objectTagID">the global id of the document</param>
        /// <param name="objectTagNumber">The document number</param>
        /// <param name="autoDelete">the auto delete flag of the Object tag </param>
        void UpdateObjectTag(int areaID, string objectTagID, string objectTagNumber, bool autoDelete);

        /// <summary>Update the workflow information of the object tag if it is not released yet, otherwise the workflow information is kept for the latest release</summary>
        /// <param name="objectTagId">ido of the Object tag </param>
        /// <param name="stateText">Carries the state text of the tag</param>
        /// <param name="toDoPersons">Carries the list of users or user groups that can view this item in "to do" folder</param>
        /// <param name="toDoAction">carries the to do action of the tag</param>
        /// <param name="lockedInProjectID">Carries the project id if the tag is under project lock</param>
        /// <param name="workflowLog">Carries the workflow log of the tag</param>
        /// <param name="hasRevisionUnderChange">indicates whether the one of the revisions of the tag has "UnderChanging" state</param>
        void UpdateObjectTagWorkflow(int objectTagId, string stateText, List<string> toDoPersons, string toDoAction, int lockedInProjectID, string workflowLog, bool hasRevisionUnderChange);

        /// <summary>Update the object tag record of the corresponding global id in the server data with expiration,removelocalcopy and restrictedAccessDate</summary>
        /// <param name="objectTagId">the object tag id</param>
        /// <param name="expirationDate">Expiration date</param>
        /// <param name="removeLocalCopy">remove local copy flag</param>
        /// <param name="restrictedAccessDate">restricted access date</param>
        /// <param name="retentionModified">modified date</param>
        /// <param name="retentionModifiedBy">modified user</param>
        void UpdateObjectTagRetention(int objectTagId, DateTime? expirationDate, bool? removeLocalCopy, DateTime? restrictedAccessDate, DateTime? retentionModified, string retentionModifiedBy);
        /// <summary>Updates the Object tag  revision record of the corresponding global id in the server data</summary>
        /// <param name="revisionID">the Object tag  revision id</param>
        /// <param name="name">the name to carry to the Object tag  revision</param>
        /// <param name="typeID">the type of the Object tag </param>
        /// <param name="revisionNumber">the revision number</param>
        /// <param name="isLatestRevision">indicates whether this revision is the latest/current revision </param>
        /// <param name="revState"> the state of the revision</param>
        /// <param name="modificationDate">the modification date of the revision</param>
        /// <param name="modifiedByUserID">the user id of the modifying user</param>
        /// <param name="properties">the property values of the revision</param>
        /// <param name="propertyDefinitions">Property definitions</param>
        void UpdateObjectTagRevision(string revisionID, string name, int typeID, string revisionNumber, bool isLatestRevision,
                                      DocumentWorkflowState revState, DateTime modificationDate, int modifiedByUserID,
                                      System.Collections.ObjectModel.Collection<Property> properties, DbPropertyDefinitionCollection propertyDefinitions);

        /// <summary>Searching the tag ID associated to global ID</summary>
        /// <param name="globalID">the global id.</param>
        /// <param name="tagID">The tag ID found.</param>
        /// <param name="mustHaveRevision">If true, ensure the object tag has a Revision record.</param>
        /// <returns>True if the tag ID exists</returns>
        bool TryFindObjectTagIDFromGlobalID(string globalID, out int tagID, bool mustHaveRevision);

        /// <summary>Gets the revision Global ID by ID</summary>
        /// <param name="ID">Revision ID</param>
        /// <returns>Global ID</returns>
        string GetRevisionGlobalIDFromID(string ID);

        /// <summary>Sets the global ID.</summary>
        /// <param name="itemID">Name of the item ID.</param>
        /// <param name="newGlobalID">The new global ID.</param>
        void SetGlobalID(string itemID, string newGlobalID);

        /// <summary>Gets the global Object Tag revision identifier from global identifier.</summary>
        /// <param name="globalID">global revision ID.</param>
        /// <returns>Global Objecttag Revision ID</returns>
        string GetObjectTagRevisionIDFromGlobalID(string globalID);


        /// <summary>Truncate an object tags related data from all relevant DB tables</summary>
        /// <param name="tagID">object tag id.</param>
        void PurgeObjectTag(string tagID);

        /// <summary>Truncate an object tag revisions related data from all relevant DB tables</summary>
        /// <param name="tagID">object tag id.</param>
        /// <param name="revisionID">revision id.</param>
        void PurgeObjectTagRevision(string tagID, string revisionID);

        /// <summary>Delete fts entries for specific properties</summary>
        /// <param name="objectTagId">object tag id</param>
        void UpdatePropertyFTI(string objectTagId);

        /// <summary>Save property value</summary>
        /// <param name="tagID">TagID</param>
        /// <param name="values">Property Values</param>
        /// <param name="allProperties">All property definitions</param>
        void SavePropertyValues(int tagID, List<Property> values, DbPropertyDefinitionCollection allProperties);

        /// <summary>Determines whether a specified revision is the latest revision</summary>
        /// <param name="revisionID">Revision id</param>
        /// <returns>true if it is the latest revision, otherwise returns false</returns>
        bool IsLatestRevision(string revisionID);
    }
}
