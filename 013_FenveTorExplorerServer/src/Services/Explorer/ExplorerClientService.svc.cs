/*
 * Declares the WCF service contract that explorer clients use to read a repository. It covers
 * searching projects (returned as Area objects), documents and object tags; reading single
 * revisions, their histories, master copies and project copies; references, folders and distinct
 * property values; and content items streamed to a caller-supplied callback. Every member takes
 * the repository name as its first argument. Many operations come in pairs where the ForUser
 * variant adds an EnterpriseUser argument. Members without OperationContract stay part of the .NET
 * interface but are not exposed by the service endpoint.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Security;

namespace FenveTor.ExplorerServer.Services.Explorer
{
    /// <summary>
    /// The Name and Namespace here, not the interface name, identify the contract on the wire.
    /// Renaming the interface leaves existing clients working, but changing Name or Namespace
    /// changes the contract their proxies were generated against.
    /// </summary>
    [ServiceContract(Namespace = "http://fenvetor.example/enterpriseservices", Name = "CYDETORExplorerClientService")]
    public interface IExplorerClientService
    {
        [OperationContract]
        AreaCollection GetAllSecurityAreas(string repositoryName);

        /// <summary>
        /// The listing operations share one query shape: a scope ID, an Expression filter, a
        /// full-text key, the property names to return, a SortDefinition, paging values and a
        /// calculateRowCount flag. Parameter names belong to the WCF message body, so renaming one
        /// breaks existing clients even when the C# still compiles.
        /// </summary>
        [OperationContract]
        AreaCollection FindProjects(string repositoryName, string scopeID, Expression filter, string fullTextSearchKey, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        [OperationContract]
        Area FindProjectByNameOrNumber(string repositoryName, string projectName, string projectNumber);

        [OperationContract]
        string GetProjectNumberByName(string repositoryName, string projectName);

        [OperationContract]
        string GetProjectNumberByProjectID(string repositoryName, int projectID);

        [OperationContract]
        DocumentCollection FindDocuments(string repositoryName, string scopeID, Expression filter, string fullTextSearchKey, string collectionID, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        [OperationContract]
        ObjectTagCollection FindObjectTags(string repositoryName, string scopeID, Expression filter, string fullTextSearchKey, string collectionID, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Same query shape as FindProjects, with the user inserted right after repositoryName. The
        /// user's position differs across the ForUser operations: second here, last in
        /// GetDocumentRevisionForUser and GetDocumentReferencesForUser, and before the offset
        /// arguments in the stream writers. Check each signature rather than assuming one pattern.
        /// </summary>
        [OperationContract]
        AreaCollection FindProjectsForUser(string repositoryName, EnterpriseUser user, string scopeID, Expression filter, string fullTextSearchKey, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        [OperationContract]
        DocumentCollection FindDocumentsForUser(string repositoryName, EnterpriseUser user, string scopeID, Expression filter, string fullTextSearchKey, string collectionID, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        [OperationContract]
        ObjectTagCollection FindObjectTagsForUser(string repositoryName, EnterpriseUser user, string scopeID, Expression filter, string fullTextSearchKey, string collectionID, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Identifies the revision by document ID and revision ID strings. The overload below
        /// selects it by an Expression instead.
        /// </summary>
        [OperationContract]
        Document GetDocumentRevision(string repositoryName, string preconditionID, string documentID, string revisionID, List<string> propertyNames);

        [OperationContract]
        Document GetDocumentRevisionForUser(string repositoryName, string preconditionID, string documentID, string revisionID, List<string> propertyNames, EnterpriseUser user);

        [OperationContract]
        ObjectTag GetObjectTagRevision(string repositoryName, string preconditionID, string objectTagID, string revisionID, List<string> propertyNames);

        /// <summary>
        /// A project is read and returned as an Area, the same type FindProjects and
        /// GetAllSecurityAreas use. IsProject answers the yes/no question for an ID without loading
        /// properties.
        /// </summary>
        [OperationContract]
        Area GetProject(string repositoryName, string preconditionID, string id, List<string> propertyNames);

        [OperationContract]
        bool IsProject(string repositoryName, string id);

        /// <summary>
        /// These two checks take the same four identifiers as GetDocumentRevision but return only a
        /// bool.
        /// </summary>
        [OperationContract]
        bool DocumentRevisionExists(string repositoryName, string preconditionID, string documentID, string revisionID);

        [OperationContract]
        bool DocumentRevisionHasPdfRendition(string repositoryName, string preconditionID, string documentID, string revisionID);

        /// <summary>
        /// WCF requires operation names within one contract to be unique. This C# overload of
        /// GetDocumentRevision therefore needs its own Name. Without it, opening the service host
        /// fails with an InvalidOperationException.
        /// </summary>
        [OperationContract(Name = "GetDocumentRevisionByFilter")]
        Document GetDocumentRevision(string repositoryName, string preconditionID, Expression filter, List<string> propertyNames);

        /// <summary>
        /// History operations page their results but have no calculateRowCount flag, unlike the
        /// Find operations.
        /// </summary>
        [OperationContract]
        DocumentCollection GetDocumentRevisionHistory(string repositoryName, string scopeID, string itemID, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize);

        [OperationContract]
        ObjectTagCollection GetObjectTagRevisionHistory(string repositoryName, string scopeID, string itemID, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize);

        [OperationContract]
        Document GetDocumentMasterCopy(string repositoryName, string revisionID, List<string> propertyNames);

        [OperationContract]
        ObjectTag GetObjectTagMasterCopy(string repositoryName, string revisionID, List<string> propertyNames);

        [OperationContract]
        DocumentCollection GetDocumentProjectCopies(string repositoryName, string revisionID, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Uses start and limit where the document counterpart uses pageIndex and pageSize. Callers
        /// must send these names, since they are what the message carries.
        /// </summary>
        [OperationContract]
        ObjectTagCollection GetObjectTagProjectCopies(string repositoryName, string revisionID, List<string> propertyNames, SortDefinition sortDefinition, int start, int limit, bool calculateRowCount);

        [OperationContract]
        List<DocumentReferenceType> GetReferenceTypes(string repositoryName);

        /// <summary>
        /// Filters references by a list of reference types, a partsOnly flag and a
        /// ReferenceDirection. The object-tag counterpart uses ObjectTagReferenceType and has no
        /// partsOnly flag.
        /// </summary>
        [OperationContract]
        DocumentReferenceCollection GetDocumentReferences(string repositoryName, string scopeID, string documentID, string revisionID, List<DocumentReferenceType> referenceTypes, bool partsOnly, ReferenceDirection direction, Expression filter, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize);

        [OperationContract]
        DocumentReferenceCollection GetDocumentReferencesForUser(string repositoryName, string scopeID, string documentID, string revisionID, List<DocumentReferenceType> referenceTypes, bool partsOnly, ReferenceDirection direction, Expression filter, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, EnterpriseUser user);

        [OperationContract]
        ObjectTagReferenceCollection GetObjectTagReferences(string repositoryName, string scopeID, string objectTagID, string revisionID, List<ObjectTagReferenceType> referenceTypes, ReferenceDirection direction, Expression filter, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize);

        [OperationContract]
        DocumentCollection GetRelatedDocuments(string repositoryName, string scopeID, Expression filter, string revisionID, string fullTextSearchKey, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        [OperationContract]
        ObjectTagCollection GetRelatedObjectTags(string repositoryName, string scopeID, Expression filter, string revisionID, string fullTextSearchKey, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Returns the folder ID as a string, the same type GetSubFolders accepts as
        /// parentFolderID.
        /// </summary>
        [OperationContract]
        string GetRootFolderID(string repositoryName, string scopeID, string areaID);

        /// <summary>
        /// GetFolderHierarchy takes only a folder ID, while this listing also needs the scope and
        /// area IDs.
        /// </summary>
        [OperationContract]
        FolderCollection GetSubFolders(string repositoryName, string scopeID, string areaID, string parentFolderID, Expression filter, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        [OperationContract]
        List<Folder> GetFolderHierarchy(string repositoryName, string folderID);

        [OperationContract]
        List<Area> GetParentProjects(string repositoryName, string projectID);

        /// <summary>
        /// Distinct-value queries take a single propertyName and a plain SortOrder rather than a
        /// SortDefinition. The document and object-tag variants also take a collectionID.
        /// </summary>
        [OperationContract]
        PropertyValueCollection GetDistinctAreaPropertyValues(string repositoryName, string scopeID, Expression filter, string propertyName, SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount);

        [OperationContract]
        PropertyValueCollection GetDistinctDocumentPropertyValues(string repositoryName, string scopeID, Expression filter, string collectionID, string propertyName, SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount);

        [OperationContract]
        PropertyValueCollection GetDistinctObjectTagPropertyValues(string repositoryName, string scopeID, Expression filter, string collectionID, string propertyName, SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount);

        [OperationContract]
        List<ContentItem> GetDocumentRevisionAllContentItems(string repositoryName, string scopeID, string documentID, string revisionID);

        [OperationContract]
        List<ContentItem> GetDocumentRevisionAllContentItemsForUser(string repositoryName, string scopeID, string documentID, string revisionID, EnterpriseUser user);

        /// <summary>
        /// Four stream writers exist: two pick the content item by contentItemID and two by
        /// ContentType, and each has a ForUser variant. None returns the content itself. Data goes
        /// to the IContentStreamCallback argument over the range given by nStartOffset and nCount,
        /// and the bool is the only result.
        /// </summary>
        [OperationContract]
        bool WriteDocumentRevisionContentItemToStreamByContentID(string repositoryName, string scopeID, string documentID, string revisionID, string contentItemID, ContentDataType contentDataType, IContentStreamCallback callbackStream, int nStartOffset, int nCount);

        [OperationContract]
        bool WriteDocumentRevisionContentItemToStreamForUserByContentID(string repositoryName, string scopeID, string documentID, string revisionID, string contentItemID, ContentDataType contentDataType, IContentStreamCallback callbackStream, EnterpriseUser user, int nStartOffset, int nCount);

        /// <summary>
        /// Unlike the ID-based writers, this one locates the content item by ContentType together
        /// with ContentDataType.
        /// </summary>
        [OperationContract]
        bool WriteDocumentRevisionContentItemToStream(string repositoryName, string scopeID, string documentID, string revisionID, ContentType contentType, ContentDataType contentDataType, IContentStreamCallback callbackStream, int nStartOffset, int nCount);

        [OperationContract]
        bool WriteDocumentRevisionContentItemToStreamForUser(string repositoryName, string scopeID, string documentID, string revisionID, ContentType contentType, ContentDataType contentDataType, IContentStreamCallback callbackStream, EnterpriseUser user, int nStartOffset, int nCount);

        [OperationContract]
        List<ContentItem> GetDocumentRevisionHybridPartContentItems(string repositoryName, string scopeID, string documentID, string revisionID);

        [OperationContract]
        List<ContentItem> GetDocumentRevisionHybridPartContentItemsForUser(string repositoryName, string scopeID, string documentID, string revisionID, EnterpriseUser user);

        [OperationContract]
        ContentItem GetDocumentRevisionContentItem(string repositoryName, string scopeID, string documentID, string revisionID, ContentType contentType, ContentDataType contentDataType);

        [OperationContract]
        ContentItem GetDocumentRevisionContentItemForUser(string repositoryName, string scopeID, string documentID, string revisionID, ContentType contentType, ContentDataType contentDataType, EnterpriseUser user);

        [OperationContract]
        ImportSource GetImportSource(string repositoryName, string sourceName);

        [OperationContract]
        List<ImportSource> GetImportSources(string repositoryName);

        /// <summary>
        /// Returns nothing. The optional onItemProcessed default of null is applied by the C#
        /// compiler to callers that compile against this interface.
        /// </summary>
        [OperationContract]
        void UpdatePropertyValuesForRevisions(string repositoryName, BusinessObjectCategory category, List<string> revisionIDs, List<Property> values, Action<string> onItemProcessed = null);

        /// <summary>
        /// This member and the next four have no OperationContract, so WCF leaves them out of the
        /// service contract. Only code holding an implementation in-process can call them. Here the
        /// revision is a string revisionID, whereas CheckPermissionForUser takes an int revisionId.
        /// </summary>
        bool CheckPermission(string repositoryName, BusinessObjectCategory category, ItemPermission requiredPermision, string itemID, string revisionID);

        /// <summary>
        /// The user comes second and the revision is an int, unlike the string item and revision
        /// IDs in CheckPermission.
        /// </summary>
        bool CheckPermissionForUser(string repositoryName, EnterpriseUser user, BusinessObjectCategory category, ItemPermission requiredPermision, int revisionId);

        /// <summary>
        /// Takes no item or revision, only the repository and the required permission.
        /// </summary>
        bool CheckGlobalPermission(string repositoryName, ItemPermission requiredPermision);

        /// <summary>
        /// The two Audit overloads can share a name only because neither is an operation contract.
        /// Exposing both through WCF would require distinct Name values, as with
        /// GetDocumentRevisionByFilter.
        /// </summary>
        void Audit(string repositoryName, BusinessObjectCategory category, string itemID, string revisionID, AuditActionType actionType);

        /// <summary>
        /// The three string arguments default to null, so callers may pass any leading subset of
        /// them.
        /// </summary>
        void Audit(string repositoryName, AuditActionType actionType, string arg1 = null, string arg2 = null, string arg3 = null);

        /// <summary>
        /// Returns base-typed PageSchemaBase entries, selected by business object category, an ID
        /// and a type name.
        /// </summary>
        [OperationContract]
        List<PageSchemaBase> GetPropertyPageDefinitions(string repositoryName, FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category, string id, string typeName);
    }
}
