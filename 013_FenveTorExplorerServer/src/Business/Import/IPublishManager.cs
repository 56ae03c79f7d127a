using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.TaskManagement.Data;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.ExplorerServer.Business.Documents;

namespace FenveTor.ExplorerServer.Business.Import
{
    /// <summary>
    /// Import related database operations.
    /// </summary>
    public interface IPublishManager
    {
        /// <summary>
        /// Registers new import source based on its data. If registration for given server and parameter already exists, source id is
        /// just returned.
        /// </summary>
        /// <param name="sourceName">Name of source repository for later reference. Documents contains source name attribute.</param>
        /// <param name="serverName">Source server name.</param>
        /// <param name="streamroot">Path to document streams. This path is related to root path of current repository.</param>
        /// <param name="webAccessRoot">Source web server root containing document rendition/preview content, i.e. external rendering
        /// engine root. Implementation ObjectRoot + ContentObject.</param>
        /// <param name="webAccessID">Source web server user name or id.</param>
        /// <param name="details">A description of the repository inside an ImportSource's domain</param>
        string RegisterImportSource(string sourceName, string serverName, string streamroot, string webAccessRoot, string webAccessID, string details);

        #region Project Management

        /// <summary>
        /// Creates project type if not exists.
        /// </summary>
        /// <param name="type">Project type to create.</param>
        bool CreateProjectType(AreaType type);

        /// <summary>
        /// Import new project from source system or change already imported project.
        /// </summary>
        /// <param name="importSourceID">Source (repository) id.</param>
        /// <param name="globalID">Project global id.</param>
        /// <param name="projectName">Project name.</param>
        /// <param name="projectTypeID">Project type id.</param>
        /// <param name="parentAreaID">Parent project id. Use this in project hierarchy system like Meridian or Project Overwatch.</param>
        /// <param name="creationDate">Project creation date on source.</param>
        /// <param name="createdByUserID">User id from source who initiated project creation.</param>
        /// <param name="managers">List of project managers logins. Exported to operate on projects as <i>virtual</i> documents to export
        /// their content without using export box as the first task.</param>
        /// <param name="toDoAction">Action or None for toDoPersons</param>
        /// <param name="stateText">Document workflow state display name</param>
        /// <param name="workflowLog">Workflow history in XML format ready to view in reports or details dialog.</param>
        /// <param name="properties">Project properties collection. Project has built-in standard properties which are handled by import
        /// algorithm by property name constants and project properties from repository meta-data definition.</param>
        /// <param name="projectNumber">Populates the <i>DepartmentCode</i> and <i>Number</i> system properties of the Project</param>
        /// <param name="autoDelete">Project should be deleted with all content in WipMgr when documents are no longer updated in the publication batch</param>
        int ImportProject(int importSourceID, string globalID, string projectName, int projectTypeID, int parentAreaID,
                DateTime creationDate, int createdByUserID, List<string> managers, string toDoAction, string stateText, string workflowLog,
                Collection<Property> properties, string projectNumber, bool autoDelete);

        #endregion

        #region Structure Management

        /// <summary>
        /// Import new structure folder or return id of already existing.
        /// </summary>
        /// <param name="targetAreaID">Import structure to this area.</param>
        /// <param name="importSourceID">Import source id.</param>
        /// <param name="path">Folder path to create.</param>
        /// <param name="createdByUserID">User id of importer (admin?).</param>
        /// <returns>New folder id or id of already existing one.</returns>
        int CreateFolder(int targetAreaID, int importSourceID, List<FolderWithID> path, int createdByUserID);

        #endregion Structure

        #region Document Management

        /// <summary>
        /// Create document type if not exists.
        /// </summary>
        /// <param name="documentType">Document type to create.</param>
        bool CreateDocumentType(DocumentType documentType);

        /// <summary>
        /// Create document reference type if not exists.
        /// </summary>
        /// <param name="documentReferenceType">Document reference type to create.</param>
        bool CreateDocumentReferenceType(DocumentReferenceType documentReferenceType);

        /// <summary>
        /// Create object tag type if not exists.
        /// </summary>
        /// <param name="type">Object tag type to create.</param>
        bool CreateObjectTagType(ObjectTagType type);

