using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.ExplorerServer.Business.Documents
{
    /// <summary>
    /// Manager that performs all read operations on Documents.
    /// </summary>
    public interface IDocumentManager
    {
        /// <summary>
        /// The GetDocuments method retrieves Document items from the repository.
        /// </summary>
        /// <param name="filter">Filters are statements that are returned in the SQL WHERE clause and return any resulting rows
        /// that satisfy the statement. The parameter can be null.</param>
        /// <param name="includeHistory">Keyword, used in a filter, to look in document history.</param>
        /// <param name="searchKey">full text search condition on key words</param>
        /// <param name="propertyNames">List of properties to be additionally returned with Document data. Properties must belong
        /// only to Document business type. If null, only standard properties are returned.</param>
        /// <param name="sortDefinition">The SortDefinition establishes the initial sort for the DocumentCollection. Can be null.</param>
        /// <param name="pageIndex">The pageIndex tells the application which page of documents you want to retrieve.</param>
        /// <param name="pageSize">The pageSize parameter tells the application how many documents to return.</param>
        /// <param name="calculateRowCount">A flag determining of the total number of records will be (TRUE) or will not be (FALSE) retrieved</param>
        /// <returns>A collection of DocumentObject instances of the requested size (-pageSize) starting on the selected page (- pageIndex).</returns>
        DocumentCollection GetDocuments(Expression filter, bool includeHistory, string searchKey, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Get single document item.
        /// </summary>
        /// <param name="filter">Filter selecting documents. Combined with itemId and revisionId parameters. Can be null.</param>
        /// <param name="itemID">Selected document itemId.</param>
        /// <param name="revisionID">Selected document revisionId. If null, current document revision is returned.</param>
        /// <param name="propertyNames">List of property keys to fetch. If null, only standard properties are returned.</param>
        Document GetDocument(Expression filter, int itemID, string revisionID, List<string> propertyNames);

        /// <summary>
        /// Get the master copy of a document.
        /// </summary>
        /// <param name="filter">Filter selecting documents. Combined with itemId and revisionId parameters. Can be null.</param>
        /// <param name="revisionID">Selected document revisionId. If null, current document revision is returned.</param>
        /// <param name="propertyNames">List of property keys to fetch. If null, only standard properties are returned.</param>
        Document GetDocumentMasterCopy(Expression filter, string revisionID, List<string> propertyNames);

        /// <summary>
        /// Get the projects using a given document
        /// </summary>
        /// <param name="filter">Filter selecting documents. Combined with itemId and revisionId parameters/</param>
        DocumentCollection GetDocumentProjectCopies(Expression filter, string revisionID, List<string> propertyNames,
            SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Get all references and secondary references for specified document revision.
        /// </summary>
        /// <param name="filter">Optional filter expression or null.</param>
        /// <param name="documentID">Document id.</param>
        /// <param name="revisionID">Document revision id or null for current revision.</param>
        /// <param name="referenceTypes">Reference types to load. If null all reference types are fetched.</param>
        /// <param name="partsOnly">If referenceTypes is null, this will include only parts references</param>
        /// <param name="direction">Reference direction to load.</param>
        /// <param name="propertyNames">Additional properties on reference object.</param>
        /// <param name="sortDefinition">Sort order for returned collection.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        DocumentReferenceCollection GetDocumentReferences(Expression filter, string documentID, string revisionID, List<DocumentReferenceType> referenceTypes, bool partsOnly,
                                   ReferenceDirection direction, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize);

        /// <summary>
        /// Get all inbound drawing references and all the parts (such as cameras, symbols, viewers) that are inserted on those drawings.
        /// Parts have primary references representing the documents inserted on sheets which act as secondary references.
        /// This means that to get all parts for a drawing, we need to do a recursive query until all secondary references are a leaf node
        /// </summary>
        DocumentReferenceCollection GetDocumentDrawingReferencesAndParts(Expression filter, string documentID, string revisionID,
            List<string> propertyNames, bool recursParts);

        /// <summary>
        /// Gets distinct property values by used property name for document items based on provided filter. Output is sorted in case insensitive way.
        /// </summary>
        /// <param name="filter">Document query filter. Null will fetch all items without any filter.</param>
        /// <param name="property">Property to distinct and fetch its values</param>
        /// <param name="sortOrder">Sort order of returned list. Default is by property name is case insensitive way.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="calculateRowCount">Flag determines, whether total distinct values is calculated and returned as well.</param>
        /// <returns>Collection of property values selected by arguments.</returns>
        PropertyValueCollection GetDistinctDocumentPropertyValues(Expression filter, PropertyDefinition property,
            SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Get folder item.
        /// </summary>
        /// <param name="folderID">Folder id</param>
        Folder GetFolder(string folderID);

        /// <summary>
        /// Get folders beneath given parent folder
        /// </summary>
        /// <param name="parentFolderID">Parent folder item id or null/empty for root folder.</param>
        /// <param name="filter">Filter selecting folders using folders properties. Can be null.</param>
        /// <param name="sortDefinition">Folder sort order</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="calculateRowCount">Set true if number of all items matching conditions need to be calculated and returned as well.</param>
        FolderCollection GetSubFolders(string parentFolderID, Expression filter, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Get hierarchy of folder structure provided that this is logical structure, i.e. parent areas are logical too.
        /// </summary>
        /// <param name="folderID">Folder id to get hierarchy for, including personal area folders.</param>
        List<Folder> GetFolderHierarchy(string folderID);

        /// <summary>
        /// Get chain of parent projects beginning with top most ancestor and ending with project that contains given area id.
        /// </summary>
        /// <param name="areaID">Child area id.</param>
        List<Area> GetParentProjects(string areaID);

        /// <summary>
        /// Gets the full path to the item.
        /// </summary>
        /// <param name="document">The document to construct the path for</param>
        string GetFullDocumentPath(Document document);

        #region ContentService

        /// <summary>
        /// Get document content of given type from given revision, if any.
        /// </summary>
        /// <param name="documentID">Selected document id</param>
        /// <param name="revisionID">Selecter revision id. If null or empty, current revision content is returned.</param>
        /// <param name="contentType">Content type to fetch.</param>
        /// <param name="contentDataType">Determines what content will be fetched and sent to client.</param>
        /// <param name="callbackStream">Stream to write content to.</param>
        /// <param name="nStartOffset">Number of bytes to skip at the beginning of content returned - used for pagination.</param>
        /// <param name="nCount">Number of bytes to return - use it for pagination - used for pagination.</param>
        /// <returns>Returns true if more content is available after retrieved content, false otherwise - used for pagination.</returns>
        bool GetDocumentRevisionContentByContentType(string documentID, string revisionID, ContentType contentType,
            ContentDataType contentDataType, IContentStreamCallback callbackStream, int nStartOffset, int nCount);

        /// <summary>
        /// Get specific document content record for given document revision and contentItemID values.
        /// </summary>
        /// <param name="documentID">Selected document ID</param>
        /// <param name="revisionID">The document's revision ID</param>
        /// <param name="contentItemID">The hybrid's content item id</param>
        /// <param name="contentDataType">Determines what content will be fetched and sent to client.</param>
        /// <param name="callbackStream">Stream to write content to.</param>
        /// <param name="nStartOffset">Number of bytes to skip at the beginning of content returned - used for pagination.</param>
        /// <param name="nCount">Number of bytes to return - use it for pagination - used for pagination.</param>
        /// <returns>Returns true if more content is available after retrieved content, false otherwise - used for pagination.</returns>
        bool GetDocumentRevisionContentByContentID(string documentID, string revisionID, string contentItemID,
            ContentDataType contentDataType, IContentStreamCallback callbackStream, int nStartOffset, int nCount);

        /// <summary>
        /// Get specific document content record for given document revision and contentItemID values.
        /// </summary>
        /// <param name="contentItemId">The ContentItem to retrieve</param>
        /// <param name="contentDataType">Determines what content will be fetched and sent to client.</param>
        /// <param name="callbackStream">Stream to write content to.</param>
        /// <param name="nStartOffset">Number of bytes to skip at the beginning of content returned - used for pagination.</param>
        /// <param name="nCount">Number of bytes to return - use it for pagination - used for pagination.</param>
        /// <returns>Returns true if more content is available after retrieved content, false otherwise - used for pagination.</returns>
        bool GetContentByID(int contentItemId, ContentDataType contentDataType, IContentStreamCallback callbackStream, int nStartOffset,
            int nCount);

        /// <summary>
        /// Get all Hybrid Parts (including thumbnails and hotspots files, if they exist) that belong to a document revision.
        /// </summary>
        /// <param name="documentID">Selected document id</param>
        /// <param name="revisionID">Selecter revision id. If null or empty, current revision content is returned.</param>
        List<ContentItem> GetDocumentRevisionHybridPartContentItems(string documentID, string revisionID);

        /// <summary>
        /// Get content item for given document and revision id which content type equals to specified content type
        /// </summary>
        /// <param name="documentID">Document id</param>
        /// <param name="revisionID">Revision id</param>
        /// <param name="contentType">Content type to fetch.</param>
        /// <param name="contentDataType">Whether this is a native / rendition / etc</param>
        ContentItem GetDocumentRevisionContentItem(string documentID, string revisionID, ContentType contentType, ContentDataType contentDataType);

        /// <summary>
        /// Get all record of type ContentItem for given documentID and revisionID values.
        /// </summary>
        /// <param name="documentID">Selected document ID</param>
        /// <param name="revisionID">The document's revision ID</param>
        List<ContentItem> GetAllContentItems(string documentID, string revisionID);

        /// <summary>
        /// Get record of type ContentItem for the document content items that have associated stream file
        /// </summary>
        List<int> GetDocumentContentItemsWithStreamPath(bool excludeItemsUsingDatabaseContent, bool excludeItemsUsingTheMeridianStream);

        /// <summary>
        /// Transfers an existing content item between database and meridian streams, as directed by argument useMeridianStreams.
        /// 
        /// </summary>
        /// <param name="contentItemId">The content item id to operate on</param>
        /// <param name="useMeridianStreams">True to transfer the content item from database to Meridian streams, false for the same transfer in the opposite direction</param>
        /// <returns>Returns a dictionary of <data-type, error-message> entries reporting failures for individual data types</returns>
        Dictionary<ContentDataType, string> UpdateExistingContentItem_ChangeContentItemSource(int contentItemId, bool useMeridianStreams);

        #endregion ContentService

        /// <summary>
        /// Save property values for the document
        /// </summary>
        /// <param name="documentIDs">The list of document IDs to save the property value for</param>
        /// <param name="values">Property values to save</param>
        /// <param name="onItemProcessed">Item processed callback</param>
        void SavePropertyValues(List<int> documentIDs, List<Property> values, System.Action<string> onItemProcessed = null);

        /// <summary>
        /// Retrieves a specific DocumentRevision object from the database.
        /// </summary>
        Document GetDocumentRevision(string documentID, string revisionID, Expression filter, List<string> propertyNames);
    }
}
