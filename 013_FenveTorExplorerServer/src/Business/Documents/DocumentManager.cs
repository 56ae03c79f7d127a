/*
 * Provides the explorer's document and folder reads and property writes by calling the DAO objects
 * inherited from BusinessManagerBase. Read methods open a data context without a transaction.
 * Property saves, content streaming and content-source changes each run inside a transaction.
 * GetDocument builds an item or revision filter and hands it to GetDocuments. The content readers
 * first resolve a revision from a document ID when one is missing, then pass the request to
 * GetRevisionContentInternal, which chooses between main-content and content-data streaming. The
 * reference lookup walks part references breadth-first and then merges in inbound references of
 * one named type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Business.Areas;
using FenveTor.ExplorerServer.Business.Configurations;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Business.Security;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Properties;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.ExplorerServer.Business.Documents
{
    /// <summary>
    /// The document manager is used to manager everything in the explorer related to documents and folders
    /// </summary>
    public class DocumentManager : BusinessManagerBase, IDocumentManager
    {
        #region Constructors

        /// <summary>
        /// The configuration manager supplies the reference types for the reference lookups, and
        /// the security manager recomputes security profiles after property saves. The DAO facade
        /// and the logger go to the base class, which provides the DAOs, the logger and the
        /// data-context and transaction helpers used throughout.
        /// </summary>
        public DocumentManager(
            IConfigurationManager configManager,
            IAreaManager areaManager,
            ISecurityManager securityManager,
            IDaoFacade daoFacade,
            ILogger logger)
            : base(daoFacade, logger)
        {
            _configurationManager = configManager;
            _areaManager = areaManager;
            _securityManager = securityManager;
        }

        #endregion

        #region Private and protected members

        private IConfigurationManager _configurationManager;
        private IAreaManager _areaManager;
        private ISecurityManager _securityManager;

        #endregion

        #region IDocumentManager Members

        /// <summary>
        /// These properties are virtual. GetDocumentReferences and SavePropertyValues go through
        /// them, so an override changes what those methods use. Other methods, such as
        /// GetDocumentDrawingReferencesAndParts, read the backing fields directly.
        /// </summary>
        public virtual IConfigurationManager ConfigurationManager
        {
            get { return _configurationManager; }
        }

        public virtual IAreaManager AreaManager
        {
            get { return _areaManager; }
        }

        public virtual ISecurityManager SecurityManager
        {
            get { return _securityManager; }
        }

        /// <summary>
        /// The DAO receives the negation of includeHistory. For example, passing false here sends
        /// true to SearchForDocumentsByFilter. The paging arguments and the row-count flag are
        /// passed through unchanged.
        /// </summary>
        public virtual DocumentCollection GetDocuments(Expression filter, bool includeHistory, string searchKey,
            List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount)
        {
            // This is a read operation; begin a Data Context, but do not begin a transaction
            using (BeginDataContextWithoutTx())
            {
                return DocumentDao.SearchForDocumentsByFilter(filter,
                                                              searchKey,
                                                              !includeHistory,
                                                              propertyNames,
                                                              sortDefinition,
                                                              pageIndex,
                                                              pageSize,
                                                              calculateRowCount);
            }
        }

        /// <summary>
        /// With no revisionID, the search is ItemID = itemID AND IsLatestRevision = true. With a
        /// revisionID, only RevisionID is matched and itemID plays no part. The caller's filter is
        /// ANDed on, history is included so an older revision can still be found, and the search
        /// asks for page 0 with size -1 and no row count.
        /// </summary>
        public virtual Document GetDocument(Expression filter, int itemID, string revisionID, List<string> propertyNames)
        {
            // Construct the search expression

            Expression expr = null;

            if (String.IsNullOrEmpty(revisionID))
            {
                expr = Expression.Equal(Expression.Parameter(DtoProperty.ItemID), Expression.Constant(itemID));
                expr = Expression.And(expr, Expression.Equal(Expression.Parameter(DtoProperty.IsLatestRevision), Expression.Constant(true)));
            }
            else
                expr = Expression.Equal(Expression.Parameter(DtoProperty.RevisionID), Expression.Constant(revisionID));

            if (filter != null)
                expr = Expression.And(expr, filter);

            // Call the search method
            DocumentCollection documents = GetDocuments(expr, true, string.Empty, propertyNames, null, 0, -1, false);
            // A result is returned only when exactly one document matches. Zero matches give null,
            // and so do several matches, for example two rows both flagged as the latest revision
            // of one item.
            if (documents != null && documents.Items.Count == 1)
                return documents.Items[0];
            else
                return null;
        }

        public virtual Document GetDocumentMasterCopy(Expression filter, String revisionID, List<string> propertyNames)
        {
            // This is a read operation; begin a Data Context, but do not begin a transaction
            using (BeginDataContextWithoutTx())
            {
                return DocumentDao.GetMasterCopy(revisionID, filter, propertyNames);
            }
        }

        public DocumentCollection GetDocumentProjectCopies(Expression filter, string revisionID, List<string> propertyNames,
            SortDefinition sortDefinition,
            int pageIndex, int pageSize, bool calculateRowCount)
        {
            // This is a read operation; begin a Data Context, but do not begin a transaction
            using (BeginDataContextWithoutTx())
            {
                return DocumentDao.GetProjectCopies(revisionID, filter, propertyNames, sortDefinition, pageIndex, pageSize, calculateRowCount);
            }
        }

        /// <summary>
        /// Begins with every part reference of the document in both directions, for any revision
        /// and with no paging limit. When recursParts is set, it follows part references
        /// transitively. Finally it adds inbound InvIDWRef references for the given revision whose
        /// document is not already listed.
        /// </summary>
        public DocumentReferenceCollection GetDocumentDrawingReferencesAndParts(Expression filter,
                                                                                string documentID, string revisionID,
                                                                                List<string> propertyNames, bool recursParts)
        {
            List<DocumentReferenceType> refTypes = _configurationManager.GetAllDocumentReferenceTypes();

            // Get all referenced documents
            DocumentReferenceCollection documents =
                GetDocumentReferences(filter, documentID, String.Empty, null, true, ReferenceDirection.Both, propertyNames, null, 0, -1);

            if (recursParts)
            {
                // Recursively add any parts pointed to by these documents

                Dictionary<int, bool> childDocuments = new Dictionary<int, bool>();
                // childDocuments maps a document ID to whether its references have been fetched.
                // The starting document is seeded as fetched, so a reference back to it is never
                // expanded or added again. documentID must parse as an int, otherwise Int32.Parse
                // throws.
                childDocuments.Add(Int32.Parse(documentID), true);

                List<int> docsToParse = new List<int>();
                // The direct references are already in documents. This pass only records their IDs
                // as unexpanded and queues them for the first round.
                foreach (DocumentReference docRef in documents.Items)
                {
                    int childDocId = Int32.Parse(docRef.Document.ID);
                    if (!childDocuments.ContainsKey(childDocId))
                        childDocuments.Add(childDocId, false);

                    docsToParse.Add(childDocId);
                }

                // This is a breadth-first walk. Each round fetches the part references of every
                // queued ID, appends references to IDs not seen before, and marks the queued ID as
                // fetched. The next queue is every ID still marked false, so the loop ends once a
                // round finds nothing new, and cycles stop. Example: A refers to B, and B refers
                // to C and A. Round one expands B and adds C. Round two expands C, finds nothing
                // new, and the queue empties.
                while (docsToParse.Count > 0)
                {
                    foreach (int childDocId in docsToParse)
                    {
                        foreach (DocumentReference docRef in GetDocumentReferences(filter, childDocId.ToString(), String.Empty, null, true, ReferenceDirection.Both, propertyNames, null, 0, -1).Items)
                        {
                            int childChildDocId = Int32.Parse(docRef.Document.ID);
                            if (!childDocuments.ContainsKey(childChildDocId))
                            {
                                // A reference is appended only for a document ID seen for the
                                // first time. Each newly reached document therefore appears once,
                                // through the first reference that led to it.
                                documents.Items.Add(docRef);
                                childDocuments.Add(childChildDocId, false);
                            }
                        }

                        childDocuments[childDocId] = true;
                    }

                    // The queue is rebuilt only after the foreach has finished, because changing a
                    // List while it is being enumerated throws.
                    docsToParse.Clear();
                    docsToParse.AddRange(from p in childDocuments where !p.Value select p.Key);
                }
            }

            // Reference types are matched by the name InvIDWRef, ignoring case. If no such type is
            // configured, this step is skipped.
            List<DocumentReferenceType> invRefTypes = refTypes.Where(p => p.Name.Equals("InvIDWRef", StringComparison.OrdinalIgnoreCase)).ToList();
            if (invRefTypes.Count > 0)
            {
                // Unlike the walk above, this query uses the revisionID, keeps the named types
                // without filtering to parts, looks only at inbound references, and uses
                // Int32.MaxValue as the page size. A reference is added only if no existing entry
                // has the same document ID.
                foreach (var dref in GetDocumentReferences(filter, documentID, revisionID, invRefTypes, false, ReferenceDirection.In, propertyNames, null, 0, Int32.MaxValue).Items)
                {
                    if (!documents.Items.Any(p => p.Document.ID == dref.Document.ID))
                        documents.Items.Add(dref);
                }
            }

            return documents;
        }

        public DocumentReferenceCollection GetDocumentReferences(Expression filter,
                                                            string documentID, string revisionID,
                                                            List<DocumentReferenceType> referenceTypes, bool partsOnly,
                                                            ReferenceDirection direction,
                                                            List<string> propertyNames,
                                                            SortDefinition sortDefinition,
                                                            int pageIndex, int pageSize)
        {
            // This is a read operation; begin a Data Context, but do not begin a transaction
            using (BeginDataContextWithoutTx())
            {
                List<DocumentReferenceType> refTypes = null;
                // How the reference types are chosen: with null types and partsOnly, every
                // configured part type is used. With null types and no partsOnly, null is passed
                // on. With given types, they are kept as they are, or narrowed to parts when
                // partsOnly is set. A list that filters down to empty is still passed on as an
                // empty list.
                if (referenceTypes == null)
                    if (partsOnly)
                        refTypes = ConfigurationManager.GetAllDocumentReferenceTypes().Where(p => p.IsPart).ToList();
                    else
                        refTypes = null;
                else if (partsOnly)
                    refTypes = referenceTypes.Where(p => p.IsPart).ToList();
                else
                    refTypes = referenceTypes;

                return DocumentDao.GetReferencedDocumentRevisions(documentID, revisionID, refTypes, direction, filter, propertyNames, sortDefinition, pageIndex, pageSize, true);
            }
        }

        public Document GetDocumentRevision(string documentID, string revisionID, Expression filter, List<string> propertyNames)
        {
            using (BeginDataContextWithoutTx())
            {
                return DocumentDao.GetDocumentRevision(documentID, revisionID, filter, propertyNames);
            }
        }

        public virtual PropertyValueCollection GetDistinctDocumentPropertyValues(Expression filter,
                                                                                 PropertyDefinition property,
                                                                                 SortOrder sortOrder,
                                                                                 int pageIndex,
                                                                                 int pageSize,
                                                                                 bool calculateRowCount)
        {
            using (BeginDataContextWithoutTx())
            {
                return DocumentDao.GetDistinctPropertyValues(filter, property, false, sortOrder, pageIndex, pageSize, calculateRowCount);
            }
        }

        /// <summary>
        /// All IDs share one transaction. For each document, the values are saved against the
        /// property definitions, then the full-text index and the security profile are refreshed,
        /// the callback receives the ID, and an audit entry is appended. The audit trail is
        /// committed just before txn.Commit, and if any document throws, neither commit is reached.
        /// </summary>
        public virtual void SavePropertyValues(List<int> documentIDs,
                                               List<Property> values, Action<string> onItemProcessed = null)
        {
            using (DbWrappedTransactionBase txn = BeginTransaction())
            {
                foreach (int id in documentIDs)
                {
                    // The property definitions are loaded again for every document in the list,
                    // not once before the loop.
                    DbPropertyDefinitionCollection allProps = ApplicationConfigurationDao.GetDocumentPropertyDefinitions();
                    DocumentDao.SavePropertyValues(id, values, allProps);

                    // Update the full text index
                    DocumentDao.UpdatePropertyFTI(id.ToString());

                    // Update the security profile ID for this document based on the new property value
                    SecurityManager.UpdateSecProfileIDForItem(BusinessObjectCategory.Document, id, false);

                    // Write the audit trail for this item
                    if (onItemProcessed != null) onItemProcessed.Invoke(id.ToString());

                    AuditTrailAppendObject(BusinessObjectCategory.Document, id, FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail.AuditActionType.DocumentPropertyValueChanged);
                }

                AuditTrailCommit();
                txn.Commit();
            }
        }

        public Folder GetFolder(string folderID)
        {
            Folder folder = null;
            using (BeginDataContextWithoutTx())
            {
                folder = DocumentDao.GetFolder(folderID);
            }
            return folder;
        }

        public FolderCollection GetSubFolders(string parentFolderID, Expression filter, SortDefinition sortDefinition,
            int pageIndex, int pageSize, bool calculateRowCount)
        {
            using (BeginDataContextWithoutTx())
            {
                return DocumentDao.GetFolders(parentFolderID, filter, sortDefinition, pageIndex, pageSize, calculateRowCount);
            }
        }

        /// <summary>
        /// Called by GetFullDocumentPath. It opens its own data context for the folder-path lookup.
        /// </summary>
        private string GetFolderPath(string folderID)
        {
            using (BeginDataContextWithoutTx())
            {
                return DocumentDao.GetFolderPath(folderID);
            }
        }

        /// <summary>
        /// Gets the full path to the document
        /// </summary>
        /// <returns>A path like \Area\Folder\Document.dwg</returns>
        public string GetFullDocumentPath(Document document)
        {
            // Example: a folder path of /Area/Folder/ and the name Doc.dwg give
            // \Area\Folder\Doc.dwg. Slashes become backslashes, trailing backslashes are trimmed,
            // and one separator is added. With no parent folder, or a path that trims to empty
            // such as /, the result is just the document name. A leading backslash is kept.
            string folderPath = string.Empty;
            if (!String.IsNullOrEmpty(document.ParentFolderID))
            { // Doc is not allocated to an area that is not allocated to a folder. Need to build path starting from root?
                folderPath = GetFolderPath(document.ParentFolderID);
            }

            folderPath = folderPath.Replace("/", "\\");
            folderPath = folderPath.TrimEnd('\\');
            if (string.IsNullOrEmpty(folderPath))
            {
                folderPath = string.Format("{0}", document.Name);
            }
            else
            {
                folderPath = string.Format("{0}\\{1}", folderPath, document.Name);
            }

            return folderPath;
        }

        public List<Folder> GetFolderHierarchy(string folderID)
        {
            using (BeginDataContextWithoutTx())
            {
                return DocumentDao.GetFolderHierarchy(folderID);
            }
        }

        /// <summary>
        /// areaID must be an integer string, otherwise int.Parse throws before the DAO is called.
        /// </summary>
        public List<Area> GetParentProjects(string areaID)
        {
            using (BeginDataContextWithoutTx())
            {
                return AreaDao.GetParentProjects(int.Parse(areaID));
            }
        }

        /// <summary>
        /// A missing revision is resolved to the latest revision through GetDocument, so documentID
        /// must then parse as an int. False is returned unless exactly one latest revision matches.
        /// The content item is then chosen by contentType, with no item ID.
        /// </summary>
        public bool GetDocumentRevisionContentByContentType(string documentID, string revisionID,
                                                            ContentType contentType, ContentDataType contentDataType,
                                                            IContentStreamCallback callbackStream,
                                                            int nStartOffset, int nCount)
        {
            // If revisionID is blank, assume we got a documentID, so we'll go and get the revisionID to use.
            if (string.IsNullOrEmpty(revisionID))
            {
                Document document = GetDocument(null, Int32.Parse(documentID), String.Empty, null);
                if (document == null) return false;
                revisionID = document.RevisionID;
            }

            return GetRevisionContentInternal(revisionID, String.Empty, contentType, contentDataType, callbackStream, nStartOffset, nCount);
        }

        /// <summary>
        /// The revision is looked up only when documentID is also given. If both IDs are empty, the
        /// empty revisionID reaches GetRevisionContentInternal as it is. The content type passed is
        /// 0, which GetRevisionContentInternal uses only when contentItemID is empty.
        /// </summary>
        public bool GetDocumentRevisionContentByContentID(string documentID, string revisionID,
                                                          string contentItemID, ContentDataType contentDataType,
                                                          IContentStreamCallback callbackStream,
                                                          int nStartOffset, int nCount)
        {
            // If revisionID is blank, assume we got a documentID, so we'll go and get the revisionID to use.
            if (string.IsNullOrEmpty(revisionID) && !String.IsNullOrEmpty(documentID))
            {
                Document document = GetDocument(null, Int32.Parse(documentID), String.Empty, null);
                if (document == null) return false;
                revisionID = document.RevisionID;
            }

            return GetRevisionContentInternal(revisionID, contentItemID, 0, contentDataType, callbackStream, nStartOffset, nCount);
        }

        public bool GetContentByID(int contentItemId,
            ContentDataType contentDataType, IContentStreamCallback callbackStream,
            int nStartOffset, int nCount)
        {
            // The revision is null here, so the content item is found by its ID alone through
            // GetContentItem.
            return GetRevisionContentInternal(null, contentItemId.ToString(), 0, contentDataType, callbackStream, nStartOffset, nCount);
        }

        public List<ContentItem> GetDocumentRevisionHybridPartContentItems(String documentID, String revisionID)
        {
            using (BeginDataContextWithoutTx())
            {
                // Of all the revision's content items, only those that are both production models
                // and primary files are kept.
                return ContentDao.
                    GetContentItemsForRevision(documentID, revisionID).
                    Where(p => p.ContentType == ContentType.ProductionModel && p.ContentDataType == ContentDataType.PrimaryFile).
                    ToList();
            }
        }

        public ContentItem GetDocumentRevisionContentItem(string documentID, string revisionID, ContentType contentType, ContentDataType contentDataType)
        {
            using (BeginDataContextWithoutTx())
            {
                // For PrimaryFile, or when the revision has no item of this content type, that
                // item is returned as found, possibly null. For other data types, the data record
                // for the item replaces it.
                ContentItem contentItem = ContentDao.GetContentItemForRevision(revisionID, contentType, String.Empty);
                if (contentDataType != ContentDataType.PrimaryFile && contentItem != null)
                {
                    ContentItem result = ContentDao.GetContentItemData(contentItem.ID, contentDataType);
                    // For import meta files and visualisation metadata, Size is recomputed from
                    // the content location named by the parent item. A missing data record stays
                    // null.
                    if (contentDataType == ContentDataType.ImportMetaFile || contentDataType == ContentDataType.VisualisationMetaData)
                    { // Update size to appropriate size
                        if (result != null)
                        {
                            ContentLocation contentLocation = ImportDao.GetContentLocation(contentItem.LocationName);
                            result.Size = ContentDao.GetContentItemDataSize(result, contentDataType, contentLocation);
                        }
                    }

                    return result;
                }
                else return contentItem;
            }
        }

        /// <summary>
        /// A non-empty contentItemID selects the item directly, with revisionID passed along.
        /// Otherwise, the revision's item of contentType is used. A missing item is logged as an
        /// error and returns false. Exceptions thrown during this lookup are outside the try block
        /// and are not caught here.
        /// </summary>
        private bool GetRevisionContentInternal(string revisionID, string contentItemID,
                                                ContentType contentType, ContentDataType contentDataType,
                                                IContentStreamCallback callbackStream,
                                                int nStartOffset, int nCount)
        {
            // NB: We prefer to get the streams inside a transaction because we want to be sure that the stream definition does
            // not change while we are copying streams, particularly because when you have a mix of stored and streamed content, it can get complicated
            using (BeginTransaction())
            {
                ContentItem contentItem = null;

                if (string.IsNullOrEmpty(contentItemID))
                {
                    contentItem = ContentDao.GetContentItemForRevision(revisionID, contentType, string.Empty);
                }
                else
                {
                    contentItem = ContentDao.GetContentItem(contentItemID, revisionID);
                }

                if (contentItem == null)
                {
                    Logger.WriteLog(
                        string.Format(Properties.ExplorerServer.ERR_ContentNotFound + ": {0}", revisionID),
                        LogCategory.Error, LogPriority.Normal);
                    return false;
                }

                try
                {
                    // Primary files are streamed whole from the item's content location, so
                    // nStartOffset and nCount apply only to the other data types.
                    if (contentDataType == ContentDataType.PrimaryFile)
                    {
                        // Get the MainContent stream from an ICustomFilter object
                        ContentLocation contentLocation = ImportDao.GetContentLocation(contentItem.LocationName);
                        return ContentDao.WriteDocumentMainContentIntoStream(contentItem.ID, contentLocation, callbackStream);
                    }
                    else
                    {
                        DbContentDataItem item = ContentDao.GetContentDataItem(contentItem.ID, contentDataType);
                        if (item == null)
                        {
                            return false;
                        }

                        // Example: a record with Size 0 but with both RelativeStreamPath and
                        // LocationName set still streams. A record with Size 0 and either of those
                        // missing returns false without writing anything to the callback.
                        var hasRelativeStreamFileName = !String.IsNullOrEmpty(item.RelativeStreamPath) && !String.IsNullOrEmpty(item.LocationName);
                        ContentLocation contentLocation = ImportDao.GetContentLocation(item.LocationName);

                        // Nothing, no go...
                        if (item.Size <= 0 && !hasRelativeStreamFileName) return false;
            
                        return ContentDao.WriteDocumentContentDataIntoStream(item, contentLocation,
                                                                 callbackStream, nStartOffset, nCount);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions while streaming are logged with high priority and turned into
                    // false. The message includes revisionID, which can be null or empty in
                    // lookups by item ID.
                    Logger.WriteLog(
                        string.Format(Properties.ExplorerServer.ERR_ContentNotFound + ": {0}. {1}", revisionID, ex.Message),
                        LogCategory.Error, LogPriority.High);
                    return false;
                }
            }
        }

        public List<ContentItem> GetAllContentItems(String documentID, String revisionID)
        {
            using (BeginDataContextWithoutTx())
            {
                return ContentDao.GetContentItemsForRevision(documentID, revisionID);
            }
        }

        public List<int> GetDocumentContentItemsWithStreamPath(bool excludeItemsUsingDatabaseContent, bool excludeItemsUsingTheMeridianStream)
        {
            using (BeginDataContextWithoutTx())
            {
                return ContentDao.GetDocumentContentItemsWithStreamPath(excludeItemsUsingDatabaseContent, excludeItemsUsingTheMeridianStream);
            }
        }

        /// <summary>
        /// In one transaction, finds the item's import source and its content location, then lets
        /// the DAO switch the item's content source according to the stream flag. The result maps
        /// content data types to messages. With no import source, the early return gives a single
        /// PrimaryFile message and the transaction is not committed.
        /// </summary>
        public Dictionary<ContentDataType, string> UpdateExistingContentItem_ChangeContentItemSource(int contentItemId, bool useMeridianStreams)
        {
            Dictionary<ContentDataType, string> result;

            using (DbWrappedTransactionBase transaction = BeginTransaction())
            {
                int importSourceId = ContentDao.GetImportSourceIdFromContentItem(contentItemId);

                DbImportSource importSource = ImportDao.GetImportSource(importSourceId);
                if (importSource == null)
                    return new Dictionary<ContentDataType, string> { { ContentDataType.PrimaryFile, string.Format("No import source for item {0}", contentItemId) } };

                ContentLocation contentLocation = ImportDao.GetContentLocation(importSource.Name);

                result = ContentDao.UpdateExistingContentItem_ChangeContentItemSource(contentLocation, contentItemId, useMeridianStreams);

                transaction.Commit();
            }

            return result;
        }

        #endregion
    }
}
