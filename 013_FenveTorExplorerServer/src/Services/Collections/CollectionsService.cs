/*
 * Serves collection and export-package requests: listing, reading, creating, updating and deleting
 * collections, adding or removing documents and object tags by revision ID, and recording package
 * state, items, manifests and final URLs. User-facing methods pass the current explorer user ID
 * and group IDs from Context to CollectionsManager. They turn the returned DbProcessingList rows
 * into StaticCollection objects through the Convert overloads. Convert applies
 * RequireViewPermission, so packages are visible only to holders of one of four export or package
 * global permissions. The package-processing methods pass user ID -1 and an empty group list in
 * place of the current user's. Those methods do no permission checks in this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility.SignalR;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Business;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Services.Core;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer.Security;
using FenveTor.Logging;
using FenveTor.Explorer.Common;
using FenveTor.EnterpriseService.ServerUtility.Security;
using FenveTor.EnterpriseService.Common;
using FenveTor.Afx.Extensions;

namespace FenveTor.ExplorerServer.Services.Collections
{
    public class CollectionsService 
        : ServiceBase, ICollectionsService
    {
        #region Constructors

        public CollectionsService(Services.ServiceFacade sf, BusinessFacade facade, BusinessManagers bl, ILogger logger, bool requiresRepository)
            : base(sf, facade, bl, logger, requiresRepository)
        { }

        #endregion

        #region  Interface Methods

        #region ICollectionsService

        public virtual StaticCollectionCollection GetCollectionsForCurrentUser(string repositoryName, bool loadCounters = false)
        {
            // Fixed query arguments: no text filter, and the first page with page size
            // int.MaxValue, so every matching row comes back in one page.
            string containsFilter = string.Empty;
            int pageIndex = 0;
            int pageSize = int.MaxValue;
            int actualCount = 0;
            List<StaticCollectionFilter> filters = new List<StaticCollectionFilter>();
            // Only Permanent collections are returned. This is enforced through a Type equality
            // filter rather than a separate parameter.
            filters.Add(new StaticCollectionFilter(StaticCollectionProperty.Type, StaticCollectionType.Permanent, StaticCollectionFilterOperatorKind.Equal));

            // Both containing-revision arguments are -1, which is the value GetCollections uses
            // when no revision ID string is given. Rows are sorted by Name ascending, and counters
            // are loaded only when the caller asks.
            List<DbProcessingList> cs = CollectionsManager.GetCollections(CurrentExplorerUserGroupIDs, CurrentExplorerUserID,
                containsFilter, -1, -1, filters, StaticCollectionProperty.Name, false, pageIndex, pageSize, out actualCount, loadCounters);

            // Convert skips rows the user may not view but keeps the manager's actualCount as
            // ActualRowCount, so the count can exceed the number of items.
            return Convert(cs, actualCount, SystemManager);
        }

        public virtual StaticCollection GetCollectionByID(string repositoryName, int collectionID)
        {
            // Convert returns null when the manager finds no row. For a package the user may not
            // view, it throws UnauthorizedAccessException.
            DbProcessingList cs = CollectionsManager.GetCollectionByID(collectionID, CurrentExplorerUserID, CurrentExplorerUserGroupIDs);

            return Convert(cs, SystemManager);
        }

        public virtual StaticCollection GetCollectionByName(string repositoryName, string name)
        {
            DbProcessingList cs = CollectionsManager.GetCollectionByName(name, CurrentExplorerUserID, CurrentExplorerUserGroupIDs);

            return Convert(cs, SystemManager);
        }

        public virtual StaticCollection GetPackageByName(string repositoryName, string name)
        {
            DbProcessingList cs = CollectionsManager.GetPackageByName(name, CurrentExplorerUserID, CurrentExplorerUserGroupIDs);

            return Convert(cs, SystemManager);
        }

        public virtual StaticCollection GetPackage(string repositoryName, int packageID)
        {
            // The lookup uses user ID -1 and an empty group list instead of the current user's
            // identity.
            DbProcessingList cs = CollectionsManager.GetCollectionByID(packageID, -1, new List<int>());

            // A missing row and any non-package type both yield null. A package still goes through
            // Convert's view check below.
            if (cs == null || cs.Type != StaticCollectionType.Package)
            {
                // don't throw exception just return a null
                return null;
            }

            return Convert(cs, SystemManager);
        }

        public virtual StaticCollectionCollection GetCollections(string repository, StaticCollectionType typeFilter, string containsFilter, 
            string documentRevisionID, string tagRevisionID, List<StaticCollectionFilter> filters,
            StaticCollectionProperty orderBy, bool orderDesc, int pageIndex, int pageSize)
        {
            int actualCount = 0;

            // A null filter list is replaced so the Type filter can always be added.
            if (filters == null)
            {
                filters = new List<StaticCollectionFilter>();
            }
            // The Type filter is appended to the list object the caller passed, not to a copy.
            filters.Add(new StaticCollectionFilter(StaticCollectionProperty.Type, typeFilter, StaticCollectionFilterOperatorKind.Equal));

            // A null or empty revision ID string maps to -1. Otherwise the string is resolved to
            // an internal item ID through SystemManager. Example: "" gives -1, and a non-empty
            // string gives whatever ResolveItemID returns.
            int containingDocumentRevisionID = string.IsNullOrEmpty(documentRevisionID) ? -1 : SystemManager.ResolveItemID(BusinessObjectCategory.Document, null, documentRevisionID);
            int containingObjectTagRevisionID = string.IsNullOrEmpty(tagRevisionID) ? -1 : SystemManager.ResolveItemID(BusinessObjectCategory.ObjectTag, null, tagRevisionID);

            List<DbProcessingList> cs = CollectionsManager.GetCollections(CurrentExplorerUserGroupIDs, CurrentExplorerUserID,
                containsFilter, containingDocumentRevisionID, containingObjectTagRevisionID, filters, orderBy, orderDesc, pageIndex, pageSize, out actualCount, false);

            return Convert(cs, actualCount, SystemManager);
        }

        public virtual PropertyValueCollection GetDistinctValues(string repository, string containsFilter, 
            StaticCollectionProperty property, string documentRevisionID, string tagRevisionID,
            List<StaticCollectionFilter> filters, int pageIndex, int pageSize)
        {
            int containingDocumentRevisionID = string.IsNullOrEmpty(documentRevisionID) ? -1 : SystemManager.ResolveItemID(BusinessObjectCategory.Document, null, documentRevisionID);
            int containingObjectTagRevisionID = string.IsNullOrEmpty(tagRevisionID) ? -1 : SystemManager.ResolveItemID(BusinessObjectCategory.ObjectTag, null, tagRevisionID);

            // The values go back exactly as the manager produced them. No Convert or
            // RequireViewPermission step is applied here, and filters are passed unchanged,
            // including null.
            PropertyValueCollection values = CollectionsManager.GetDistinctValues(CurrentExplorerUserGroupIDs, CurrentExplorerUserID, 
                property, containsFilter, containingDocumentRevisionID, containingObjectTagRevisionID, filters, pageIndex, pageSize);

            return values;
        }

        public virtual StaticCollection CreateOrUpdateCollections(string repositoryName, int collectionID, string name, 
            StaticCollectionType type, bool shared, string description, string recipient, int includeContent,
            string jobName, string note,
            int projectID, string projectName, int options)
        {
            DbProcessingList cs = null;
            bool actionDenied = false;
            // create collection
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // A collectionID of zero or less means create; any positive ID means update that
            // collection.
            if ((collectionID <= 0))
            {
                // For a Package this throws unless the user holds ReConfigureExportPermission or
                // ManagePackagePermission. Every other type may always be created.
                RequireCreateCollectionPermission(type, true);
                cs = CollectionsManager.CreateCollection(type, name, description, jobName, recipient, includeContent, shared, out  actionDenied,
                    CurrentExplorerUserID, ExplorerEveryoneGroupID, note,
                    projectID, projectName, options);
                // When the manager reports actionDenied on create, cs becomes null, so Convert
                // returns null to the caller.
                if (actionDenied)
                {
                    // The user does not have permission to change the shared status of a collection (301)
                    cs = null;
                }
            }
            else
            {
                // The shared-status permission is read from the global permissions and handed to
                // the manager, which decides whether the Shared flag may change.
                bool hasChangeCollectionSharedPermission = ExplorerContext.Current.HasGlobalPermission(ItemPermission.ChangeCollectionSharedPermission);
                // Editing a Package needs ReConfigureExportPermission or ManagePackagePermission.
                // Every other type needs EditPermanentCollectionPermission. Missing rights throw
                // before the update runs.
                RequireEditCollectionPermission(type, true);
                CollectionsManager.UpdateCollectionDetails(collectionID, type, name, description, jobName, recipient, includeContent, shared, out actionDenied,
                    CurrentExplorerUserID, CurrentExplorerUserGroupIDs, ExplorerEveryoneGroupID, hasChangeCollectionSharedPermission, note,
                    projectID, projectName, options);

                // The update call returns nothing, so the collection is read back by ID and the
                // stored state after the update is what gets converted and returned.
                cs = CollectionsManager.GetCollectionByID(collectionID, CurrentExplorerUserID, CurrentExplorerUserGroupIDs);
            }


            return Convert(cs, SystemManager);
        }

        public virtual List<StaticCollectionEntry> GetCollectionDocuments(string repositoryName, int collectionID, List<string> propertyNames, DocumentCollection dc)
        {
            // GetCollectionByID acts as a gate. A missing collection yields an empty list, and a
            // package the user may not view throws before any entries are read.
            StaticCollection cs = GetCollectionByID(repositoryName, collectionID);
            if (cs != null)
            {
                return CollectionsManager.GetCollectionDocuments(collectionID, propertyNames, dc, CurrentExplorerUserID, CurrentExplorerUserGroupIDs);
            }

            return new List<StaticCollectionEntry>();
        }


        public virtual void DeleteCollection(string repositoryName, int collectionID)
        {
            // Deletion rules are checked in order: the owner may delete any collection; otherwise
            // a package needs ManagePackagePermission; otherwise the user must belong to one of
            // two named enterprise groups. If the collection is not found or none of these rules
            // apply, UnauthorizedAccessException is thrown with the collection ID.
            DbProcessingList collectionInfo = CollectionsManager.GetCollectionByID(collectionID, CurrentExplorerUserID, CurrentExplorerUserGroupIDs);
            if (collectionInfo != null)
            {
                if (collectionInfo.OwnerID == Context.ExplorerUserID)
                {
                    CollectionsManager.DeleteCollection(collectionInfo.ID, this.CurrentExplorerUserID, this.CurrentExplorerUserGroupIDs);
                    return;
                }

                // RequireManagePackagePermission is called with raiseException true, so a
                // non-owner without ManagePackagePermission gets its exception, not the generic
                // delete error below.
                if (collectionInfo.Type == StaticCollectionType.Package)
                {
                    RequireManagePackagePermission(true);
                    CollectionsManager.DeleteCollection(collectionInfo.ID, this.CurrentExplorerUserID, this.CurrentExplorerUserGroupIDs);
                    return;
                }

                foreach (EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUserGroup g in Context.ESGroups)
                {
                    // Group names are matched by comparing the upper-cased ToString of each group,
                    // so the match ignores letter case. Example: "Repository Configurators"
                    // matches.
                    if (g.ToString().ToUpper() == "APPLICATION ADMINISTRATORS" || g.ToString().ToUpper() == "REPOSITORY CONFIGURATORS")
                    {
                        CollectionsManager.DeleteCollection(collectionInfo.ID, this.CurrentExplorerUserID, this.CurrentExplorerUserGroupIDs);
                        return;
                    }
                }

            }

            throw new UnauthorizedAccessException(string.Format(Properties.ExplorerServer.ERR_PRM_DeleteCollection, collectionID));
        }


        public virtual List<int> AddToCollectionByRevisionID(string repositoryName, int collectionID, BusinessObjectCategory category, List<int> revisionIDs, 
            bool includeDrawingReferences, string options, out List<int> outOfScope)
        {
            // outOfScope is the list of docs that are not added to collection because of the filtering due to versioning
            outOfScope = new List<int>();

            //Validate collection exists
            DbProcessingList cs = CollectionsManager.GetCollectionByID(collectionID, CurrentExplorerUserID, CurrentExplorerUserGroupIDs);
            if (cs == null)
            {
                return new List<int>();
            }

            // need to resolve extra properties for indexing on documents
            List<string> extraProperties = null;
            // For documents, DocType is requested as an extra property when the revisions are
            // resolved.
            if (category == BusinessObjectCategory.Document)
            {
                extraProperties = new List<string>() {SystemProperty.DocType.ToString()};
            }

            //Resolve whole document then add list
            List<RevisionedItemBase> items = SystemManager.ResolveRevisionFromRevisionIDs(category, revisionIDs, extraProperties);

            List<RevisionedItemBase> added = null;
            // Category must be Document or ObjectTag for added to be set before the final
            // projection.
            if (category == BusinessObjectCategory.Document)
            {
                List<RevisionedItemBase> projectOutOfScopeDocs;
                added = CollectionsManager.AddDocumentsToCollection(collectionID, items, CurrentExplorerUserID, CurrentExplorerUserGroupIDs, includeDrawingReferences, options, out projectOutOfScopeDocs);
                // out of scope documents are a collection of DocumentRevisions and need to be converted to int
                outOfScope = projectOutOfScopeDocs.Select(r => int.Parse(r.RevisionID)).ToList();
            }
            if (category == BusinessObjectCategory.ObjectTag) 
            {
                added = CollectionsManager.AddObjectTagToCollection(collectionID, items, CurrentExplorerUserID, CurrentExplorerUserGroupIDs, options);
            }

            //Return added revisions
            return added.Select(p => int.Parse(p.RevisionID)).ToList();
        }


        public virtual void RemoveFromCollectionByRevisionID(string repositoryName, int collectionID, BusinessObjectCategory category, List<int> revisionIDs)
        {
            DbProcessingList cs = CollectionsManager.GetCollectionByID(collectionID, CurrentExplorerUserID, CurrentExplorerUserGroupIDs);
            // A missing collection returns silently here, instead of throwing as DeleteCollection
            // does.
            if (cs == null)
            {
                return;
            }
            
            List<RevisionedItemBase> items = SystemManager.ResolveRevisionFromRevisionIDs(category, revisionIDs);

            // Revisions are resolved for every category, but only Document and ObjectTag lead to a
            // removal call.
            if (category == BusinessObjectCategory.Document)
            {
                CollectionsManager.RemoveDocumentsFromCollection(collectionID, items, CurrentExplorerUserID, CurrentExplorerUserGroupIDs);
            }
            else if (category == BusinessObjectCategory.ObjectTag)
            {
                CollectionsManager.RemoveObjectTagsFromCollection(collectionID, items, CurrentExplorerUserID, CurrentExplorerUserGroupIDs);
            }
        }

        public virtual byte[] GetPackageManifest(string repositoryName, int collectionID)
        {
            return CollectionsManager.GetManifest(collectionID);
        }

        public virtual ExportPackageDashboardDataSet GetExportPackageDashboardData(string repositoryName, DateTime fromDate)
        {
            return CollectionsManager.GetExportPackageDashboardData(repositoryName, fromDate);
        }

        public virtual StaticCollectionStatus UpdatePackageState(string repositoryName, int packageID, StaticCollectionStatus state, int requestBCUserID, string comment)
        {
            // The state change is made with user ID -1 and an empty group list. The manager's
            // returned state is what this method returns.
            StaticCollectionStatus currentState = CollectionsManager.UpdateState(packageID, state, comment, requestBCUserID, -1, new List<int>());
            
            // The notification carries the requested state cast to int, not currentState. It is
            // sent after the update returns, so a throwing UpdateState sends nothing.
            HyperionChannel.Connector.SendExportPackageState(repositoryName, packageID, (int)state, false);
            
            return currentState;
        }


        public virtual List<StaticCollectionEntry> GetPackageDocumentEntries(string repositoryName, int packageID, List<string> propertyNames)
        {
            // Passing null for the document collection and -1 with an empty group list reads the
            // entries without the current user's identity.
            return CollectionsManager.GetCollectionDocuments(packageID, propertyNames, null, -1, new List<int>());
        }

        public virtual void UpdatePackageItem(string repositoryName, int packageID, BusinessObjectCategory category, 
            string itemGlobalID, bool processed, bool failed, string comments, DateTime? lastExported)
        {
            // The item's global ID is resolved to an internal item ID in the given category before
            // the package item row is updated.
            int itemID = SystemManager.ResolveGlobalIDEx(category, itemGlobalID, true);
            CollectionsManager.UpdateCollectionItem(packageID, -1, new List<int>(), category, itemID, processed, failed, comments, lastExported);
        }

        public virtual void UpdatePackageManifest(string repositoryName, int packageID, string manifestFileName, byte[] manifestContent)
        {
            CollectionsManager.UpdateManifest(packageID, manifestFileName, manifestContent);
        }

        public virtual void UpdatePackageFinalURLs(string repositoryName, int packageID, List<string> FinalURLs)
        {
            CollectionsManager.UpdateFinalURLs(packageID, FinalURLs);
        }

        #endregion

        #endregion
        
        #region Service Accessors

        /// <summary>
        /// Return active explorer user's groups
        /// </summary>
        /// <returns></returns>
        private List<int> CurrentExplorerUserGroupIDs
        {
            // The group ID list is built again from Context.Groups on every access, so each call
            // gets a new list.
            get { return (from g in Context.Groups select g.ID).ToList(); }
        }

        /// <summary>
        /// Return active explorer user's ID
        /// </summary>
        /// <returns></returns>
        private int CurrentExplorerUserID
        {
            get { return Context.ExplorerUserID; }
        }
        private int ExplorerEveryoneGroupID
        {
            get { return Context.Everyone.ID; }
        }

        #endregion

        #region Internal Service Methods

        /// <summary>
        /// Maps one manager row to a StaticCollection. A null row yields null, and a row the user
        /// may not view throws. The owner ID is resolved to an enterprise user. The flags depend on
        /// the current ExplorerContext, not on the caller.
        /// </summary>
        internal static StaticCollection Convert(DbProcessingList list, ISystemManager SystemManager)
        {
            if (list == null)
            {
                return null;
            }

            RequireViewPermission(list, true);

            EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUser owner = SystemManager.ResolveToEnterpriseUser(list.OwnerID);

            // CanDelete is true only for the owner, although DeleteCollection also lets package
            // managers and members of the two named groups delete.
            bool canDelete = (list.OwnerID == ExplorerContext.Current.ExplorerUserID);
            // Example: a Permanent collection with ChangeCollectionSharedPermission gives true. A
            // Package, or any other non-Permanent type, always gives false.
            bool canChangeSharedStatus = (list.Type == StaticCollectionType.Permanent) && ExplorerContext.Current.HasGlobalPermission(ItemPermission.ChangeCollectionSharedPermission);

            return new StaticCollection()
            {
                ID = list.ID,
                Name = list.Name,
                Created = list.Created,
                Owner = owner,
                Shared = list.Shared,
                CanDelete = canDelete,
                CanChangeSharedStatus = canChangeSharedStatus,
                DocumentCount = list.DocumentCount,
                ObjectTagCount = list.ObjectTagCount,
                Type = list.Type,
                Description = list.Description,
                Status = list.Status,
                Processed = list.Processed,
                JobName = list.JobName,
                Recipient = list.Options.Recipient,
                IncludeContent = list.Options.IncludeContent,
                Options = list.Options.PortalOptions,
                ManifestName = list.ManifestName,
                Note = list.Note,
                FinalURLs = list.FinalURLs,
                ProjectName = list.ProjectName,
                ProjectID = list.ProjectID
            };
        }

        internal static StaticCollectionCollection Convert(List<DbProcessingList> collections, int actualCount, ISystemManager SystemManager)
        {
            StaticCollectionCollection csCollection = new StaticCollectionCollection();
            // ActualRowCount is taken from the caller even when the list is null, in which case an
            // empty collection is returned.
            csCollection.ActualRowCount = actualCount;

            if (collections == null)
            {
                return csCollection;
            }

            foreach (var c in collections)
            {
                // RequireViewPermission is called with raiseException false here, so rows the user
                // cannot view are silently skipped. Each row that passes is converted without the
                // inner check throwing.
                if (CollectionsService.RequireViewPermission(c, false))
                {
                    csCollection.Items.Add(CollectionsService.Convert(c, SystemManager));
                }
            }

            return csCollection;
        }

        /// <summary>
        /// Require permission to view Collections
        /// </summary>
        /// 
        internal static bool RequireViewPermission(DbProcessingList collection, bool raiseException)
        {
            // A null collection leaves canView false. It returns false, or throws when
            // raiseException is true.
            bool canView = false;
            List<ItemPermission> explorerGlobalPerm = ExplorerContext.Current.GlobalPermissions;
            if (collection != null)
            {
                // Every type except Package is always viewable. A Package needs any one of the
                // four export or package global permissions.
                if (collection.Type == StaticCollectionType.Package)
                {
                    if (explorerGlobalPerm.Contains(ItemPermission.ConfigureExportPermission) 
                        || explorerGlobalPerm.Contains(ItemPermission.ReConfigureExportPermission)
                        || explorerGlobalPerm.Contains(ItemPermission.ProcessExportPermission) 
                        || explorerGlobalPerm.Contains(ItemPermission.ManagePackagePermission))
                    {
                        canView = true;
                    }
                }
                else
                {
                    canView = true;
                }
            }

            if (!canView && raiseException)
            {
                // The message always names ConfigureExportPermission, even though any of the four
                // permissions would have been enough.
                throw new UnauthorizedAccessException(string.Format(Properties.ExplorerServer.MSG_PermisionRequired, ItemPermission.ConfigureExportPermission.ToString()));
            }

            return canView;
        }
        /// <summary>
        /// Require permission to edit Collections
        /// </summary>
        private bool RequireEditCollectionPermission(StaticCollectionType type, bool raiseException)
        {
            bool canEdit = false;
            List<ItemPermission> explorerGlobalPerm = ExplorerContext.Current.GlobalPermissions;

            // Packages and non-packages use separate permission sets, and each branch throws with
            // the name of its own main permission.
            if (type == StaticCollectionType.Package)
            {
                if (explorerGlobalPerm.Contains(ItemPermission.ReConfigureExportPermission)
                    || explorerGlobalPerm.Contains(ItemPermission.ManagePackagePermission))
                {
                    canEdit = true;
                }

                if (!canEdit && raiseException)
                {
                    throw new UnauthorizedAccessException(string.Format(Properties.ExplorerServer.MSG_PermisionRequired, ItemPermission.ReConfigureExportPermission.ToString()));
                }
            }
            else
            {
                if (explorerGlobalPerm.Contains(ItemPermission.EditPermanentCollectionPermission))
                {
                    canEdit = true;
                }

                if (!canEdit && raiseException)
                {
                    throw new UnauthorizedAccessException(string.Format(Properties.ExplorerServer.MSG_PermisionRequired, ItemPermission.EditPermanentCollectionPermission.ToString()));
                }
            }
            return canEdit;
        }

        /// <summary>
        /// Require permission to create Collections
        /// </summary>
        internal bool RequireCreateCollectionPermission(StaticCollectionType type, bool raiseException)
        {
            bool canCreate = false;
            List<ItemPermission> explorerGlobalPerm = ExplorerContext.Current.GlobalPermissions;

            // Only packages are restricted on create. Any other type sets canCreate true without
            // checking permissions.
            if (type == StaticCollectionType.Package)
            {
                if (explorerGlobalPerm.Contains(ItemPermission.ReConfigureExportPermission)
                    || explorerGlobalPerm.Contains(ItemPermission.ManagePackagePermission))
                {
                    canCreate = true;
                }
            }
            else
            {
                canCreate = true;
            }

            if (!canCreate && raiseException)
            {
                throw new UnauthorizedAccessException(string.Format(Properties.ExplorerServer.MSG_PermisionRequired, ItemPermission.ReConfigureExportPermission.ToString()));
            }
            return canCreate;
        }


        /// <summary>
        /// Require permission to manage packages
        /// </summary>
        internal bool RequireManagePackagePermission(bool raiseException)
        {
            bool canManagePackage = false;
            List<ItemPermission> explorerGlobalPerm = ExplorerContext.Current.GlobalPermissions;

            // Only ManagePackagePermission counts here. The export configuration permissions
            // accepted elsewhere do not.
            if (explorerGlobalPerm.Contains(ItemPermission.ManagePackagePermission))
            {
                canManagePackage = true;
            }

            if (!canManagePackage && raiseException)
            {
                throw new UnauthorizedAccessException(string.Format(Properties.ExplorerServer.MSG_PermisionRequired, ItemPermission.ManagePackagePermission.ToString()));
            }
            return canManagePackage;
        }
        #endregion
    }
}