        /// <summary>
        /// Create object tag reference type if not exists.
        /// </summary>
        /// <param name="referenceType">Object tag reference type to create.</param>
        bool CreateObjectTagReferenceType(ObjectTagReferenceType referenceType);

        /// <summary>
        /// Import document item from source system or change already imported document.
        /// </summary>
        /// <param name="importSrcID">Source (repository) id.</param>
        /// <param name="globalID">Document global id.</param>
        /// <param name="areaID">Area (project)</param>
        /// <param name="folderID">Document folder id.</param>
        /// <param name="autoDelete">Document should be deleted with all content in WipMgr when documents are no longer updated in the publication batch</param>
        /// <param name="stateText">Document workflow state display name</param>
        /// <param name="toDoPersons">List of user logins who ToDo document to complete workflow stage.</param>
        /// <param name="toDoAction">Action or None if no ToDoPerson exists</param>
        /// <param name="workflowState">document review state</param>
        /// <param name="lockedInProjectID">The id of the project which contains a locked project copy of the document, 0 if not locked in a project</param>
        /// <param name="workflowLog">Workflow history in XML format ready to view in reports or details dialog.</param>
        /// <param name="expirationDate">Document must leave Explorer no latter than this date - concern restricted access on documents, like worksheets with rendering license</param>
        /// <param name="removeLocalCopy">Document content will be deleted from Explorer after user leaves project</param>
        /// <param name="restrictedAccessDate">Document list restriction date</param>
        /// <param name="retentionModified">Document retention expiration date as defined on source system</param>
        /// <param name="retentionModifiedBy">Document retention expiration date creator login</param>
        /// <param name="pageLayout">Page layout hint if available</param>
        /// <param name="pageSize">Page size hint if available</param>
        /// <param name="pageOrientation">Page orientation hint if available</param>
        /// <param name="renderColor">Render color of document if available</param>
        /// <param name="penSettingsFile">Pen settings filename if available</param>
        /// <param name="hasRevisionUnderChange">True if one of the on-disk revisions (or the live repository revision on meridian docs) of this document in Explorer is in the "Under Change" state in the source repository</param>
        /// <param name="documentNumber">Populates the <i>Number</i> and <i>DepartmentCode</i> system properties of the Document</param>
        int ImportDocument(string importSrcID, string globalID, int areaID, string folderID, bool autoDelete, string stateText,
                List<string> toDoPersons, string toDoAction, string workflowState, int lockedInProjectID, string workflowLog,
                DateTime? expirationDate, bool? removeLocalCopy, DateTime? restrictedAccessDate, DateTime? retentionModified,
                string retentionModifiedBy, string pageLayout, string pageSize, string pageOrientation, string renderColor,
                string penSettingsFile, bool hasRevisionUnderChange, string documentNumber);
        #endregion

        #region Document Revision Management

        /// <summary>
        /// Import document revision item from source system or change already imported revision. Revision provided must be a part of
        /// document whose id was specified in <see cref="ImportDocument"/> method.
        /// </summary>
        /// <param name="documentID">Document item id</param>
        /// <param name="revisionGlobalID">Document revision global id.</param>
        /// <param name="documentTypeID">Document type id.</param>
        /// <param name="creationDate">Revision creation date on source.</param>
        /// <param name="createdByUserID">User id from source who initiated revision creation.</param>
        /// <param name="modifiedDate">Revision modified date on source.</param>
        /// <param name="modifiedByUserID">User id from source who initiated revision modification.</param>
        /// <param name="state">Revision workflow state.</param>
        /// <param name="fileName">Original file name.</param>
        /// <param name="revisionNumber">Revision number.</param>
        /// <param name="properties">Document revision properties collection. Document revisions have built-in standard properties which
        /// are handled by import algorithm by property name constants and document revision properties from repository meta-data
        /// definition.</param>
        /// <param name="importedReferences">List of imported and maybe-existing references</param>
        /// <param name="relatedObjectTagGlobalIds">A list of the global IDs of the Object Tags linked to the Document</param>
        /// <param name="removeOutdatedRevisions">Indicates whether outdated revisions will be immediately deleted</param>
        string ImportDocumentRevision(string documentID, string revisionGlobalID, int documentTypeID, DateTime creationDate, int createdByUserID,
               DateTime modifiedDate, int modifiedByUserID, DocumentWorkflowState state, string fileName, string revisionNumber,
               Collection<Property> properties, List<ExternalReference> importedReferences, List<string> relatedObjectTagGlobalIds, bool removeOutdatedRevisions);

