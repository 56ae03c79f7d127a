/*
 * Manages static collections and packages: creating, editing, deleting and changing the state of a
 * list, adding and removing documents and object tags, and writing an audit record for each
 * change. Each public method loads the list through ProcessingListDao with the caller's user and
 * group IDs, and treats a null result as "not visible" by returning quietly. Writes run inside a
 * transaction opened by BeginTransaction and take effect only when Commit is reached, so an early
 * return or a throw leaves that transaction uncommitted. Adding documents to a package first maps
 * each document to its project copy (CreateMasterProjectCopyMap) and stores the copies, not the
 * documents passed in. Audit helpers append records and then commit the audit trail themselves.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.ExplorerServer.Business.Configurations;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Business.Documents;
using FenveTor.ExplorerServer.Business.ObjectTags;
using FenveTor.ExplorerServer.Business.Security;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.ExplorerServer.Properties;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Business.ProcessingLists
{
    public class CollectionsManager : BusinessManagerBase, ICollectionsManager
    {
        #region Ctor

        /// <summary>
        /// Used to load drawing references when documents are added, and to build document paths
        /// for audit records.
        /// </summary>
        private IDocumentManager _documentManager;

        public CollectionsManager(
            IUserManagementManager userManager,
            IDocumentManager documentManager,
            IObjectTagManager objectTagManager,
            IConfigurationManager configurationManager,
            IDaoFacade daoFacade, ILogger logger)
            : base(daoFacade, logger)
        {
            // Only the document manager and the base-class DAO facade and logger are kept; the
            // other constructor arguments are not stored.
            _documentManager = documentManager;
        }

        #endregion

        #region PackageManager members

        /// <summary>
        /// Add revisioned items
        /// </summary>
        public virtual List<RevisionedItemBase> AddDocumentsToCollection(int collectionID, List<RevisionedItemBase> revisions, int currentUserID, List<int> currentUsersGroupIDs, bool includeDrawingReferences, string options, out List<RevisionedItemBase> outOfScope)
        {
            // The out list must be assigned before any return; it is filled only on the package
            // path below.
            outOfScope = new List<RevisionedItemBase>();
            // Returns the caller's own (empty) list, not a new one.
            if (revisions.Count == 0) return revisions;
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                // The lookup is filtered by user and groups, so a list the caller cannot see
                // returns null here and the method returns an empty list without writing anything.
                DbProcessingList collection = this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, currentUsersGroupIDs);
                if (collection == null) return new List<RevisionedItemBase>();

                /*
                 * Add drawing form references
                 */
                var propNames = new List<string>()
                        {
                            SystemProperty.ObjId.ToString(),
                            SystemProperty.CurVerNum.ToString(),
                            SystemProperty.ImportSourceId.ToString()
                        };

                // Referenced drawings and parts are appended to the caller's list in place, so the
                // caller's list object grows as well.
                if (includeDrawingReferences)
                {
                    List<RevisionedItemBase> refDocs = new List<RevisionedItemBase>();
                    revisions.Where(p => p != null).ToList().ForEach(d =>
                    {
                        // The same property names are requested here as for project-copy lookups,
                        // so object ID, version number and import source are available on the
                        // referenced documents.
                        var refs = _documentManager.GetDocumentDrawingReferencesAndParts(null, d.ID, null, propNames, true);
                        refDocs.AddRange(refs.Items.Select(p => p.Document));
                    });

                    //Add reference if not exists
                    refDocs.ForEach(p =>
                    {
                        // Deduplicates by ID against the growing list, so a drawing referenced by
                        // two documents, or one already passed in, is added only once.
                        if (revisions.Any(d => d.ID.Equals(p.ID)) == false) //If already not exist
                            revisions.Add(p);
                    });
                }

                /*
                 * if switching from PROCESSING to PACKAGE -> RELEASED or CUSTODIAL (and project id related)
                 * the syncronization with master project is always performed                
                 */
                if (collection.Type == StaticCollectionType.Package)
                {
                    // For packages the stored items are project copies, not the documents passed
                    // in; outRmIDs receives master IDs to remove so a copy replaces its master in
                    // the package.
                    List<CollectionsManager.RiPair> entries = CreateMasterProjectCopyMap(revisions, propNames, collection, out List<int> outRmIDs);

                    // Documents that produced no pair (their import source differs from the
                    // package project's) become out of scope. This runs before deduplication and
                    // the existence check, so documents dropped later for those reasons are not
                    // reported here.
                    outOfScope = revisions.Except(entries.Select(p => p.master)).ToList();
                    // Pairs are equal when their copy IDs match, so two documents resolving to the
                    // same copy keep only the first pair.
                    entries = entries.Distinct(new RiPairComparer()).ToList();

                    var fr = entries.Select(p => int.Parse(p.copy.ID)).ToList();
                    // Copies already in the package are filtered out; for example copies 10, 11
                    // and 12 with 11 present leave 10 and 12.
                    var er = ProcessingListDao.CheckDocumentsExistancesByItemID(collectionID, fr);
                    entries = entries.Where(p => er.Contains(int.Parse(p.copy.ID)) == false).ToList();
                    // When nothing new remains the method returns before the open-state check, so
                    // re-adding existing items to a closed package does not throw.
                    if (entries.Count == 0)
                        return new List<RevisionedItemBase>();

                    // Thrown after the existence check but before any write, so a non-open package
                    // is never changed.
                    ThrowIfNotInOpenState(collection);

                    if (outRmIDs != null)
                    {
                        // Masters of the found copies are removed before the copies are added;
                        // both writes share this transaction.
                        this.ProcessingListDao.RemoveDocumentsFromProcessingList(collectionID, outRmIDs);
                    }

                    // The audit records and the stored IDs come from the copies, while the return
                    // value below lists the masters.
                    var cc = entries.Select(c => c.copy).ToList();
                    List<int> ci = cc.Select(c => int.Parse(c.ID)).ToList();

                    this.ProcessingListDao.AddDocumentsToProcessingList(collectionID, ci, options);

                    this.WriteAuditLog_AddRemoveItems(collection, cc, BusinessObjectCategory.Document, true);
                    tx.Commit();

                    // Callers get back the documents they passed in (plus any added references)
                    // whose copies were actually added.
                    revisions = entries.Select(p => p.master).ToList();
                }
                else
                {
                    //Check existing

                    var items = revisions.Select(p => int.Parse(p.ID)).ToList();
                    // IDs are string values parsed as integers; a non-numeric ID makes int.Parse
                    // throw.
                    var existing = this.ProcessingListDao.CheckDocumentsExistancesByItemID(collectionID, items);
                    revisions = revisions.Where(d => existing.Contains(int.Parse(d.ID)) == false).ToList();
                    if (revisions.Count == 0) return revisions;

                    ThrowIfNotInOpenState(collection);

                    // Plain collections store the documents themselves and always get an empty
                    // options string; the options argument is used only for packages.
                    this.ProcessingListDao.AddDocumentsToProcessingList(collectionID, revisions.Select(p => int.Parse(p.ID)).ToList(), "");

                    this.WriteAuditLog_AddRemoveItems(collection, revisions, BusinessObjectCategory.Document, true);

                    tx.Commit();
                }
            }
            return revisions;
        }

        /// <summary>
        /// Pairs each document with the item to store in a package. Sync mode applies when the
        /// package has a project other than the security-area root; otherwise both project IDs
        /// collapse to the root and only documents whose area is the root are kept, each paired
        /// with itself. retRemoveDs is always assigned a list, which may be empty.
        /// </summary>
        private List<RiPair> CreateMasterProjectCopyMap(List<RevisionedItemBase> docs, List<string> propertyNames, DbProcessingList list, out List<int> retRemoveDs)
        {
            int securityAreaRootID = AreaDao.GetSecurityAreaRootID();
            int packageProjectId = list.ProjectID;
            int masterProjectId = -1;
            // A project ID of 0 or less, or the root itself, means the package has no related
            // project.
            bool syncronizeProjectChanges = (packageProjectId > 0 && packageProjectId != securityAreaRootID);
            int importSourceId = -1;

            if (syncronizeProjectChanges)
            {
                Area packageProjectArea = AreaDao.GetAreaOrProjectByID(packageProjectId, new List<string>() { SystemProperty.ImportSourceId.ToString() });
                // Documents count as belonging to this package only when their own import source
                // matches this value (checked per document below).
                importSourceId = packageProjectArea.GetPropertyValueInt32(SystemProperty.ImportSourceId);

                // A negative master ID means no master project was found, so the security-area
                // root serves as master.
                masterProjectId = AreaDao.GetMasterProjectID(packageProjectId);
                if (masterProjectId < 0)
                    masterProjectId = securityAreaRootID;
            }
            else
            {
                packageProjectId = securityAreaRootID;
                masterProjectId = securityAreaRootID;
            }

            //Default export job settings
            JobExportToProjectSettings settings = null;
            if (!String.IsNullOrEmpty(list.JobName))
            {
                // Settings come from the publish job named on the package; a missing or unnamed
                // job falls back to the defaults below.
                var publishJob = PersistanceHelper.GetDao<DbPublishDao>().GetByName(list.JobName, false);
                if (publishJob != null)
                    settings = publishJob.JobExportToProjectSettings;
            }

            if (settings == null)
            {
                // The default asks for the current project's copy exactly when the package has a
                // related project.
                settings = new JobExportToProjectSettings()
                {
                    CurrentProjectCopy = syncronizeProjectChanges
                };
            }

            // Copy settings need a related project, so a job asking for copies on a package
            // without one fails the whole add operation.
            if (settings.CurrentProjectCopy || settings.CreateProjectCopy)
            {
                if (!syncronizeProjectChanges)
                {
                    throw new Exception("This operation requires related project for '" + list.Name + "' package");
                }
            }
            else if (syncronizeProjectChanges)
            {
                // With a related project and neither flag set, the current-project copy is forced
                // on. The non-CurrentProjectCopy branch below is therefore reached only when
                // CreateProjectCopy alone is set.
                settings.CurrentProjectCopy = true; //Default setting
            }


            List<RiPair> docMap = new List<RiPair>();
            List<int> removeIDs = new List<int>();

            if (syncronizeProjectChanges)
            {
                docMap.AddRange(
                        docs.Select(d =>
                        {
                            int docAreaID = int.Parse(d.AreaID);
                            RevisionedItemBase c = null;
                            if (settings.CurrentProjectCopy)
                            {
                                // A document already in the package project is its own copy;
                                // otherwise its copy in that project is looked up and may be null.
                                c = (docAreaID == packageProjectId) ? d : DocumentDao.FindProjectCopy(d.ID, packageProjectId, propertyNames);
                                
                                // With CreateProjectCopy also set, a missing package-project copy
                                // falls back to the master project (the document itself if it
                                // already lives there).
                                if (c == null && settings.CreateProjectCopy)
                                    c = (docAreaID == masterProjectId) ? d : DocumentDao.FindProjectCopy(d.ID, masterProjectId, propertyNames);
                            }
                            else
                            {
                                c = (docAreaID == masterProjectId) ? d : DocumentDao.FindProjectCopy(d.ID, masterProjectId, propertyNames);
                            }
                            // Worked case: package import source 7; a document with import source
                            // 7 and a copy found adds the copy's master IDs to removeIDs; with no
                            // copy the document pairs with itself; a document with import source 9
                            // yields null and is dropped by the Where filter.
                            if (importSourceId == d.GetPropertyValueInt32(SystemProperty.ImportSourceId))
                            {
                                //This section must be first
                                if (c != null)
                                {
                                    // Union keeps removeIDs free of duplicates when several copies
                                    // share master IDs.
                                    removeIDs = removeIDs.Union(DocumentDao.GetMasterIDs(c.ID)).ToList();
                                }
                                else
                                {
                                    c = d;
                                }

                                return new RiPair() { master = d, copy = c };
                            }
                            return null;
                        }
                    ).Where(p=> p!=null)
                );

            }
            else
            {
                docMap.AddRange(
                        docs.Where(d => int.Parse(d.AreaID) == masterProjectId).Select(d => new RiPair() { master = d, copy = d })
                    );
            }

            retRemoveDs = removeIDs;

            return docMap;

        }

        /// <summary>
        /// Only the Open status allows content changes; any other status throws with the list
        /// description and status in the message.
        /// </summary>
        private static void ThrowIfNotInOpenState(DbProcessingList list)
        {
            if (list.Status != StaticCollectionStatus.Open)
            {
                throw new Exception(string.Format("Cannot modify collection '{0}' (State = {1})", list.Description, list.Status.ToString()));
            }
        }


        /// <summary>
        /// Add object tags
        /// </summary>
        public virtual List<RevisionedItemBase> AddObjectTagToCollection(int collectionID, List<RevisionedItemBase> revisions, int currentUserID, List<int> currentUsersGroupIDs, string options)
        {
            // Object tags are stored directly, with no project-copy mapping and no drawing
            // references.
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                var items = revisions.Select(p => int.Parse(p.ID)).ToList();
                // The existence check runs before the empty-list return and before the collection
                // lookup.
                var existing = this.ProcessingListDao.CheckObjectTagsExistancesByItemID(collectionID, items);

                if (revisions.Count == 0) return revisions;
                DbProcessingList collection = this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, currentUsersGroupIDs);
                // When the collection is not visible, the input list is returned unfiltered and
                // nothing is written or committed.
                if (collection != null)
                {
                    revisions = revisions.Where(d => existing.Contains(int.Parse(d.ID)) == false).ToList();
                    if (revisions.Count == 0) return revisions;
                    ThrowIfNotInOpenState(collection);

                    // Like plain collections, tags always get an empty options string; the options
                    // argument is not passed on.
                    this.ProcessingListDao.AddObjectTagsToProcessingList(collectionID, revisions.Select(p => int.Parse(p.ID)).ToList(), "");

                    this.WriteAuditLog_AddRemoveItems(collection, revisions, BusinessObjectCategory.ObjectTag, true);
                    tx.Commit();
                }

                return revisions;
            }
        }

        /// <summary>
        /// Returns the list's document entries with each entry's Item set to its document. When dc
        /// is given, its items supply both the ID filter and the documents; otherwise documents are
        /// found by a search on the collection ID and docIDs stays null.
        /// </summary>
        public List<StaticCollectionEntry> GetCollectionDocuments(int collectionID, List<string> propertyNames, FenveTor.Explorer.Common.BusinessObjects.Collections.DocumentCollection dc, int currentUserID, List<int> currentUsersGroupIDs)
        {
            List<StaticCollectionEntry> outEntries = null;
            using (this.BeginDataContextWithoutTx())
            {
                if (this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, currentUsersGroupIDs) == null)
                {
                    // A list that is not visible yields an empty list, while an empty document set
                    // below leaves the result null.
                    return new List<StaticCollectionEntry>();
                }

                List<int> docIDs = null;
                if (dc != null)
                {
                    // Only the documents in dc are requested as entries, so the lookup below finds
                    // each one in dc.
                    docIDs = dc.Items.Select(p => int.Parse(p.ID)).ToList();
                }
                else
                {
                    if (propertyNames == null)
                        propertyNames = new List<string>();

                    // Documents are selected by the SearchIpaId property equal to the collection
                    // ID, in one page from 0 to Int32.MaxValue.
                    BinaryExpression filter = Expression.Equal(SystemProperty.SearchIpaId.ToString(), collectionID);
                    dc = this.DocumentDao.SearchForDocumentsByFilter(filter, null, true, propertyNames, SortDefinition.Default, 0, Int32.MaxValue, false);
                }

                if (dc.Items.Count > 0)
                {
                    outEntries = this.ProcessingListDao.GetProcessingListEntries(collectionID, BusinessObjectCategory.Document, docIDs);
                    // Each entry is matched to its document by parsed ID; an entry with no
                    // matching document throws instead of being returned with a null Item.
                    foreach (var item in outEntries)
                    {
                        var doc = dc.Items.FirstOrDefault(p => int.Parse(p.ID) == item.ItemID);
                        if (doc == null)
                            throw new Exception("Invalid ID. " + item.ItemID.ToString());
                        
                        item.Item = doc;
                    }
                }
            }

            return outEntries;
        }

        /// <summary>
        /// Deletes documents from collection
        /// </summary>
        public virtual void RemoveDocumentsFromCollection(int collectionID, List<RevisionedItemBase> documents, int currentUserID, List<int> currentUsersGroupIDs)
        {
            DbProcessingList collection = null;
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                collection = this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, currentUsersGroupIDs);
                // A list that is not visible is ignored without error.
                if (collection == null)
                {
                    return;
                }
                
                // The status is checked before any removal, so a non-open list is left unchanged.
                ThrowIfNotInOpenState(collection);

                // Removal is by parsed ID, and one audit record is written per document passed in,
                // whether or not it was in the list.
                this.ProcessingListDao.RemoveDocumentsFromProcessingList(collectionID, documents.Select(p => int.Parse(p.ID)).ToList());
                this.WriteAuditLog_AddRemoveItems(collection, documents, BusinessObjectCategory.Document, false);

                tx.Commit();
            }
        }

        /// <summary>
        /// Deletes object tags from collection
        /// </summary>
        public virtual void RemoveObjectTagsFromCollection(int collectionID, List<RevisionedItemBase> objectTags, int currentUserID, List<int> currentUsersGroupIDs)
        {
            DbProcessingList collection = null;
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                collection = this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, currentUsersGroupIDs);
                // As with documents, a list that is not visible is skipped silently and the
                // transaction is not committed.
                if (collection != null)
                {
                    ThrowIfNotInOpenState(collection);

                    this.ProcessingListDao.RemoveObjectTagsFromProcessingList(collectionID, objectTags.Select(p => int.Parse(p.ID)).ToList());

                    this.WriteAuditLog_AddRemoveItems(collection, objectTags, BusinessObjectCategory.ObjectTag, false);

                    tx.Commit();
                }
            }
        }


        public virtual DbProcessingList GetCollectionByID(int collectionID, int currentUserID, List<int> currentUsersGroupIDs)
        {
            // Reads use a data context without a transaction; the result is returned directly from
            // inside it.
            using (this.BeginDataContextWithoutTx())
            {
                return this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, currentUsersGroupIDs);
            }
        }

        public virtual DbProcessingList GetCollectionByName(string name, int currentUserID, List<int> currentUsersGroupIDs)
        {
            using (this.BeginDataContextWithoutTx())
            {
                // Name lookups are limited by type: this one matches only collections and
                // GetPackageByName only packages.
                return this.ProcessingListDao.GetProcessingListByName(name, currentUserID, currentUsersGroupIDs, StaticCollectionType.Collection);
            }
        }

        public virtual DbProcessingList GetPackageByName(string name, int currentUserID, List<int> currentUsersGroupIDs)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.ProcessingListDao.GetProcessingListByName(name, currentUserID, currentUsersGroupIDs, StaticCollectionType.Package);
            }
        }

        /// <summary>
        /// Returns list of processing lists with specified details
        /// </summary>
        public virtual List<DbProcessingList> GetCollections(
            List<int> currentUsersGroupIDs,
            int currentUserID,
            string containsFilter,
            int containingDocID,
            int containingTagID,
            List<StaticCollectionFilter> filters,
            StaticCollectionProperty orderBy,
            bool orderDesc,
            int pageIndex, int pageSize,
            out int actualCount,
            bool loadCounters = false)
        {
            List<DbProcessingList> lists = new List<DbProcessingList>();
            // The out parameter must be set before the DAO call assigns the real total.
            actualCount = 0;
            {
                using (this.BeginDataContextWithoutTx())
                {
                    // The results are copied into a list while the data context is still open, so
                    // callers get a list filled before the context is disposed.
                    foreach (var list in this.ProcessingListDao.GetProcessingLists(
                                currentUsersGroupIDs, currentUserID,
                                containsFilter, containingDocID, containingTagID,
                                filters,
                                orderBy,
                                orderDesc,
                                pageIndex, pageSize,
                                out actualCount, 
                                loadCounters))
                    {
                        lists.Add(list);
                    }
                }
            }
            return lists;
        }

        /// <summary>
        /// Resolves the Windows account the service runs under to a user ID; -1 remains when no
        /// match is found.
        /// </summary>
        private int GetCurrentServiceUserID()
        {
            int retID = -1;
            string userName = WindowsIdentity.GetCurrent().Name;
            // Strips a domain prefix: "DOMAIN\svc" splits into two parts and "svc" is used, while
            // a name with no backslash is used as is.
            string[] name = userName.Split('\\');
            if (name.Length == 2)
            {
                userName = name[1];
            }
            using (this.BeginTransaction())
            {
                retID = this.UserManagementDao.GetUserIDByName(userName);
            }
            return retID;
        }

        /// <summary>
        /// Create processing list
        /// </summary>
        public virtual DbProcessingList CreateCollection(
            StaticCollectionType type,
            string name, string description, string jobName,
            string recipient, int includeContent,
            bool shared, out bool nameAlreadyExist,
            int currentUserID, int everyoneGroupID, string note, int projectID, string projectName, int portalOptions)
        {
            int collectionID = -1;
            nameAlreadyExist = false;
            List<int> owners = new List<int>();
            List<int> actors = new List<int>();
            owners.Add(currentUserID);
            //Adding service account for package create
            if (type == StaticCollectionType.Package && !shared)
            {
                // The service account becomes a co-owner of private packages, presumably so the
                // service process can update them; shared packages already have the everyone
                // group.
                int serviceUserID = this.GetCurrentServiceUserID();
                // Skipped when the account is not found (ID 0 or less) or when the creator is the
                // service account, which avoids a duplicate owner.
                if (serviceUserID > 0 && currentUserID != serviceUserID)
                {
                    owners.Add(serviceUserID);
                }
            }
            if (shared)
            {
                actors.Add(everyoneGroupID);
            }

            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                // Names must be unique across all list types and users: user -1, no groups and
                // Unspecified type make the check ignore visibility.
                if (this.ProcessingListDao.GetProcessingListByName(name, -1, new List<int>(), StaticCollectionType.Unspecified) != null)
                {
                    nameAlreadyExist = true;
                    // Returns before anything is created; the transaction is disposed without
                    // commit.
                    return null;
                }
                // New lists always start Open. Job name and note are not set here and are written
                // by the update that follows.
                collectionID = this.ProcessingListDao.CreateList(name, currentUserID, type, StaticCollectionStatus.Open, description, null, recipient, projectID, projectName, includeContent, -1, portalOptions, owners, actors);
                var created = this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, new List<int>());
                // The extra update runs only when a job name or note is given, and a null job name
                // is stored as an empty string.
                if (created != null && (!string.IsNullOrEmpty(jobName) || !string.IsNullOrEmpty(note)))
                {
                    created.JobName = jobName ?? string.Empty;
                    created.Note = note;
                    this.ProcessingListDao.UpdateList(created);
                }
                tx.Commit();
            }

            // Reloaded after commit with no group IDs, so the creator's own user ID must give
            // access; the audit record uses this reloaded list.
            var pkg = this.GetCollectionByID(collectionID, currentUserID, new List<int>());

            this.WriteAuditLog_CreateNew(pkg);

            return pkg;
        }

        /// <summary>
        /// Delete processing list
        /// </summary>
        public virtual void DeleteCollection(int collectionID, int currentUserID, List<int> currentUsersGroupIDs)
        {
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                DbProcessingList list = this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, currentUsersGroupIDs);
                // A list that is not visible is not deleted and no audit entry is written.
                if (list != null)
                {
                    this.ProcessingListDao.DeleteProcessingList(collectionID);
                    this.WriteAuditLog_Delete(list);
                    tx.Commit();
                }
            }
        }

        /// <summary>
        /// Update processing list
        /// </summary>
        public virtual void UpdateCollectionDetails(int collectionID, StaticCollectionType type, string name, string description, string jobName, string recipient,
            int includeContent, bool shared, out bool nameAlreadyExist, int currentUserID, List<int> currentUsersGroupIDs, int everyOneGroupID, bool hasChangeSharedStatusPermission, string note, int projectID, string projectName, int portalOptions)
        {
            nameAlreadyExist = false;
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                // Loaded before the name check but tested for null after it, so a name conflict is
                // reported even for a list the caller cannot see.
                DbProcessingList oldl = this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, currentUsersGroupIDs);

                var exl = this.ProcessingListDao.GetProcessingListByName(name, -1, new List<int>(), StaticCollectionType.Unspecified);
                // The list's own current name is not a conflict, which allows saving without
                // renaming.
                if ((exl != null) && (exl.ID != collectionID)) //Collection with specified name exists
                {
                    nameAlreadyExist = true;
                    return;
                }
                if (oldl == null)
                {
                    return;
                }
                // A copy is edited so the original stays intact for the before/after comparison in
                // WriteAuditLog_Edit.
                DbProcessingList newl = new DbProcessingList(oldl);
                newl.Name = name.Trim();
                // Unspecified means keep the current type.
                newl.Type = (type == StaticCollectionType.Unspecified) ? newl.Type : type;
                newl.Description = description;
                newl.Options.Recipient = recipient;
                newl.Options.IncludeContent = includeContent;
                newl.Options.PortalOptions = portalOptions;
                newl.JobName = jobName;
                newl.Note = note;
                newl.ProjectID = projectID;
                newl.ProjectName = projectName;
                // Without permission to change sharing, the stored sharing state is kept whatever
                // the caller passed.
                shared = (hasChangeSharedStatusPermission) ? shared : oldl.Shared;
                // Sharing is rebuilt from scratch: the owner, plus the everyone group when shared,
                // or the service account for private packages. Any other users or groups
                // previously shared with are dropped.
                newl.SharedWithUserIDs.Clear();
                newl.SharedWithGroupIDs.Clear();
                newl.SharedWithUserIDs.Add(newl.OwnerID);
                if (shared)
                {
                    newl.SharedWithGroupIDs.Add(everyOneGroupID);
                }
                else if (newl.Type == StaticCollectionType.Package)
                {
                    //Make sure the service account has update capability as well
                    var userID = this.GetCurrentServiceUserID();
                    if (userID > 0 && newl.OwnerID != userID)
                    {
                        newl.SharedWithUserIDs.Add(userID);
                    }
                }


                // Saves the list fields and then its user/group security from the rebuilt lists.
                this.UpdateCollectionCore(newl, newl.SharedWithUserIDs, newl.SharedWithGroupIDs);

                this.WriteAuditLog_Edit(oldl, newl);
                tx.Commit();
            }
        }

        /// <summary>
        /// Update collection's status
        /// </summary>
        /// <returns>previous state</returns>
        public StaticCollectionStatus UpdateState(int collectionID, StaticCollectionStatus newState, string comment, int requestUserID, int currentUserID, List<int> currentUsersGroupIDs)
        {
            // Returned as is when the list is not visible, so callers can tell that nothing was
            // read.
            StaticCollectionStatus oldState = (StaticCollectionStatus)(-1);
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                DbProcessingList collection = this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, currentUsersGroupIDs);
                if (collection != null)
                {
                    oldState = collection.Status;
                    // Current (-1) as the new state means "keep the current state", which allows a
                    // comment-only audit entry.
                    if (newState == StaticCollectionStatus.Current)
                    {
                        //if newState is not specified then set it the same as old
                        newState = oldState;
                    }

                    // A comment alone is enough to save and write an audit entry, even when the
                    // status stays the same.
                    if (newState != oldState || !String.IsNullOrEmpty(comment))
                    {
                        if (newState != oldState)
                        {
                            collection.Status = newState;
                        }
                        // The existing sharing lists are passed back so the security rows are
                        // rewritten unchanged.
                        this.UpdateCollectionCore(collection, collection.SharedWithUserIDs, collection.SharedWithGroupIDs);
                        this.WriteAuditLog_ChangeState(collection, oldState, comment, requestUserID);

                        //Reset final url collection if package is re-opened
                        if (newState == StaticCollectionStatus.Open)
                        {
                            // Runs whenever the resulting state is Open, including a comment-only
                            // update to a list that was already Open.
                            ProcessingListDao.UpdateFinalURLs(collectionID, null);
                        }
                    }
                    // Commits whenever the list was found, even if no change was made.
                    tx.Commit();
                }
            }
            return oldState;
        }

        public void UpdateManifest(int packageID, string manifestFileName, byte[] manifestContent)
        {
            // No visibility check is made on this package ID; the caller must have checked access.
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                this.ProcessingListDao.UpdateManifest(packageID, manifestFileName, manifestContent);
                tx.Commit();
            }
        }

        public byte[] GetManifest(int packageID)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.ProcessingListDao.GetManifest(packageID);
            }
        }

        public ExportPackageDashboardDataSet GetExportPackageDashboardData(string repositoryName, DateTime fromDate)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.ProcessingListDao.GetExportPackageDashboardData(repositoryName, fromDate);
            }
        }

        public void UpdateFinalURLs(int packageID, List<string> FinalURLs)
        {
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                this.ProcessingListDao.UpdateFinalURLs(packageID, FinalURLs);
                tx.Commit();
            }


        }

        /// <summary>
        /// A null list is ignored; otherwise the list row is saved before its security, both in the
        /// caller's transaction.
        /// </summary>
        private void UpdateCollectionCore(DbProcessingList collection, List<int> sharedWithUsers, List<int> sharedWithGroups)
        {
            if (collection == null)
            {
                return;
            }
            this.ProcessingListDao.UpdateList(collection);
            this.ProcessingListDao.UpdateListSecurity(collection.ID, sharedWithUsers, sharedWithGroups);
        }

        /// <summary>
        /// Update processed flag for collection item
        /// </summary>
        public void UpdateCollectionItem(int collectionID, int currentUserID, List<int> currentUsersGroupIDs, BusinessObjectCategory category, int itemID, bool processed, bool failed, string comments, DateTime? lastExported)
        {
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                // Items of lists the caller cannot see are left unchanged.
                if (this.ProcessingListDao.GetProcessingListByID(collectionID, currentUserID, currentUsersGroupIDs) != null)
                {
                    Int32 exportedVersionNum = -1;
                    // Processed items record the item's current revision ID as the exported
                    // version; otherwise -1 is stored.
                    if (processed)
                    {
                        exportedVersionNum = this.DocumentDao.GetCurrentRevisionID(itemID);
                    }
                    ProcessingListDao.UpdateItem(category, collectionID, itemID, processed, failed, comments, lastExported, exportedVersionNum);
                    tx.Commit();
                }
            }
        }

        public PropertyValueCollection GetDistinctValues(List<int> currentUsersGroupIDs, int currentUserID, StaticCollectionProperty property, string containsFilter, int containingDocID, int containingTagID, List<StaticCollectionFilter> filters, int pageIndex, int pageSize)
        {
            PropertyValueCollection retCol = new PropertyValueCollection();
            int rowCount = 0;
            using (this.BeginDataContextWithoutTx())
            {
                // The DAO's total row count is kept beside the page of values so paging callers
                // know the full size.
                var vals = ProcessingListDao.GetProcessingListDistinctValues(currentUsersGroupIDs, currentUserID, property, containsFilter, filters, containingDocID, containingTagID, pageIndex, pageSize, out rowCount);
                retCol.ActualRowCount = rowCount;
                foreach (var v in vals)
                {
                    retCol.Items.Add(v);
                }
            }
            return retCol;
        }
        #endregion

        #region Audit Trailing

        /// <summary>
        /// Each audit helper commits the audit trail itself, separately from the data transaction
        /// commit that follows in the callers.
        /// </summary>
        private void WriteAuditLog_CreateNew(DbProcessingList list)
        {
            var record =
                GetAuditRecord(
                    list,
                    (list.Type == StaticCollectionType.Package)
                                  ? AuditActionType.PLS_NEW_PCK
                                  : AuditActionType.PLS_NEW_COL
                );
            this.AuditTrailAppend(record);
            this.AuditTrailCommit();
        }

        private void WriteAuditLog_Delete(DbProcessingList list)
        {
            var record =
                GetAuditRecord(
                    list,
                    (list.Type == StaticCollectionType.Package)
                                  ? AuditActionType.PLS_DEL_PCK
                                  : AuditActionType.PLS_DEL_COL
                );
            this.AuditTrailAppend(record);
            this.AuditTrailCommit();
        }

        private void WriteAuditLog_ChangeState(DbProcessingList package, StaticCollectionStatus oldState, string comment, int requestBCUserID)
        {
            var record =
                GetAuditRecord(
                    package,
                    (package.Type == StaticCollectionType.Package)
                                    ? AuditActionType.PLSC_CHAGE_ST_PCK
                                    : AuditActionType.PLSC_CHAGE_ST_COL,
                    oldState.ToString(), package.Status.ToString(), null, comment
                );
            // When a requesting user ID is given, the record names that user instead of the
            // context user, provided the user exists.
            if (requestBCUserID > 0)
            {
                var u = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(requestBCUserID);
                if (u != null)
                {
                    record.UserName = u.Name;
                    record.UserFullName = u.DisplayName;
                }
            }
            this.AuditTrailAppend(record);
            this.AuditTrailCommit();
        }

        private void WriteAuditLog_Edit(DbProcessingList oldCollection, DbProcessingList newCollection)
        {
            // Name changes are audited for every list type; the other fields are compared only for
            // packages.
            if (oldCollection.Name != newCollection.Name)
            {
                this.AuditTrailAppend(
                    GetAuditRecord(
                        newCollection,
                        (newCollection.Type == StaticCollectionType.Package)
                                        ? AuditActionType.PLDET_E_NAME_PCK
                                        : AuditActionType.PLDET_E_NAME_COL,
                        oldCollection.Name, newCollection.Name
                ));
            }

            if (newCollection.Type == StaticCollectionType.Package)
            {
                // Only a change from Collection to Package gets a type-change record.
                if (oldCollection.Type == StaticCollectionType.Collection)
                {
                    this.AuditTrailAppend(
                        GetAuditRecord(
                                newCollection,
                                AuditActionType.PLDET_E_TYPE
                    ));
                }
                if (oldCollection.Options.Recipient != newCollection.Options.Recipient)
                {
                    // A change between null and empty recipient is not recorded, since both sides
                    // count as empty.
                    if (!oldCollection.Options.Recipient.IsNullOrEmpty() || !newCollection.Options.Recipient.IsNullOrEmpty())
                    {
                        this.AuditTrailAppend(
                            GetAuditRecord(
                                    newCollection,
                                    AuditActionType.PLDET_E_RECIP,
                                    oldCollection.Options.Recipient, newCollection.Options.Recipient
                        ));
                    }
                }
                if (oldCollection.Options.IncludeContent != newCollection.Options.IncludeContent)
                {
                    // Maps the include-content code to a message: 0 is source and rendition, 1 is
                    // source only, any other value is rendition only.
                    String oldValue = (oldCollection.Options.IncludeContent == 0) ? Properties.ExplorerServer.MSG_IncludeSourceAndRenditionInPackage :
                                        ((oldCollection.Options.IncludeContent == 1) ? Properties.ExplorerServer.MSG_IncludeSourceInPackage : Properties.ExplorerServer.MSG_IncludeRenditionInPackage);

                    String newValue = (newCollection.Options.IncludeContent == 0) ? Properties.ExplorerServer.MSG_IncludeSourceAndRenditionInPackage :
                                        ((newCollection.Options.IncludeContent == 1) ? Properties.ExplorerServer.MSG_IncludeSourceInPackage : Properties.ExplorerServer.MSG_IncludeRenditionInPackage);

                    this.AuditTrailAppend(
                        GetAuditRecord(
                                newCollection,
                                AuditActionType.PLDET_E_INCLCT,
                                oldValue, newValue
                    ));
                }
                if (oldCollection.JobName != newCollection.JobName)
                {
                    this.AuditTrailAppend(
                        GetAuditRecord(
                                newCollection,
                                AuditActionType.PLDET_E_JOB,
                                oldCollection.JobName,
                                newCollection.JobName
                    ));
                }
            }
            else
            {
                // For collections only the shared flag is compared, recorded as a state change
                // between "Shared" and "Private".
                if (oldCollection.Shared != newCollection.Shared)
                {
                    this.AuditTrailAppend(
                        GetAuditRecord(
                                newCollection,
                                AuditActionType.PLSC_CHAGE_ST_COL,
                                (oldCollection.Shared) ? "Shared" : "Private", (newCollection.Shared) ? "Shared" : "Private"
                    ));
                }
            }

            // Commits once for all records appended above, even when none were appended.
            this.AuditTrailCommit();
        }

        private void WriteAuditLog_AddRemoveItems(DbProcessingList list, List<RevisionedItemBase> items, BusinessObjectCategory category, bool add)
        {
            if (list == null)
            {
                return;
            }
            // The initial value is replaced in every accepted branch; lists that are neither
            // packages nor collections throw instead.
            AuditActionType op = AuditActionType.COLL_A_DWC;
            if (list.Type == StaticCollectionType.Package)
            {
                if (category == BusinessObjectCategory.Document)
                {
                    op = (add) ? AuditActionType.PCI_ADD_DOC : AuditActionType.PCI_RM_DOC;
                }
                else
                {
                    op = (add) ? AuditActionType.PCI_ADD_OBJT : AuditActionType.PCI_RM_OBJT;
                }
            }
            else if (list.Type == StaticCollectionType.Collection)
            {
                if (category == BusinessObjectCategory.Document)
                {
                    op = (add) ? AuditActionType.COLL_A_DWC : AuditActionType.COLL_R_DWC;
                }
                else
                {
                    op = (add) ? AuditActionType.COLL_A_OT : AuditActionType.COLL_R_OT;
                }
            }
            else
            {
                // The throw comes after the data writes but before the caller's Commit, so that
                // transaction is not committed.
                throw new NotSupportedException();
            }
            // One record per item, all committed together at the end.
            foreach (var item in items)
            {
                this.AuditTrailAppend(
                    GetAuditRecord(
                                list,
                                op,
                                item: item
                    ));
            }

            this.AuditTrailCommit();
        }


        /// <summary>
        /// Builds one audit record for a list; returns null for a null list. Old and new values go
        /// into ActionArg3 only when at least one side is non-blank.
        /// </summary>
        private AuditRecord GetAuditRecord(DbProcessingList collection, AuditActionType actionType, string changedFrom = "", string changedTo = "", RevisionedItemBase item = null, string comment = null)
        {
            if (collection == null)
            {
                return null;
            }
            AuditRecord record = new AuditRecord();
            // Packages show their status in the record, collections their sharing, for example
            // "Open" or "Private".
            var collStatus = collection.Type == StaticCollectionType.Package
                                 ? collection.Status.ToString()
                                 : (collection.Shared ? "Shared" : "Private");
            record.ActionType = actionType;
            record.UserName = this.Context.User.Name;
            record.UserFullName = this.Context.User.DisplayName;
            // The context key ties records to the list ID, for example "COL_42".
            record.Context = string.Format("COL_{0}", collection.ID);
            record.ActionArg1 = String.IsNullOrWhiteSpace(comment) ? string.Empty : comment;
            // Type comes first, then the status, then the name: a package named Drawings in Open
            // state gives "Package (Open): Drawings".
            record.ActionArg2 = string.Format("{1} ({2}): {0}", collection.Name, collection.Type.ToString(), collStatus);
            record.ActionArg3 = string.Empty;

            if (!String.IsNullOrWhiteSpace(changedFrom) || !String.IsNullOrWhiteSpace(changedTo))
            {
                // Blank sides print as empty quotes, for example "" => "B" when only the new value
                // is set.
                record.ActionArg3 = string.Format(@"""{0}"" => ""{1}""", (String.IsNullOrWhiteSpace(changedFrom) ? "" : changedFrom), (String.IsNullOrWhiteSpace(changedTo) ? "" : changedTo));
            }

            if (item != null)
            {
                record.ObjectName = item.Name;
                record.ObjectID = item.GetPropertyValueString(SystemProperty.ObjId);
                // Only documents get a full path; other items such as object tags get an empty
                // path.
                record.ObjectPath = (item is Document) ? this._documentManager.GetFullDocumentPath(item as Document) : string.Empty;
                record.ObjectRevision = item.GetPropertyValueString(SystemProperty.CurVerNum);
            }

            return record;
        }
        #endregion

        /// <summary>
        /// Links the document the caller asked for (master) to the item actually stored in the
        /// package (copy), which may be the same object.
        /// </summary>
        private class RiPair
        {
            public RevisionedItemBase master;
            public RevisionedItemBase copy;
        }

        /// <summary>
        /// Compares pairs by the parsed copy ID only, and hashes the same value, so Distinct keeps
        /// one pair per stored item.
        /// </summary>
        private class RiPairComparer : IEqualityComparer<RiPair>
        {
            public bool Equals(RiPair x, RiPair y)
            {
                return int.Parse(x.copy.ID) == int.Parse(y.copy.ID);
            }

            public int GetHashCode(RiPair obj)
            {
                return int.Parse(obj.copy.ID).GetHashCode();
            }
        }
    }
}
