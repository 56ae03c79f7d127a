/*
 * Builds the lists a publishing run needs from a Meridian vault: changed documents, folders and
 * projects since a stored baseline, deleted object IDs, full document and project states, and
 * flags that mark documents or projects as changed. GetModifiedItemsFromMeridian widens the
 * baseline by a transaction span, then either scans folders and projects followed by documents, or
 * resolves a semicolon-separated list of explicit IDs and walks each document's parent chain. The
 * scanning paths run a simple query through RunSelectSimpleItemQuery or RunSelectSimpleFolderQuery
 * and read the rows in batches of MAX_BATCHSIZE, taking column 0 as the ID and the requested
 * properties from index 2 on, in request order. Caller-supplied delegates give the previously
 * imported timestamp of an item, and an item updated before the stored baseline whose update time
 * matches that timestamp is left out. The flag setters open one repository per chunk of 500 IDs
 * and commit each chunk before the next.
 */
#region Using Directives

using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Server;
using BCMeridian = FenveTor.IxvoRa.Meridian;

using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ItemProvider;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.Afx.Extensions.AppConfiguration;

using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Dms.Meridian.Supports;

#endregion //Using Directives


using Synchronization = FenveTor.EnterpriseService.Dms.Meridian.Supports.Synchronization;

namespace FenveTor.EnterpriseService.Dms.Meridian.Supports
{
    /// <summary>
    /// Holds no state of its own; methods that need a repository either get one passed in, which
    /// the caller owns, or open one from a vault and dispose it themselves.
    /// </summary>
    internal static class BCMeridianIncrementalSync
    {
        /// <summary>
        /// Passed as the row-count argument to both simple query executions in this class; the
        /// query in GetModifiedDocByGlobalID uses the overload without it.
        /// </summary>
        private const int MAX_RETRIEVED_ROW_COUNT = -1;

        /// <summary>
        /// Rows fetched per GetMultipleRowColumns call. For 2,500 rows the loops fetch 1,000, 1,000
        /// and 500, since the last count is Math.Min(1000, 2500 - 2000).
        /// </summary>
        private const int MAX_BATCHSIZE = 1000;

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="dynamicCollectionName">Name of the dynamic collection.</param>
        /// <param name="pdefFullNames">The property definition full names.</param>
        /// <param name="modifiedSince">The modified since.</param>
        /// <returns></returns>
        internal static BCReadOnlyCollection<BCDocument> RunSelectSimpleItemQuery(BCRepository repository, string dynamicCollectionName, List<string> pdefFullNames, DateTime? modifiedSince)
        {
            // Without a collection name the method searches the whole repository with a new query;
            // with one, the named global stored query is used, and any failure to find it becomes
            // an ArgumentException carrying the name, with the original exception dropped.
            BCStoredSearchQuery storedSearchQuery = null;
            if (!string.IsNullOrEmpty(dynamicCollectionName))
            {
                try
                {
                    storedSearchQuery = repository.Environment.GlobalSearchQueries[dynamicCollectionName];
                }
                catch
                {
                    throw new ArgumentException(string.Format("The Meridian collection [{0}] was not found.", dynamicCollectionName));
                }
            }

            BCSearchQuery query = null;
            if (storedSearchQuery != null)
            {
                query = storedSearchQuery;
            }
            else
            {
                query = repository.NewSearchQuery();
            }

            // The changed-since filter is applied only when the repository's search queries
            // support it; otherwise modifiedSince is silently ignored and every document of the
            // query comes back, so callers still need their own timestamp checks, as FindDocuments
            // does.
            if (modifiedSince.HasValue && IncrementalSynchronizationSupported(repository))
            {
                query.OnlyIncludeDocumentsChangedSince = modifiedSince.Value;
            }

            BCReadOnlyCollection<BCDocument> result = null;


            // Both query methods require the repository's underlying object to implement
            // IAMDocumentRepository27 and throw NotSupportedException otherwise, before any query
            // runs.
            if (repository.UnderlyingObject is IAMDocumentRepository27
            )
            {
                result = repository.ExecuteSimpleQuery(query, pdefFullNames, MAX_RETRIEVED_ROW_COUNT);

            }
            else
            {
                throw new NotSupportedException("BC-Meridian 2015 is required");
            }

            return result;
        }