        /// <summary>
        /// Import project copy state information.
        /// </summary>
        /// <param name="projectCopyItemID">Project copy id.</param>
        /// <param name="category">Type of project copy entry</param>
        /// <param name="masterItemID">Document itemId</param>
        /// <param name="projectCopyStatus">Document state information.</param>
        void ImportProjectCopyStatus(string projectCopyItemID, BusinessObjectCategory category, int masterItemID, ProjectCopyStatus projectCopyStatus);

        /// <summary>
        /// Register new project copy. Do not check if exists - counters are updated when revision links are made.
        /// </summary>
        /// <param name="category">Bussiness object type (document/tag).</param>
        /// <param name="importSourceID">Source (repository) id.</param>
        /// <param name="areaID">Area containing project copy</param>
        /// <param name="projectCopyGlobalID">Project copy global id.</param>
        int ImportRegisterProjectCopy(BusinessObjectCategory category, string importSourceID, int areaID, string projectCopyGlobalID);

        /// <summary>
        /// Import project copy relation explaining in what projectCopy there is a given document version.
        /// </summary>
        /// <param name="masterItemID">Revision root itemId.</param>
        /// <param name="revisionID">Revision id</param>
        /// <param name="projectIsActive">Flag should be true if document (revision) is inserted to project copy, not only attached</param>
        /// <param name="category">Bussiness object type (document/tag).</param>
        /// <param name="projectCopyItemID">Project copy id.</param>
        void ImportProjectCopyRelation(string masterItemID, string revisionID, BusinessObjectCategory category, string projectCopyItemID, bool projectIsActive);

        #endregion Document Revision

        #region Document Revision Content Management

        /// <summary>
        /// Import single document revision content type file.
        /// </summary>
        /// <param name="documentID">Document id.</param>
        /// <param name="revisionID">Document revision id.</param>
        /// <param name="contentLocation">Content Location Type. If points to Default, then filePath is ignored</param>
        /// <param name="filePath">Source native content file path.</param>
        /// <param name="fileExt">Native content file extension.</param>
        /// <param name="redlinesFilePath">Source redlines native content file path.</param>
        /// <param name="thumbnailFilePath">Source document preview file path.</param>
        /// <param name="hotspotsFilePath">XML Format hotspot file path</param>
        /// <param name="contentTextUtf8">Document full text preview in UTF8 char array format</param>
        void ImportDocumentRevisionContent(string documentID, string revisionID, ContentLocationType contentLocation,
            string filePath, string fileExt, string redlinesFilePath, string thumbnailFilePath, string hotspotsFilePath, char[] contentTextUtf8);

        /// <summary>
        /// Import single document revision rendition content type file.
        /// </summary>
        /// <param name="documentID">Document id.</param>
        /// <param name="revisionID">Revision id.</param>
        /// <param name="contentLocation">Content Location Type. If points to Default, then filePath is ignored</param>
        /// <param name="renditionFilePath">Source rendition file path.</param>
        /// <param name="renditionFileName">Source rendition actual filename</param>
        /// <param name="renditionRedlinesFilePath">Source redlines rendition file path.</param>
        /// <param name="renditionUpdated">Rendition content file modification date (file write date, if applicable)</param>
        /// <param name="thumbnailFilePath">Document preview file path.</param>
        /// <param name="hotspotsFilePath">XML Format for Hotspots file</param>
        /// <param name="contentTextUtf8">Document full text preview in UTF8 char array format</param>
        /// <param name="strPDFTronXOD">PDFTron XOD rendition file path</param>
        void ImportDocumentRendition(string documentID, string revisionID, ContentLocationType contentLocation,
            string renditionFilePath, string renditionFileName, string renditionRedlinesFilePath, DateTime? renditionUpdated,
            string thumbnailFilePath, string hotspotsFilePath, char[] contentTextUtf8, string strPDFTronXOD);

