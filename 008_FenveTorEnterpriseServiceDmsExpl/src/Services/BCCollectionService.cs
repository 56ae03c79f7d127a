/*
 * Exposes a per-call WCF service that handles collection and package requests by forwarding them
 * to ExplorerServerHelper.CollectionsService and turning the results into Cydetor contract objects
 * through Utils. Methods that take a Meridian document ID first call the private resolver, which
 * looks the ID up as a document and, failing that, as a tag. The package lookup, add and remove
 * methods then act on whichever revision ID the resolver found. Creating or updating a collection
 * may first turn a project name into a project ID through PublishService. Each call gets a new
 * instance, so no state is shared between requests.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Dms.Explorer.Support;
using System.ServiceModel;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.Contracts.DataContracts;
namespace FenveTor.EnterpriseService.Dms.Explorer.Services
{
    ///
    /// This is the service with which the client “chats” most – and searching is usually
    /// the favorite client activity. The GetCollections function provides this
    /// capability. Another useful function is GetCollectionDocuments.
    /// This function queries the document IDs that are already known to be in a given
    /// collection. In this case, the client doesn’t even need to filter the objects, because
    /// that filter will be added by the business layer to operate on the documents in a
    /// specific collection.
    ///
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class BCCollectionService : EnterpriseServiceBase, IBCCollectionsService
    {

        ///
        /// Get all collections
        ///
        public Collection<CydetorCollection> GetAllCollections(string repositoryName, int pageIndex = 0, int pageSize = int.MaxValue)
        {
            // Only public collections are requested, with no contains text, revision IDs or extra
            // filters, sorted by name ascending because orderDesc is false; the defaults ask for
            // page 0 holding up to int.MaxValue items.
            return
                Utils.ConvertToCydetorCollections(
                    ExplorerServerHelper.CollectionsService.GetCollections(repositoryName,
                        StaticCollectionType.Public, null, null, null, null,
                        StaticCollectionProperty.Name, false, pageIndex, pageSize));
        }

        ///
        /// Get all packages
        ///
        public Collection<CydetorCollection> GetPackagesForDocument(string repositoryName, string meridianDocumentID, int pageIndex = 0, int pageSize = int.MaxValue)
        {
            // This filter list stays empty; it is passed as a non-null list, so only the type and
            // revision ID narrow the package query.
            var list = new List<StaticCollectionFilter> { };

            // convert Meridian document ID to corresponding Explorer IDs
            string documentRevisionID = string.Empty, tagRevisionID = string.Empty;

            // Both IDs start as empty strings and the resolver fills at most one of them; when the
            // ID matches a document, the tag lookup is not tried.
            ResolveExplorerRevisionIDFromMeridianID(repositoryName, meridianDocumentID, ref documentRevisionID, ref tagRevisionID);

            // When the ID is found neither as a document nor as a tag, the method returns null
            // rather than an empty collection, so callers must check for null.
            if (string.IsNullOrEmpty(documentRevisionID) && string.IsNullOrEmpty(tagRevisionID))
            {
                return null;
            }

            // The revision ID that was not found is sent as an empty string, not null.
            return
                Utils.ConvertToCydetorCollections(
                    ExplorerServerHelper.CollectionsService.GetCollections(repositoryName,
                        StaticCollectionType.Package, null, documentRevisionID, tagRevisionID, list,
                        StaticCollectionProperty.Name, false, pageIndex, pageSize));
        }

        public Collection<CydetorCollection> GetCollections(string repositoryName, StaticCollectionType typeFilter,
            string containsFilter, string documentRevisionID, string tagRevisionID,
            List<StaticCollectionFilter> filters, StaticCollectionProperty orderBy, bool orderDesc,
            int pageIndex, int pageSize)
        {
            // Incoming filters are copied into new StaticCollectionFilter objects with the same
            // Property, Value and Operator; a null filters argument becomes an empty list, so the
            // downstream query never receives null.
            var colFilters = new List<StaticCollectionFilter>();
            if (filters != null)
            {
                foreach (StaticCollectionFilter filter in filters)
                {
                    colFilters.Add(new StaticCollectionFilter(filter.Property, filter.Value, filter.Operator));
                }
            }

            return
                Utils.ConvertToCydetorCollections(
                    ExplorerServerHelper.CollectionsService.GetCollections(repositoryName,
                        typeFilter, containsFilter, documentRevisionID, tagRevisionID, colFilters,
                        orderBy, orderDesc, pageIndex, pageSize));
        }

        ///
        /// Creates a new collection or updates an existing one (using coll.ID to do that detection).
        ///
        public CydetorCollection CreateOrUpdateCollection(string repositoryName, CydetorCollection collData)
        {
            // The project is looked up by name only when ProjectID is zero or negative and
            // ProjectName is not blank; for example, ProjectID 0 with ProjectName "A" triggers the
            // lookup, while ProjectID 5 sends the given name through unchanged.
            if (collData.ProjectID <= 0 && !String.IsNullOrWhiteSpace(collData.ProjectName))
            {
                var area = ExplorerServerHelper.PublishService.GetAreaFromPath(repositoryName, null, collData.ProjectName);
                if (area != null)
                {
                    // The caller's collData object is changed in place, with the ID and name taken
                    // from the area; int.Parse throws if the area ID is not numeric.
                    collData.ProjectID = int.Parse(area.ID);
                    collData.ProjectName = area.Name;
                }
                else
                {
                    // An unknown project stops the request here, before any collection is created
                    // or updated.
                    throw new ArgumentException(
                                "The project that you are trying to relay with a package " +
                                "doesn't exist in the Explorer repository. It might not have " +
                                "been synchronized yet. Try again later or contact a system " +
                                "administrator.");
                }
            }

            // Every field, including collData.ID, is forwarded in one call, and the Collections
            // service decides whether to create or update.
            return
                Utils.ConvertToCydetorCollection(
                    ExplorerServerHelper.CollectionsService.CreateOrUpdateCollections(repositoryName,
                        collData.ID, collData.Name, collData.Type, collData.Shared, collData.Description,
                        collData.Recipient, collData.IncludeContent, collData.JobName, collData.Note,
                        collData.ProjectID, collData.ProjectName, collData.Options));
        }

        ///
        /// Returns a collection with the specified ID.
        ///
        public CydetorCollection GetCollectionByID(string repositoryName, int collectionID)
        {
            return
                Utils.ConvertToCydetorCollection(
                    ExplorerServerHelper.CollectionsService.GetCollectionByID(repositoryName, collectionID));
        }

        ///
        /// Returns a collection with the specified name.
        ///
        public CydetorCollection GetCollectionByName(string repositoryName, string name)
        {
            return
                Utils.ConvertToCydetorCollection(
                    ExplorerServerHelper.CollectionsService.GetCollectionByName(repositoryName, name));
        }

        ///
        /// Returns a collection with the specified name.
        ///
        public CydetorCollection GetPackageByName(string repositoryName, string name)
        {
            return
                Utils.ConvertToCydetorCollection(
                    ExplorerServerHelper.CollectionsService.GetPackageByName(repositoryName, name));
        }

        ///
        /// Gets the collection's entry properties, including the entry revision ID. This gets all document entries.
        ///
        public List<CydetorCollectionEntry> GetCollectionDocuments(string repositoryName, int collectionID,
            List<string> propertyNames)
        {
            // add document ID to the output
            if (propertyNames == null)
            {
                // A null list is replaced with a new one; a list supplied by the caller is changed
                // in place by the Adds below.
                propertyNames = new List<string>();
            }

            string meridianDocumentIDPropString = SystemProperty.MERIDIANDOCUMENTID.ToString();

            // The check ignores case (the third argument is true), so a caller's
            // "meridiandocumentid" already counts and is not added twice.
            if (propertyNames.Find(s => string.Compare(s, meridianDocumentIDPropString, true) == 0) == null)
            {
                propertyNames.Add(meridianDocumentIDPropString);
            }

            // add global ID to the output, for matching document entries with tag entries incase both are included in the collection
            string dGID = SystemProperty.DOCUMENTGLOBALID.ToString();
            // The same case-insensitive check is used so the global ID property appears only once
            // in the list.
            if (propertyNames.Find(s => string.Compare(s, dGID, true) == 0) == null)
            {
                propertyNames.Add(dGID);
            }

            // The null is cast to DocumentCollection so the call resolves to the overload that
            // takes that type.
            return
            Utils.ConvertToCydetorCollectionEntries(
                ExplorerServerHelper.CollectionsService.GetCollectionDocuments(repositoryName, collectionID,
                    propertyNames, (DocumentCollection)null));
        }

        ///
        /// Family - Add a document to a collection
        ///
        public int AddDocumentToCollection(string repositoryName, int collectionID, string meridianDocumentID, string options = "")
        {
            // convert Meridian document ID to corresponding Explorer IDs
            string documentRevisionID = string.Empty, tagRevisionID = string.Empty;

            ResolveExplorerRevisionIDFromMeridianID(repositoryName, meridianDocumentID, ref documentRevisionID, ref tagRevisionID);

            // This is set by the out parameter of the add call in whichever branch runs.
            List<int> outOfScopeItems = null;
            if (!string.IsNullOrEmpty(documentRevisionID))
            {
                // The revision ID is parsed into a one-element list; int.Parse throws if the
                // resolved ID is not numeric.
                var addedDocumentIDs = ExplorerServerHelper.CollectionsService.AddToCollectionByRevisionID(repositoryName, collectionID,
                        BusinessObjectCategory.Document, new List<int> { int.Parse(documentRevisionID) }, false, options, out outOfScopeItems);
                // Any item reported as out of scope causes an ArgumentException; the check runs
                // after the add call has returned.
                if (outOfScopeItems.Count > 0)
                {
                    throw new ArgumentException("The document that you are trying to add is out of collection scope.");
                }
                // FirstOrDefault returns 0 when the call reports no added IDs.
                return addedDocumentIDs.FirstOrDefault();
            }
            else if (!string.IsNullOrEmpty(tagRevisionID))
            {
                // When no document matched, the tag revision ID is added under the Tag category,
                // with the same scope check.
                var addedTagIDs = ExplorerServerHelper.CollectionsService.AddToCollectionByRevisionID(repositoryName, collectionID,
                        BusinessObjectCategory.Tag, new List<int> { int.Parse(tagRevisionID) }, false, options, out outOfScopeItems);
                if (outOfScopeItems.Count > 0)
                {
                    throw new ArgumentException("The object tag that you are trying to add is out of collection scope.");
                }
                return addedTagIDs.FirstOrDefault();
            }
            else
            {
                // Neither lookup found the ID, so adding fails with an exception, unlike removal,
                // which does nothing in this case.
                throw new ArgumentException(
                            "The document that you are trying to add " +
                            "doesn't exist in the Explorer repository. It might not have " +
                            "been synchronized yet. Try again later or contact a system " +
                            "administrator.");
            }
        }

        ///
        /// Family - Remove a document from the specified collection
        ///
        public void RemoveDocumentFromCollection(string repositoryName, int collectionID, string meridianDocumentID)
        {
            // convert Meridian document ID to corresponding Explorer IDs
            string documentRevisionID = string.Empty, tagRevisionID = string.Empty;

            ResolveExplorerRevisionIDFromMeridianID(repositoryName, meridianDocumentID, ref documentRevisionID, ref tagRevisionID);

            // When the ID resolves to neither a document nor a tag, no branch runs and the method
            // returns without error.
            if (!string.IsNullOrEmpty(documentRevisionID))
            {
                ExplorerServerHelper.CollectionsService.RemoveFromCollectionByRevisionID(repositoryName, collectionID,
                    BusinessObjectCategory.Document, new List<int> { int.Parse(documentRevisionID) });
            }
            else if (!string.IsNullOrEmpty(tagRevisionID))
            {
                ExplorerServerHelper.CollectionsService.RemoveFromCollectionByRevisionID(repositoryName, collectionID,
                    BusinessObjectCategory.Tag, new List<int> { int.Parse(tagRevisionID) });
            }
        }

        ///
        /// Search the existence of specified document in Explorer, get its corresponding Explorer IDs
        ///
        private static void ResolveExplorerRevisionIDFromMeridianID(string repositoryName, string meridianDocumentID, ref string documentRevisionID, ref string tagRevisionID)
        {
            // resolve meridian ID to explorer revision ID and tag revision ID(either can be null)

            var knownRevision = ExplorerServerHelper.PublishService.TryGetItemByGlobalID(repositoryName,
                BusinessObjectCategory.Document, meridianDocumentID);
            // The document lookup wins; returning here leaves tagRevisionID untouched.
            if (knownRevision != null)
            {
                documentRevisionID = knownRevision.RevisionID;
                return;
            }

            // Only an ID with no document match is tried as a tag; if this lookup also returns
            // null, both ref values keep what the caller passed in.
            var knownMultipageTag = ExplorerServerHelper.PublishService.TryGetItemByGlobalID(repositoryName,
                BusinessObjectCategory.Tag, meridianDocumentID);
            if (knownMultipageTag != null)
            {
                tagRevisionID = knownMultipageTag.RevisionID;
            }
        }
    }
}