        /// <summary>
        /// Executes the select simple folder query.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="pdefFullNames">The property definition full names.</param>
        /// <param name="modifiedSince">The modified since.</param>
        /// <returns></returns>
        internal static BCReadOnlyCollection<BCFolder> RunSelectSimpleFolderQuery(BCRepository repository, List<string> pdefFullNames, DateTime? modifiedSince)
        {
            // Unlike the document query, a folder query with a modifiedSince value throws when the
            // changed-folders filter is not available, instead of ignoring the date.
            if (repository.UnderlyingObject is IAMDocumentRepository27)
            {
                // The folder query is disposed when the using block ends, after
                // ExecuteSimpleFolderQuery has returned its collection.
                using (BCFolderSearchQuery selectQueryFolder = repository.NewFolderSearchQuery())
                {
                    if (modifiedSince.HasValue)
                    {
                        if (selectQueryFolder.UnderlyingObject is IAMFilterChangedFolders)
                        {
                            // Moves the filter two seconds earlier: a modifiedSince of 10:00:00
                            // filters from 09:59:58, so folders changed right at the boundary are
                            // still returned.
                            selectQueryFolder.OnlyIncludeObjectsChangedSince = modifiedSince.Value.AddSeconds(-2);
                        }
                        else
                        {
                            throw new NotSupportedException("BC-Meridian 2013 is required");
                        }
                    }
                    return repository.ExecuteSimpleFolderQuery(selectQueryFolder, pdefFullNames, MAX_RETRIEVED_ROW_COUNT);
                }
            }
            else
            {
                throw new NotSupportedException("BC-Meridian 2015 is required");
            }
        }

        /// <summary>
        /// Finds documents whose global ID property equals globalID and returns their AMIDs,
        /// limited to documents changed since modifiedSince when it is given. FindDocumentID uses
        /// this when an entry does not load as a document ID.
        /// </summary>
        internal static IList<string> GetModifiedDocByGlobalID(BCRepository repository, DateTime? modifiedSince, string globalID)
        {
            // The property definition is matched by full name ignoring case; if no definition
            // matches, the filter's Property is set to null.
            BCPropertyDef globalIDPdef = repository.Environment.AllDocumentProperties.FirstOrDefault(pd => string.Equals(pd.FullName, "AMDocumentPropertySet._GLOBALID", StringComparison.OrdinalIgnoreCase));

            var q = repository.NewSearchQuery();

            // Set the filter
            BCPropertyFilter filter1 = q.NewPropertyFilter();
            filter1.Property = globalIDPdef;
            filter1.Operator = BCMeridian.Server.OperatorKind.Equals;
            filter1.Value = globalID;

            // Set modified since if specified
            if (modifiedSince != null)
            {
                q.OnlyIncludeDocumentsChangedSince = modifiedSince.Value;
            }

            // Just select AMID for simplicity
            var propDefFullNames = new string[] { "AMID" };

            // This call passes no row-count argument, unlike the other simple queries in the
            // class.
            BCReadOnlyCollection<BCDocument> dyncCollection = repository.ExecuteSimpleQuery(q, propDefFullNames);

            int numberOfRowsRetrieved = dyncCollection.RowCount;

            IList<string> dr = new List<string>();
            // Returns an empty list when no row matches; the AMIDs keep the row order of the
            // collection.
            for (int i = 0; i < numberOfRowsRetrieved; i++)
            {
                dr.Add(dyncCollection.GetRowAMID(i));
            }
            return dr;
        }

        /// <summary>
        /// Loads a document and, when it belongs to a work package, reopens the repository inside
        /// that work package and loads the document again there, so the returned object comes from
        /// that context. Load failures are logged and return null. The repository passed in is
        /// changed by this call: it may be reopened, and its RollbackOnDispose is set to false
        /// whenever a document is found.
        /// </summary>
        internal static BCDocument GetDocumentInItsCurrentWaContext(BCRepository repos, string documentID)
        {
            BCDocument doc = null;
            try
            {
                doc = (repos.GetFSObject(documentID) as BCDocument);
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, LogCategory.PublisherError);
                doc = null;
            }
            // Returning here leaves the repository untouched, including RollbackOnDispose.
            if (doc == null) return null;

            BCWorkPackage currentWA = doc.Versionable.CurrentWorkPackage;
            if (currentWA != null)
            {
                // The work package ID is read before the document and work package are disposed,
                // because it is still needed after both are gone to reopen the repository.
                string currWaid = currentWA.ID;
                doc.Dispose();
                currentWA.Dispose();
                // The document is then fetched again by the same ID from the reopened repository,
                // after change detection is switched off on it.
                repos.ReOpen(false, true, currWaid);
                repos.DetectChangedDocuments = false;
                doc = repos.GetFSObject(documentID) as BCDocument;
            }
            repos.RollbackOnDispose = false;
            return doc;
        }