        /// <summary>
        /// Import single document revision content type file.
        /// </summary>
        /// <param name="documentID">Document id.</param>
        /// <param name="revisionID">Document revision id.</param>
        /// <param name="contentLocation">Content Location Type. If points to Default, then filePath is ignored</param>
        /// <param name="filePaths">Source files to upload</param>
        /// <param name="partNames">Document part names</param>
        void ImportDocumentHybridParts(string documentID, string revisionID, ContentLocationType contentLocation,
            List<string> filePaths, List<string> partNames);
        #endregion Document Revision Content Management

        #region Object Tag Management

        /// <summary>
        /// Import object tag item from source system or change already imported object tag.
        /// </summary>
        /// <param name="importSourceID">Source (repository) id.</param>
        /// <param name="globalID">Object tag global id.</param>
        /// <param name="areaID">Area (project)</param>
        /// <param name="autoDelete">Object tag should be deleted with all content in WipMgr when documents are no longer updated in the publication batch</param>
        /// <param name="stateText">Object tag workflow state display name</param>
        /// <param name="toDoPersons">List of user logins who ToDo document to complete workflow stage.</param>
        /// <param name="toDoAction">Action or None for toDoPersons</param>
        /// <param name="lockedInProjectID">The id of the project which contains a locked project copy of the object tag, 0 if not locked in a project</param>
        /// <param name="workflowLog">Workflow history in XML format ready to view in reports or details dialog.</param>
        /// <param name="expirationDate">Document must leave Explorer no latter than this date - concern restricted access on documents, like worksheet with rendering license</param>
        /// <param name="removeLocalCopy">Document content will be deleted from Explorer after user leaves project - concern restricted (read only) access on documents</param>
        /// <param name="restrictedAccessDate">Document list restriction date - concern restricted access on documents</param>
        /// <param name="retentionModified">Retention date on source doc</param>
        /// <param name="retentionModifiedBy">Retention user who set the expirationDate</param>
        /// <param name="hasRevisionUnderChange">True if one of the on-disk revisions (or the live repository revision on meridian tags) of this object tag in Explorer is in the "Under Change" state in the source repository</param>
        /// <param name="tagNumber">Populates the <i>Number</i> and <i>DepartmentCode</i> system properties of the Object Tag</param>
        int ImportObjectTag(string importSourceID, string globalID, int areaID, bool autoDelete, string stateText, List<string> toDoPersons, string toDoAction,
            int lockedInProjectID, string workflowLog, DateTime? expirationDate, bool? removeLocalCopy, DateTime? restrictedAccessDate, DateTime? retentionModified, string retentionModifiedBy, bool hasRevisionUnderChange, string tagNumber);

        #endregion

        #region ObjectTag Revision Management

        /// <summary>
        /// Import object tag revision item from source system or change already imported revision. Revision provided must be a part of
        /// object tag whose id was specified in <see cref="ImportDocument"/> method.
        /// </summary>
        /// <param name="tagID">Object tag item id</param>
        /// <param name="revisionGlobalID">Object tag revision global id.</param>
        /// <param name="tagTypeID">Object tag type id.</param>
        /// <param name="creationDate">Revision creation date on source.</param>
        /// <param name="createdByUserID">User id from source who initiated revision creation.</param>
        /// <param name="modifiedDate">Revision modified date on source.</param>
        /// <param name="modifiedByUserID">User id from source who initiated revision modification.</param>
        /// <param name="state">Revision workflow state.</param>
        /// <param name="tagName">Object tag name.</param>
        /// <param name="revisionNumber">Revision number.</param>
        /// <param name="properties">Revision properties collection. Object Tag revisions have built-in standard properties which
        /// are handled by import algorithm by property name constants and object tag revision properties from repository meta-data
        /// definition.</param>
        /// <param name="importedReferences">List of revision references. Duplicated references cannot be saved.</param>
        /// <param name="relatedDocumentGlobalIds">A list of the global IDs of the Documents linked to the Object Tag</param>
        /// <param name="removeOutdatedRevisions">Indicates whether outdated revisions will be immediately deleted</param>
        string ImportObjectTagRevision(string tagID, string revisionGlobalID, int tagTypeID, DateTime creationDate, int createdByUserID,
            DateTime modifiedDate, int modifiedByUserID, DocumentWorkflowState state, string tagName, string revisionNumber,
            Collection<Property> properties, List<ExternalReference> importedReferences, List<string> relatedDocumentGlobalIds, bool removeOutdatedRevisions);