        /// <summary>
        /// Probes support by creating a throwaway search query and testing whether its underlying
        /// object implements IAMFilterChangedDocuments; any exception while doing so counts as
        /// unsupported. RunSelectSimpleItemQuery calls this once per query, so each such call
        /// creates one extra search query.
        /// </summary>
        internal static bool IncrementalSynchronizationSupported(BCRepository repos)
        {
            try
            {
                return repos.NewSearchQuery().UnderlyingObject is IAMFilterChangedDocuments;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the modified items from Meridian.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="collectionName">Name of the collection.</param>
        /// <param name="baselineAsStored">Base time.</param>
        /// <param name="documentID">Semicolon-separated document IDs or global IDs of documents.</param>
        /// <returns>Collection of changed things.</returns>
        internal static List<PublishSourceItemProviderItem> GetModifiedItemsFromMeridian(BCRepository repository, string collectionName, DateTime? baselineAsStored, bool enableProjectSupport, Func<string, long> GetExplorerDocTagImportedDate, Func<string, long> GetExplorerProjectImportedDate, string documentID = null)
        {
            // The widened baseline drives the queries, while the exact stored baseline drives the
            // skip test against previously imported dates, so items in the overlap window come
            // back again unless their import record shows they were already taken.
            var result = new List<PublishSourceItemProviderItem>();

            DateTime? baseline = null;

            // Defaults are used when no MeridianDmsSettings configuration exists.
            MeridianDmsSettings dmsSettings = new MeridianDmsSettings();
            if (AppConfigManager.HasConfiguration<MeridianDmsSettings>())
            {
                dmsSettings = AppConfigManager.GetConfiguration<MeridianDmsSettings>();
            }

            if (baselineAsStored != null)
            {
                var transactionSpan = dmsSettings.TransactionSpan > 0 ? dmsSettings.TransactionSpan : 5;
                // Pulls the query baseline back by TransactionSpan minutes, falling back to 5 when
                // the setting is zero or negative. A stored baseline of 12:00 with a span of 0
                // queries from 11:55; with a span of 10, from 11:50. A null stored baseline leaves
                // both null, which means a full scan.
                baseline = baselineAsStored.Value.AddMinutes(0 - transactionSpan);
            }

            // Folders and projects are added to the result before documents. With an explicit
            // documentID only the listed documents and their parents are reported, and
            // enableProjectSupport is not consulted.
            if (string.IsNullOrWhiteSpace(documentID))
            {
                FindFolderAndProjects(result, repository, enableProjectSupport, dmsSettings, baselineAsStored, baseline, GetExplorerProjectImportedDate);

                FindDocuments(result, repository, collectionName, dmsSettings, baselineAsStored, baseline, GetExplorerDocTagImportedDate);
            }
            else
            {
                FindDocumentID(result, repository, documentID, baselineAsStored, GetExplorerDocTagImportedDate, GetExplorerProjectImportedDate);
            }

            return result;
        }

        /// <summary>
        /// Adds one item per document row of the collection query, with priority 200. The only rows
        /// left out are those updated before the stored baseline whose update time equals the
        /// imported date the callback returns for their ID; rows whose _FTUPDATED is not a DateTime
        /// are always added.
        /// </summary>
        private static void FindDocuments(List<PublishSourceItemProviderItem> result, BCRepository repository, string collectionName, MeridianDmsSettings settings, DateTime? baselineAsStored, DateTime? baseline, Func<string, long> GetExplorerImportedDate)
        {
            List<string> propDefsFullName = new List<string> {
                    "_FTUPDATED",
                    "COMMONPROPERTYSET._DISPLAYNAME"
                };

            // Requested properties start at row index 2, so index 2 holds _FTUPDATED and index 3
            // the display name; iGlobalID is used here as the index of _FTUPDATED.
            var iGlobalID = 2;
            var iDisplayName = 3;

            // The row collection is disposed when the block ends, after all batches are read.
            using (var rcDocs = RunSelectSimpleItemQuery(repository, collectionName, propDefsFullName, baseline))
            {
                if (rcDocs != null && rcDocs.RowCount > 0)
                {
                    var numberOfRowsBeingDownloaded = rcDocs.RowCount;

                    for (int i = 0; i < numberOfRowsBeingDownloaded; i += MAX_BATCHSIZE)
                    {
                        var count = Math.Min(MAX_BATCHSIZE, numberOfRowsBeingDownloaded - i);

                        var a = rcDocs.GetMultipleRowColumns(i, count) as object[];

                        for (int j = 0; j < count; j++)
                        {
                            var rec = a[j] as object[];

                            if (rec != null)
                            {
                                // Column 0 is the document ID, and it is what the import-date
                                // callback receives.
                                string id = rec[0].ToString();

                                string displayName = rec[iDisplayName] is string ? (rec[iDisplayName].ToString()) : string.Empty;

                                // Here true means the document is added; it turns false only when
                                // the skip test below passes.
                                bool needToCheckPreviousImport = true;
                                if (baselineAsStored.HasValue)
                                {
                                    if (rec[iGlobalID] is DateTime)
                                    {
                                        // Keeps the tick count and marks the value as UTC without
                                        // converting it, so the comparisons below are raw tick
                                        // comparisons with no time-zone shift.
                                        DateTime ftUpdated = new DateTime(((DateTime)rec[iGlobalID]).Ticks, DateTimeKind.Utc);
                                        if (ftUpdated.Ticks < baselineAsStored.Value.Ticks)
                                        {
                                            // Example: stored baseline 12:00, query from 11:55. A
                                            // document updated at 11:58 whose callback returns the
                                            // ticks of 11:58 is skipped; if the callback returns
                                            // any other value it is added; one updated at 12:01 is
                                            // added without calling the callback.
                                            if (ftUpdated.Ticks == GetExplorerImportedDate(id))
                                            {
                                                needToCheckPreviousImport = false;
                                            }
                                        }
                                    }
                                   
                                }

                                if (needToCheckPreviousImport)
                                {
                                    var item = new PublishSourceItemProviderItem
                                    {
                                        ItemID = id,
                                        Name = displayName,
                                        RenderOptions = string.Empty,
                                        PublishOptions = string.Empty,
                                        Priority = 200,
                                    };
                                    result.Add(item);
                                }
                            }
                        }
                    }
                }
            }
        }




        /// <summary>
        /// Resolves each semicolon-separated entry first as a document ID and, failing that, as a
        /// global ID, then reports every document found plus the chain of parent folders above it.
        /// Entries are used as written, so an empty entry from a doubled or trailing semicolon goes
        /// through the same steps as any other.
        /// </summary>
        private static void FindDocumentID(List<PublishSourceItemProviderItem> result, BCRepository repository, string documentID, DateTime? baselineAsStored, Func<string, long> GetExplorerDocTagImportedDate, Func<string, long> GetExplorerProjectImportedDate)
        {
            if (repository == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(documentID))
            {
                return;
            }

            var listDocIDs = documentID.Split(';').ToList();
         
            foreach (var d in listDocIDs)
            {
                var listBCDocs = new List<BCDocument>();
                var docID = d;

                BCDocument doc = null;
                try
                {
                    // Load errors are swallowed; a null or non-document result sends the entry
                    // down the global-ID path.
                    doc = (repository.GetFSObject(docID) as BCDocument);
                }
                catch { }
                if (doc == null)
                {
                    // Documents matched by global ID are filtered by the stored baseline inside
                    // the query and are not checked against import dates; any AMID that fails to
                    // load is skipped.
                    IList<string> docIDs = GetModifiedDocByGlobalID(repository, baselineAsStored, docID);
                    foreach (string currentDocumentID in docIDs)
                    {
                        BCDocument bcDocument = null;
                        try
                        {
                            bcDocument = (repository.GetFSObject(currentDocumentID) as BCDocument);
                        }
                        catch { }

                        if (bcDocument == null)
                        {
                            continue;
                        }
                        else
                        {
                            listBCDocs.Add(bcDocument);
                        }
                    }
                }
                else
                {
                    // The direct cast requires _FTUPDATED to hold a DateTime on a document loaded
                    // by ID.
                    DateTime modified = (DateTime)doc.Extendable.GetAttribute("_FTUPDATED");
                    // In this branch true means the document is skipped, the opposite of the
                    // same-named flag in FindDocuments; the test itself is the same: updated
                    // before the stored baseline with ticks equal to the imported date for the
                    // entry.
                    var needToCheckPreviousImport = false;
                    if (baselineAsStored.HasValue)
                    {                       
                        if (modified.Ticks < baselineAsStored.Value.Ticks)
                        {
                            if (modified.Ticks == GetExplorerDocTagImportedDate(docID))
                            {
                                needToCheckPreviousImport = true;
                            }
                        }
                    }
                    if (!needToCheckPreviousImport)
                    {
                        listBCDocs.Add(doc);
                    }
                }
                foreach (BCDocument document in listBCDocs)
                {
                    // Priority restarts at 200 for each document and drops by one per reported
                    // item: the document gets 200, its parent 199, the grandparent 198, so items
                    // nearer the document get the higher number.
                    int priority = 200;
                    result.Add(new PublishSourceItemProviderItem
                    {
                        ItemID = document.ID,
                        Name = document.DisplayName,
                        RenderOptions = string.Empty,
                        PublishOptions = string.Empty,
                        Priority = priority--,
                    });

                    // Walks toward the root, adding each ancestor by its GlobalID while the
                    // document itself is added by ID. Documents sharing a folder each add that
                    // folder, so the result can hold the same ancestor more than once.
                    var parent = document.ParentFolder;
                    while (parent != null)
                    {
                        var parentFtUpdated = parent.Extendable.GetAttribute("_FTUPDATED");
                        DateTime? modified = parentFtUpdated is DateTime ? (DateTime?)(DateTime)parentFtUpdated : null;
                        var g = parent.GlobalID;
                        if (baselineAsStored.HasValue)
                        {
                            // With a stored baseline the walk stops at the first ancestor whose
                            // _FTUPDATED is a DateTime earlier than the baseline, provided it is a
                            // regular folder or a project whose update ticks equal its imported
                            // date; an older project with a different import date is still added
                            // and the walk goes on. Without a baseline every ancestor is added.
                            if (modified.HasValue && modified.Value.Ticks < baselineAsStored.Value.Ticks && (!parent.IsProject || modified.Value.Ticks == GetExplorerProjectImportedDate(g)))
                            {
                                break;
                            }
                        }

                        result.Add(new PublishSourceItemProviderItem
                        {
                            ItemID = g,
                            Name = parent.DisplayName,
                            RenderOptions = string.Empty,
                            PublishOptions = string.Empty,
                            Priority = priority--,
                        });

                        parent = parent.ParentFolder;
                    }
                }
            }
        }

        /// <summary>
        /// Adds changed projects with a priority equal to their nesting depth among the returned
        /// projects and, when a stored baseline exists, also adds regular folders with priority
        /// 100. With no stored baseline only projects are reported. Projects are skipped by the
        /// same import-date test as documents; regular folders are not tested.
        /// </summary>
        private static void FindFolderAndProjects(List<PublishSourceItemProviderItem> result, BCRepository repository, bool enableProjectSupport, MeridianDmsSettings settings, DateTime? baselineAsStored, DateTime? baseline, Func<string, long> GetExplorerImportedDate)
        {
            // Requested in order, these land at indexes 2 to 5 of each row; the third entry is
            // read at index 4 as the parent folder ID, and the fourth at index 5, where a
            // non-empty string marks the folder as a project.
            List<string> propDefFullNames = new List<string> {
                        "_FTUPDATED",
                        "COMMONPROPERTYSET._DISPLAYNAME",
                        "*XC4800880716f11d1b47b000000000000%",
                        "__WORKFLOW_PROJECT",
                    };

            var iFTUpdated = 2;
            var iDisplayName = 3;
            var iFolder = 4;
            var iProjectDefId = 5;

            using (var rcProjects = RunSelectSimpleFolderQuery(repository, propDefFullNames, baseline))
            {
                if (rcProjects != null && rcProjects.RowCount > 0)
                {
                    var projects = new List<FolderItem>();
                    var tableFolders = new List<FolderItem>();
                    var parentFolderIDs = new List<string>();
                    // A null stored baseline means a full scan, and then GetFoldersFromTV discards
                    // regular folders instead of collecting them.
                    var projectsOnly = baselineAsStored == null;
                    // Fills the three lists in one pass over the rows. parentFolderIDs collects
                    // only the parents of regular folders, so the removal that follows drops only
                    // regular folders that are parents of other regular folder rows, compared
                    // case-sensitively; a folder whose only children are projects stays.
                    GetFoldersFromTV(MAX_BATCHSIZE, iFTUpdated, iDisplayName, iFolder, iProjectDefId, rcProjects, tableFolders, projects, parentFolderIDs, projectsOnly, enableProjectSupport);

                    // remove all folders that also show up as parents
                    tableFolders.RemoveAll(p => parentFolderIDs.Contains(p.ID));

                    // create a dictionary of just these entries given that we need the depth
                    var projectsDict = new Dictionary<string, FolderItem>();
                    // Keys are upper-cased with the invariant culture; Add throws
                    // ArgumentException if two project rows have IDs that are equal after
                    // upper-casing.
                    foreach (var c in projects)
                    {
                        projectsDict.Add(c.ID.ToUpperInvariant(), c);
                    }
                    foreach (var p in projects)
                    {
                        var needToCheckPreviousImport = true;
                        {
                            if (baselineAsStored.HasValue)
                            {
                                if (p.FTUpdated.HasValue)
                                {
                                    if (p.FTUpdated.Value.Ticks < baselineAsStored.Value.Ticks)
                                    {
                                        if (p.FTUpdated.Value.Ticks == GetExplorerImportedDate(p.ID))
                                        {
                                            needToCheckPreviousImport = false;
                                        }
                                    }
                                }
                            }
                        }

                        if (needToCheckPreviousImport)
                        {
                            // GetDepth gets the project's own key upper-cased, so a project whose
                            // parent is not a returned project gets 1, a project directly under it
                            // 2, and so on.
                            var item = new PublishSourceItemProviderItem
                            {
                                ItemID = p.ID,
                                Name = p.Name,
                                RenderOptions = string.Empty,
                                PublishOptions = string.Empty,
                                Priority = GetDepth(projectsDict, p.ID.ToUpperInvariant())
                            };

                            result.Add(item);
                        }
                    }

                    // if project only is false then we need to also report folders that don't correspond to projects
                    if (!projectsOnly)
                    {
                        foreach (var regular in tableFolders)
                        {
                            // regular folders get a fixed priority instead of their depth
                            var item = new PublishSourceItemProviderItem
                            {
                                ItemID = regular.ID,
                                Name = regular.Name,
                                RenderOptions = string.Empty,
                                PublishOptions = string.Empty,
                                Priority = 100
                            };

                            result.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts how many returned projects form the chain ending at key, following ParentID
        /// recursively until a key is empty or missing from the dictionary. Parent IDs are looked
        /// up as stored, without upper-casing, against the upper-cased keys. Example: A with parent
        /// X not in the map, B under A, C under B: GetDepth(C) = 1 + GetDepth(B) = 1 + 1 +
        /// GetDepth(A) = 1 + 1 + 1 + 0 = 3.
        /// </summary>
        private static int GetDepth(Dictionary<string, FolderItem> collection, string key)
        {
            if (!string.IsNullOrEmpty(key) && collection.ContainsKey(key))
            {
                var item = collection[key];
                if (item != null)
                {
                    return 1 + GetDepth(collection, item.ParentID);
                }
            }

            return 0;
        }

        /// <summary>
        /// Splits folder rows into regular folders and projects. A row goes to the project list
        /// only when its project column is a non-empty string and enableProjectSupport is true;
        /// otherwise it counts as a regular folder and is kept, with its parent ID, only when
        /// projectsOnly is false. So a full scan with project support off collects nothing. The
        /// MAX_BATCHSIZE parameter hides the class constant inside this method.
        /// </summary>
        private static void GetFoldersFromTV(int MAX_BATCHSIZE, int pFtUpdatedIndex, int pDisplayNameIndex, int pFldIndex, int pProjectDefinitionID, BCReadOnlyCollection<BCFolder> tableProjects, List<FolderItem> regularFolderItems, List<FolderItem> projectFolderItems, List<string> parentFolderIDs, bool projectsOnly, bool enableProjectSupport)
        {
            var numberOfRowsBeingDownloaded = tableProjects.RowCount;

            for (int i = 0; i < numberOfRowsBeingDownloaded; i += MAX_BATCHSIZE)
            {
                var count = Math.Min(MAX_BATCHSIZE, numberOfRowsBeingDownloaded - i);

                var a = tableProjects.GetMultipleRowColumns(i, count) as object[];

                for (int j = 0; j < count; j++)
                {
                    var rec = a[j] as object[];

                    if (rec != null)
                    {
                        // A non-string parent value becomes an empty string, which GetDepth treats
                        // as the end of the chain.
                        var ParentID = rec[pFldIndex] is string ? (rec[pFldIndex].ToString()) : string.Empty;

                        var item = new FolderItem
                        {
                            ID = rec[0].ToString(),
                            Name = rec[pDisplayNameIndex] is string ? (rec[pDisplayNameIndex].ToString()) : string.Empty,
                            ParentID = ParentID,
                            Done = false,
                            FTUpdated = null,
                            IsProject = rec[pProjectDefinitionID] is string && !string.IsNullOrEmpty((string)rec[pProjectDefinitionID]),
                        };

                        // FTUpdated stays null when the column is not a DateTime, and such a
                        // project is never skipped by the import-date test.
                        if (rec[pFtUpdatedIndex] is DateTime)
                        {
                            item.FTUpdated = new DateTime(((DateTime)rec[pFtUpdatedIndex]).Ticks, DateTimeKind.Utc);
                        }

                        if (!item.IsProject || !enableProjectSupport)
                        {
                            if (!projectsOnly)
                            {
                                regularFolderItems.Add(item);
                                parentFolderIDs.Add(item.ParentID);
                            }
                        }
                        else
                        {
                            projectFolderItems.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the deleted items from Meridian.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="baseline">Base time.</param>
        /// <returns>Collection of GlobalId of deleted things.</returns>
        internal static List<string> GetDeletedItemsFromMeridian(BCRepository repository, DateTime? baseline)
        {
            // Returns an empty list for a null baseline and for a repository whose underlying
            // object does not implement IAMDocumentRepository22, so both cases look as if nothing
            // was deleted.
            var globalIDs = new List<string>();

            if (baseline == null)
            {
                return globalIDs;
            }

            if (repository.UnderlyingObject is IAMDocumentRepository22)
            {
                DateTime now = repository.ServerTime;
                // Throws when the baseline is at or after the server's clock, since no window
                // exists to query.
                if (now > baseline)
                {
                    BCTableView view = null;
                    var numberOfRowsRetrieved = 0;
                    try
                    {
                        // Queries from one second before the baseline to 100 milliseconds before
                        // server time: a baseline of 10:00:00 and server time 10:05:00 ask for
                        // 09:59:59 to 10:04:59.900. The baseline is used as passed, with no
                        // transaction-span widening.
                        view = repository.GetDeletedObjects(baseline.Value.AddSeconds(-1), now.AddMilliseconds(-100));
                        numberOfRowsRetrieved = view.RowCount;
                    }
                    catch (Exception e)
                    {
                        // A failed query is logged as a warning and yields an empty list instead
                        // of an exception, so a caller cannot tell it apart from no deletions.
                        LogFacade.WriteWarning(string.Format("Error while detecting deleted items for {0}. \r\nServer time: {1} \r\nBase time: {2} \r\n\r\n{3}", repository.Name, now.ToUniversalTime().ToString("d-M-yyyy hh:mm:ss.FFF UTC"), baseline.Value.ToUniversalTime().ToString("d-M-yyyy hh:mm:ss.FFF UTC"), e.Message), LogCategory.PublisherWarning);
                        numberOfRowsRetrieved = 0;
                    }

                    for (int i = 0; i < numberOfRowsRetrieved; i += MAX_BATCHSIZE)
                    {
                        var count = Math.Min(MAX_BATCHSIZE, numberOfRowsRetrieved - i);

                        var a = view.GetMultipleRowColumns(i, count) as object[];

                        for (int j = 0; j < count; j++)
                        {
                            var rec = a[j] as object[];

                            if (rec != null)
                            {
                                // Column 0 of each deleted-object row is the ID reported.
                                var id = rec[0].ToString();
                                globalIDs.Add(id);
                            }
                        }
                    }
                }
                else
                {
                    throw new Exception("Invalid baseline value");
                }
            }

            return globalIDs;
        }

        /// <summary>
        /// Returns the raw _FTUPDATED ticks marked as UTC, without converting them, or null when
        /// the attribute is null or DBNull; any other non-DateTime value makes the cast throw.
        /// </summary>
        internal static DateTime? GetFTUpdated(BCFSObject fso)
        {
            var val = fso.Extendable.GetAttribute("_FTUPDATED");
            if (val != null && val != System.DBNull.Value)
            {
                return new DateTime(((DateTime)val).Ticks, DateTimeKind.Utc);
            }
            return null;
        }

        /// <summary>
        /// Reads every document of the collection, with no changed-since filter, into states keyed
        /// by global ID, opening its own repository from the vault and disposing it at the end.
        /// Missing or bad values are replaced rather than dropped, so each readable row gives one
        /// state.
        /// </summary>
        internal static List<FSObjectState> GetAllDocumentStates(MeridianSpecification vault, string collectionName)
        {
            var result = new List<FSObjectState>();
            var propDefsFullName = new List<string> {
                    "_FTUPDATED",
                    "AMVersionablePropertySet._VERSIONNUMBER",
                    "AMFSObjectPropertySet._MODIFIED",
                    "AMDocumentPropertySet._GLOBALID",
                };

            // Requested properties start at row index 2, in request order.
            var iFTUpdated = 2;
            var iRevisionNumber = 3;
            var iModified = 4;
            var iGlobalID = 5;

            using (var repository = new BCRepository(vault.DataStore, vault.Server))
            {
                var rcDocs = RunSelectSimpleItemQuery(repository, collectionName, propDefsFullName, null);
                var numberOfRowsBeingDownloaded = rcDocs.RowCount;
                for (int i = 0; i < numberOfRowsBeingDownloaded; i += MAX_BATCHSIZE)
                {
                    var count = Math.Min(MAX_BATCHSIZE, numberOfRowsBeingDownloaded - i);

                    var a = rcDocs.GetMultipleRowColumns(i, count) as object[];

                    for (int j = 0; j < count; j++)
                    {
                        var rec = a[j] as object[];

                        if (rec != null)
                        {
                            var id = rec[0].ToString();

                            string rev = rec[iRevisionNumber] is string ? (rec[iRevisionNumber].ToString()) : string.Empty;
                            var globalID = rec[iGlobalID] is string ? (rec[iGlobalID].ToString()) : string.Empty;

                            // Modified fallbacks differ by case: a non-null value that is not a
                            // DateTime, such as DBNull, logs an error and becomes the current UTC
                            // time, while a null value logs an error and becomes 1 January 1900.
                            DateTime modified = DateTime.UtcNow;
                            var dt = rec[iModified];
                            if (dt != null)
                            {
                                try
                                {
                                    modified = (DateTime)dt;
                                }
                                catch (Exception ex)
                                {
                                    modified = DateTime.UtcNow;
                                    LogFacade.WriteError("Invalid modification date. Document ID: " + id + " " + ex, LogCategory.PublisherError);
                                }
                            }
                            else
                            {
                                LogFacade.WriteError("Modification date has no value. Document ID: " + id, LogCategory.PublisherError);
                                modified = new DateTime(1900, 1, 1);
                            }

                            // A non-DateTime _FTUPDATED becomes the current UTC time; the value is
                            // then marked as UTC without conversion.
                            DateTime ftUpdated = rec[iFTUpdated] is DateTime ? (DateTime)rec[iFTUpdated] : DateTime.UtcNow;

                            // Documents with no global ID string fall back to their ID, so
                            // GlobalID can hold either kind of identifier.
                            var item = new FSObjectState
                            {
                                GlobalID = string.IsNullOrEmpty(globalID) ? id : globalID,
                                Modified = modified,
                                RevisionNumber = rev,
                                FTUpdated = new DateTime(ftUpdated.Ticks, DateTimeKind.Utc),
                            };

                            result.Add(item);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same full scan over all folders, keeping only rows whose __WORKFLOW_PROJECT value at
        /// index 3 is a non-empty string; the folder ID in column 0 is stored as GlobalID, and a
        /// non-DateTime _FTUPDATED becomes the current UTC time. No project-support setting is
        /// consulted here.
        /// </summary>
        internal static List<FSObjectState> GetAllProjectStates(MeridianSpecification vault)
        {
            var result = new List<FSObjectState>();

            using (var repository = new BCRepository(vault.DataStore, vault.Server))
            {
                var propDefsFullName = new List<string> {
                        "_FTUPDATED",
                        "__WORKFLOW_PROJECT",
                    };

                var rcFolders = RunSelectSimpleFolderQuery(repository, propDefsFullName, null);
                var numberOfRowsBeingDownloaded = rcFolders.RowCount;
                for (int i = 0; i < numberOfRowsBeingDownloaded; i += MAX_BATCHSIZE)
                {
                    var count = Math.Min(MAX_BATCHSIZE, numberOfRowsBeingDownloaded - i);

                    var a = rcFolders.GetMultipleRowColumns(i, count) as object[];

                    for (int j = 0; j < count; j++)
                    {
                        var rec = a[j] as object[];

                        if (rec != null)
                        {
                            var id = rec[0].ToString();
                            DateTime ftUpdated = rec[2] is DateTime ? (DateTime)rec[2] : DateTime.UtcNow;

                            var isProject = rec[3] is string && !string.IsNullOrEmpty((string)rec[3]);

                            if (isProject)
                            {
                                var item = new FSObjectState
                                {
                                    GlobalID = id,
                                    FTUpdated = new DateTime(ftUpdated.Ticks, DateTimeKind.Utc)
                                };

                                result.Add(item);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the modified flag for documents.
        /// </summary>
        /// <param name="vault">The vault.</param>
        /// <param name="globalIds">The global ids.</param>
        internal static void SetModifiedFlagForDocuments(MeridianSpecification vault, List<string> globalIds)
        {
            // Marks each document, looked up by global ID, for full-text reindexing. A null list
            // does nothing.
            if (globalIds == null)
            {
                return;
            }

            // The outer loop has no increment; the inner loop advances k, handling at most 500 IDs
            // per repository and committing each chunk before opening the next. 1,200 IDs use
            // three repositories with 500, 500 and 200 IDs, and a failure in a later chunk leaves
            // the earlier commits in place.
            for (var k = 0; k < globalIds.Count;)
            {
                using (var repository = new BCRepository(vault.DataStore, vault.Server))
                {
                    for (var j = 500; j > 0 && k < globalIds.Count; j--, k++)
                    {
                        var doc = default(BCDocument);

                        var globalId = globalIds[k];
                        try
                        {
                            // A global ID is first translated to a document ID; IDs that fail
                            // either step are skipped without logging.
                            var documentId = repository.GetDocumentIDWithGlobalID(globalId);
                            doc = repository.GetFSObject(documentId) as BCDocument;
                        }
                        catch
                        {
                            doc = null;
                        }

                        if (doc != null)
                        {
                            doc.SetFullTextReindex();
                        }
                    }

                    repository.Commit();
                }
            }
        }

        /// <summary>
        /// Sets the modified flag for projects.
        /// </summary>
        /// <param name="vault">The vault.</param>
        /// <param name="globalIds">The global ids.</param>
        internal static void SetModifiedFlagForProjects(MeridianSpecification vault, List<string> globalIds)
        {
            // Same chunking and commit pattern as SetModifiedFlagForDocuments, but projects are
            // loaded directly by global ID with no translation step, and a loaded object that is
            // not a BCProject is skipped.
            if (globalIds == null)
            {
                return;
            }

            // One property, Modified, is written from two value lists: false, then true.
            var propNames = new List<string>();
            propNames.Add(Synchronization.LongPropertyNames.Modified);

            var userValues = new List<object>();
            userValues.Add(false);

            var predefValues = new List<object>();
            predefValues.Add(true);

            for (var k = 0; k < globalIds.Count;)
            {
                using (var repository = new BCRepository(vault.DataStore, vault.Server))
                {
                    for (var j = 500; j > 0 && k < globalIds.Count; j--, k++)
                    {
                        var folder = default(BCProject);

                        var globalId = globalIds[k];
                        try
                        {
                            folder = repository.GetFSObject(globalId) as BCProject;
                        }
                        catch
                        {
                            folder = null;
                        }

                        if (folder != null)
                        {
                            // Saves false and then true with the UNIQUEVERSION flag, in that
                            // order, so the last value written is true; swapping the two calls
                            // would leave false as the last value.
                            repository.SavePropertyValues(folder, propNames, userValues, PropertyDefFlags.UNIQUEVERSION);
                            repository.SavePropertyValues(folder, propNames, predefValues, PropertyDefFlags.UNIQUEVERSION);
                        }
                    }

                    repository.Commit();
                }
            }
        }

        /// <summary>
        /// One folder row as read by GetFoldersFromTV; ID and ParentID are the raw strings from the
        /// row, and FTUpdated is null when the row had no DateTime update value.
        /// </summary>
        internal class FolderItem
        {
            internal string ID { get; set; }

            internal string ParentID { get; set; }

            internal string Name { get; set; }

            internal bool Done { get; set; }

            internal DateTime? FTUpdated { get; set; }

            internal bool IsProject { get; set; }
        }
    }
}