        #endregion ObjectTag Revision

        #region Import Page

        /// <summary>
        /// Export property values for import dialog reuse.
        /// </summary>
        /// <param name="category">Document or object tag only</param>
        /// <param name="id">Item id from general document list</param>
        /// <param name="revisionID">Revision id specified in search URL</param>
        /// <param name="propertyNames">List of properties to be additionally returned with Document data. Properties must belong
        /// only to Document business type. If null, only standard properties are returned.</param>
        /// <returns>Collection of properties to be shown on import dialog to user. Dialog property set and property order is based
        /// on default meta-data definition. Property name value can be used to match values collection returned.</returns>
        Collection<Property> ExportPropertyValues(BusinessObjectCategory category, string id, string revisionID, List<string> propertyNames);

        /// <summary>
        /// Get specified documents. Document collection provides revision specific properties.
        /// </summary>
        /// <param name="filter">Filter selecting documents. Some filters apply to document or revision properties by themselves. Can be null.</param>
        /// <param name="propertyNames">List of properties to be additionally returned with Document data. Properties must belong
        /// only to Document business type. If null, only standard properties are returned.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="currentRevisionOnly">If true, specifies that only current read-only revision of given documents should be returned.</param>
        /// <returns>Collection of documents to export.</returns>
        DocumentCollection GetDocumentsForExport(Expression filter, List<string> propertyNames, int pageIndex, int pageSize, bool currentRevisionOnly);

        /// <summary>
        /// Get single document item.
        /// </summary>
        /// <param name="itemID">Selected document itemId.</param>
        /// <param name="propertyNames">List of fields to be copied from revision object.</param>
        Document GetDocumentForExport(int itemID, List<string> propertyNames);

        /// <summary>
        /// Get specified object tag files and content.
        /// </summary>
        /// <param name="filter">Filter selecting object tags.</param>
        /// <param name="propertyNames">List of properties to be additionally returned with object tag data. Properties must belong
        /// only to ObjectTag business type. If null, only standard properties are returned.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        ObjectTagCollection GetObjectTagsForExport(Expression filter, List<string> propertyNames, int pageIndex, int pageSize);

        /// <summary>
        /// Get specified object tag files and content.
        /// </summary>
        /// <param name="itemID">Selected object tag itemId.</param>
        /// <param name="propertyNames">List of fields to be copied from revision object.</param>
        ObjectTag GetObjectTagForExport(int itemID, List<string> propertyNames);
        #endregion Import Page

        #region Synchronization Page

        /// <summary>
        /// Get single document item content files (if multiple revision merge is performed) within given filter.
        /// </summary>
        /// <param name="documentID">Document ID.</param>
        /// <param name="revisionID">Document Revision ID.</param>
        /// <param name="callbackStream">Stream to write content to.</param>
        /// <param name="nStartOffset">Number of bytes to skip at the beginning of content returned - used for pagination.</param>
        /// <param name="nCount">Number of bytes to return - use it for pagination - used for pagination.</param>
        /// <returns>Returns true if more content is available after retrieved content, false otherwise - used for pagination.</returns>
        bool WriteDocumentRevisionToStream(string documentID, string revisionID, ContentType type, ContentDataType contentDataType, IContentStreamCallback callbackStream, int nStartOffset, int nCount);

        /// <summary>
        /// Get specific document content record for given document revision and contentItemID values.
        /// </summary>
        /// <param name="documentID">Selected document ID</param>
        /// <param name="contentItemID">The Hybrid content item ID</param>
        /// <param name="contentDataType">Determines what content will be fetched and sent to client.</param>
        /// <param name="callbackStream">Stream to write content to.</param>
        /// <param name="nStartOffset">Number of bytes to skip at the beginning of content returned - used for pagination.</param>
        /// <param name="nCount">Number of bytes to return - use it for pagination - used for pagination.</param>
        /// <returns>Returns true if more content is available after retrieved content, false otherwise - used for pagination.</returns>
        bool WriteDocumentContentItemToStream(string documentID, string contentItemID, ContentDataType contentDataType, IContentStreamCallback callbackStream, int nStartOffset, int nCount);

        /// <summary>
        /// Get specific content item for given document id and contentItemID values.
        /// </summary>
        /// <param name="contentItemID">Content item's record unique ID.</param>
        /// <param name="callbackStream">Stream to write content to</param>
        bool WriteContentItemToStream(int contentItemID, IContentStreamCallback callbackStream);
        #endregion Synchronization Page

        /// <summary>
        /// Get all content item records for given document id and revision
        /// </summary>
        /// <param name="documentID">Document id</param>
        /// <param name="revisionID">Resivion id</param>
        List<ContentItem> GetDocumentContentItems(string documentID, string revisionID);

        /// <summary>
        /// Get the Content Item bound to the latest revision from the current (read-only / checked out) one
        /// </summary>
        int GetLatestRevisionFromCurrent(int currentRevisionID);

        /// <summary>
        /// Get specified contentItem based on its key
        /// </summary>
        ContentItem GetContentItem(int contentItemID, int revisionID, ContentType contentType, string partName);

        /// <summary>
        /// Get a list of the Vaults registered with this ECM system
        /// </summary>
        List<ImportSource> GetAllImportSources();

        /// <summary>
        /// Scans for documents whose Thumbnail content exists (Database or Streams) but which are not flagged as being indexed
        /// </summary>
        System.Collections.Generic.IEnumerable<string> GetUnindexedDocuments(string repositoryName);

        /// <summary>
        /// Scans for documents whose Thumbnail content doesnt exist (in neither Database nor Streams)
        /// </summary>
        IEnumerable<string> GetDocumentsWithoutThumbnail(string repositoryName);

        /// <summary>
        /// Performs a full rebuild of the Full Text indexes
        /// </summary>
        void RebuildFullTextIndexes(string repositoryName);

        /// <summary>
        /// Updates given revision's document Thumbnail with a file from disk
        /// </summary>
        /// <param name="revisionID">On which revision to operate</param>
        /// <param name="fileName">The Thumbnail file name</param>
        /// <param name="cType">The content type (should be Thumbnail)</param>
        void UpdateRevisionThumbsnailFromFile(string revisionID, string fileName, ContentType cType);

        #region Content Service

        /// <summary>
        /// Assigns the specified content item a value for the ContentText field (which will be building the Fulltext index for documents / tags)
        /// </summary>
        /// <param name="documentID">The document id</param>
        /// <param name="contentItemID">The content item id</param>
        /// <param name="contentUTF8">The content</param>
        void UpdateContentIndex(string documentID, string contentItemID, char[] contentUTF8);
        #endregion

        /// <summary>
        /// Removes orphaned records in RootThumbnail table, as by VerifyRepository with fix errors flag
        /// </summary>
        void ClearEmptyThumbnails();

        /// <summary>
        /// Clears empty full-text index entries for the current repository. It takes no arguments
        /// and returns nothing, so a caller cannot tell how many records were affected. It is
        /// declared next to ClearEmptyThumbnails and, like it, acts on the whole repository rather
        /// than on a single document or revision.
        /// </summary>
        void ClearEmptyFullTextIndex();

        /// <summary>
        /// Returns the metadata belonging to a Project
        /// </summary>
        Area GetProjectArea(int areaID);

        /// <summary>
        /// Looks up a project area by its project number rather than by its numeric area id.
        /// ImportProject writes projectNumber into the Number and DepartmentCode system properties,
        /// so a project imported without a number cannot be found this way. requestedPropertyNames
        /// lists extra properties to load on the returned Area. Unlike GetProjectArea, which takes
        /// only an id, this overload lets the caller choose which properties come back.
        /// </summary>
        Area GetProjectAreaByProjectNumber(string projectNumber, List<string> requestedPropertyNames);

        /// <summary>
        /// Returns every document reference for the item, page by page. Unlike
        /// GetDocumentReferences, it takes no filter, reference type list, direction or revision.
        /// itemID is a string here, while most import calls use int ids for areas, so the caller
        /// must pass the id in string form. pageIndex and pageSize select one page of the result.
        /// </summary>
        DocumentReferenceCollection GetAllDocumentReferences(string itemID, List<string> propertyNames, int pageIndex, int pageSize);

        /// <summary>
        /// This is the object tag counterpart of GetAllDocumentReferences and has the same shape.
        /// It takes the item id as a string, a list of extra property names, and a page index and
        /// size. It has no filter, type list or direction, so all object tag references of the item
        /// are returned page by page.
        /// </summary>
        ObjectTagReferenceCollection GetAllObjectTagReferences(string itemID, List<string> propertyNames, int pageIndex, int pageSize);

        /// <summary>
        /// Marks items that no longer exist in the external data source as IsJustDeleted = 1
        /// </summary>
        void MarkItemsAsDeletedFromSource(BusinessObjectCategory category, List<string> globalIDs, int sourceID);

        /// <summary>
        /// Returns a list of the GlobalIDs for all DocumentRoots or ObjectTagRoots for the specified ImportSource
        /// </summary>
        /// <param name="sourceID">ImportSource ID</param>
        /// <param name="onlyAutoDelete">if true, returns only records which are autodelete=1 in the database.   autodelete record are rare -- basically only projects which have been "recently deleted" from their external source, but havn't yet been finally deleted by the purgedeleteditems task.</param>
        /// <returns>List of GlobalIDs from external data source</returns>
        List<string> GetAllGlobalIDsForImportSource(BusinessObjectCategory category, int sourceID, bool onlyAutoDelete);

        /// <summary>
        /// Compares the given source item states with what is stored for import source sourceID and
        /// returns the ones that need importing again. taskProgress may be null, in which case no
        /// progress is reported. When progress is reported, it is meant to move within
        /// minPercentProgress..maxPercentProgress, which defaults to 0..100. For example, passing
        /// 40 and 60 lets this check fill the 40–60% part of a larger task's progress bar.
        /// progressMessage is optional text shown with that progress. sourceID is an int here,
        /// although ImportDocument and ImportObjectTag take the source id as a string.
        /// </summary>
        List<string> CheckUpdateRequiredForItem(int sourceID, List<FSObjectState> items, ITaskProgress taskProgress = null, int minPercentProgress = 0 , int maxPercentProgress = 100, string progressMessage = null);

        /// <summary>
        /// This is the project counterpart of CheckUpdateRequiredForItem. It takes the same source
        /// id and item state list and also returns the items that need updating. It has no progress
        /// parameters, so a caller that needs a progress range must track progress around this
        /// call.
        /// </summary>
        List<string> CheckUpdateRequiredForProjects(int sourceID, List<FSObjectState> items);

        /// <summary>
        /// Deletes all RootDocument, RootObjectTag records, documents, object tags, RevisionedItemProjects,
        /// RootSuperseding and associated Document / Object Tag records for which IsJustDeleted = 1
        /// </summary>
        void PurgeDeletedItems();

        /// <summary>
        /// Removes outdate document revisions that have been marked as outdate
        /// </summary>
        /// <param name="obsoleteRevisions">List of Outdated Revisions</param>
        void RemoveObsoleteDocumentRevisions(List<int> obsoleteRevisions);

        /// <summary>
        /// Removes outdate object tag revisions that have been marked as outdate
        /// </summary>
        /// <param name="obsoleteRevisions">List of Outdated Revisions</param>
        void RemoveObsoleteObjectTagRevisions(List<int> obsoleteRevisions);

        /// <summary>
        /// Deletes contents from the file storage for a revision
        /// </summary>
        /// <param name="revision">revision</param>
        void DeleteAllNativeContent(Document revision);

        /// <summary>
        /// Deletes folders from Explorer which no longer exist in source system
        /// </summary>
        /// <returns>
        /// Returns the number of folders which were purged
        /// </returns>
        int DeleteEmptyFoldersByGlobalId(List<string> globalFolderIds);

        /// <summary>
        /// Gets the list of global IDs of empty folders which have been marked as a ghost folder (empty in source system).
        /// Those folders need be deleted, unless they have been marked as sticky
        /// </summary>
        /// <returns>
        /// Returns a list of FolderWithID structures, with FolderID being the explorer ID and GlobalID being the source system ID of the folder to be
        /// proposed for deletion
        /// </returns>
        List<string> GetEmptyFolders();
    }
}
