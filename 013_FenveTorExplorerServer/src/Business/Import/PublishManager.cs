/*
 * Imports items from registered external sources into the repository and reads them back out. It
 * covers projects (areas), folders, documents, object tags, their revisions, content files,
 * project-copy relations and type definitions, along with export reads and maintenance purges.
 * Most public methods open their own scope: writes run inside BeginTransaction and call Commit
 * only as their last step, so an exception before that point leaves the step uncommitted, while
 * reads use BeginDataContextWithoutTx. ImportProject, ImportDocument, ImportObjectTag and the two
 * revision imports look items up by global ID first, so a repeated import updates the existing row
 * instead of adding another. A document import runs ImportDocument for the item ID, then
 * ImportDocumentRevision for the revision ID, then the content, rendition or hybrid-part import
 * with both IDs.
 */
using GALDALIA;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.ExplorerServer.Business.Areas;
using FenveTor.ExplorerServer.Business.Configurations;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Business.Documents;
using FenveTor.ExplorerServer.Business.ObjectTags;
using FenveTor.ExplorerServer.Business.Repositories;
using FenveTor.ExplorerServer.Business.Security;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Areas;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Content;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Documents;
using FenveTor.ExplorerServer.Data.Import;
using FenveTor.ExplorerServer.Data.ObjectTags;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.ExplorerServer.Properties;
using FenveTor.Logging;
using FenveTor.Supports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenveTor.ExplorerServer.Business.Import
{
    /// <summary>
    /// Holds no import state of its own beyond the three managers set in the constructor. Every
    /// database step goes through DAO properties that this class does not declare, so they come
    /// from BusinessManagerBase.
    /// </summary>
    public class PublishManager : BusinessManagerBase, IPublishManager
    {
        /// <summary>
        /// All three are assigned once, in the constructor. _documentManager serves the
        /// Write...ToStream methods, _securityManager recomputes an item's security profile after a
        /// revision import, and _configurationManager backs the Create...Type methods.
        /// </summary>
        IDocumentManager _documentManager;
        ISecurityManager _securityManager;
        IConfigurationManager _configurationManager;

        #region Register external source

        /// <summary>
        /// Stores the new import source inside one transaction and returns the ID string that the
        /// import DAO produces. If the DAO throws, Commit is skipped and the exception propagates
        /// instead of String.Empty being returned.
        /// </summary>
        public string RegisterImportSource(string sourceName, string serverName, string streamroot, string webAccessRoot, string webAccessID, string details)
        {
            string sourceID = String.Empty;
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                sourceID = ImportDao.RegisterImportSource(sourceName, serverName, streamroot, webAccessRoot, webAccessID, details);
                tran.Commit();
            }
            return sourceID;
        }

        #endregion

        #region Project area Methods

        /// <summary>
        /// Rejects zero and negative IDs with null before any data context is opened. For example,
        /// areaID 0 returns null without a query.
        /// </summary>
        public Area GetProjectArea(int areaID)
        {
            if (areaID <= 0)
                return null;
            using (this.BeginDataContextWithoutTx())
            {
                return AreaDao.GetProjectAreaByID(areaID);
            }
        }

        public Area GetProjectAreaByProjectNumber(string projectNumber, System.Collections.Generic.List<string> requestedPropertyNames)
        {
            // Null, empty or whitespace-only numbers return null before any query runs.
            if (string.IsNullOrWhiteSpace(projectNumber))
            {
                return null;
            }
            // Trimming makes ' P-100 ' and 'P-100' search the same way.
            projectNumber = projectNumber.Trim();
            using (this.BeginDataContextWithoutTx())
            {
                BinaryExpression expression = Expression.Equal(SystemProperty.ProjectNumber, projectNumber);
                // Asks for at most two matches (page 0, size 2). Two rows are enough to prove the
                // number is not unique, so the search never loads more.
                AreaCollection coll = AreaDao.SearchForAreas(expression, string.Empty, requestedPropertyNames, SortDefinition.Default, 0, 2, false, true);
                // For example, two areas that both carry project number P-100 give Count 2 and an
                // exception. One matching area gives Count 1 and is returned, and no match gives
                // null.
                if (coll.Items.Count > 1)
                {
                    throw new Exception("Project number '" + projectNumber + "' is not unique.");
                }
                if (coll.Items.Count < 1)
                {
                    return null;
                }
                return coll.Items[0];
            }
        }

        /// <summary>
        /// Names are compared case-insensitively against every existing project type, so 'Pump' is
        /// not created when 'pump' exists. Returns true only when a new type was handed to
        /// _configurationManager. No transaction is opened here.
        /// </summary>
        public bool CreateProjectType(AreaType type)
        {
            var types = _configurationManager.GetAllProjectTypes();
            if (!types.Exists(p => p.Name.Equals(type.Name, StringComparison.OrdinalIgnoreCase)))
            {
                _configurationManager.CreateProjectType(type);
                return true;
            }
            return false;
        }

        public int ImportProject(int importSourceID, string globalID, string projectName, int projectTypeID, int parentAreaID, DateTime creationDate, int createdByUserID, List<string> managers, string toDoAction, string stateText, string workflowLog, System.Collections.ObjectModel.Collection<Property> properties, string projectNumber, bool autoDelete)
        {
            // -1 is only the starting value; TryFindAreaIDFromGlobalID overwrites it through its
            // out parameter before the create-or-update decision.
            int areaID = -1;
            // system properties must be excluded
            if (DbUtil.HasSystemProperty(properties))
            {
                // Rejected before the transaction opens, so nothing is written when the incoming
                // collection holds a system property.
                throw new ArgumentException("Cannot update system properties");
            }

            using (DbWrappedTransactionBase tran = this.BeginTransaction())
            {
                // The global-ID lookup decides between create and update. When the area is found,
                // its ID is read back through SearchForAreas with an item-ID filter and parsed
                // from the first result, so the update path uses the ID exactly as the search
                // returns it.
                if (AreaDao.TryFindAreaIDFromGlobalID(globalID, out areaID))
                {
                    Expression filter = Utils.AppendItemIDFilter(null, areaID.ToString());
                    areaID = int.Parse(AreaDao.SearchForAreas(filter, string.Empty, null, null, 0, -1, false, false).Items[0].ID);
                }

                // An areaID of zero or less after the lookup takes the create path; any positive
                // ID is updated in place.
                if (areaID <= 0)
                {
                    // A parent is required only when creating. A parentAreaID of 0 passes this
                    // check, and -1 throws.
                    if (parentAreaID < 0)
                        throw new Exception("Parent area is required");
                    // The project number is appended after the HasSystemProperty check has already
                    // run, so this entry is not subject to it. The caller's properties collection
                    // is modified in place.
                    properties.Add(new Property() { Name = SystemProperty.ProjectNumber.ToString(), Value = projectNumber });
                    areaID = AreaDao.CreateProjectArea(importSourceID, globalID, projectName, projectTypeID, parentAreaID, creationDate, createdByUserID, properties, autoDelete);
                }
                else
                {
                    // On update, the name, project type and number are re-sent as properties on
                    // every import, so the stored values follow the latest import. All three
                    // entries are also added to the caller's collection.
                    properties.Add(new Property() { Name = DtoProperty.Name.ToString(), Value = projectName });
                    properties.Add(new Property() { Name = SystemProperty.ProjectType.ToString(), Value = projectTypeID });
                    properties.Add(new Property() { Name = SystemProperty.ProjectNumber.ToString(), Value = projectNumber });
                    AreaDao.UpdateArea(areaID, properties, autoDelete);
                }


                // this can set the state to LAST state if ToDO action is empty!
                AreaDao.UpdateAreaWorkflow(areaID, stateText, managers, toDoAction, workflowLog);

                // update the properties
                AreaDao.UpdatePropertyFTI(areaID.ToString());
                // Commit comes after both the workflow update and the property-index update. A
                // failure in either one leaves the create or update uncommitted as well.
                tran.Commit();
            }

            // Returns the ID of the area that was created or updated.
            return areaID;
        }

        public int CreateFolder(int targetAreaID, int importSourceID, List<FolderWithID> path, int createdByUserID)
        {
            // Only the target area is validated here. importSourceID and path are passed on as
            // given.
            if (targetAreaID <= 0)
            {
                throw new ArgumentException("targetAreaID");
            }

            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                // have to use the root folder, because the targetAreaID might not refer to a project area!
                int folderID = AreaDao.GetRootFolderIDForImportSource(targetAreaID, importSourceID);

                // Walks the path from the root downward: each EnsureFolderExistance call receives
                // the previous folder as its parent and returns the folder to use next. For
                // example, path [Drawings, Civil] goes root → Drawings → Civil and returns the ID
                // of Civil. An empty path returns the root folder ID without this check.
                foreach (var folder in path)
                {
                    // The check runs before each step, so a non-positive root or intermediate
                    // folder ID stops the walk with an exception and nothing is committed.
                    if (folderID <= 0)
                    {
                        throw new Exception("Failed to create folder");
                    }
                    folderID = DocumentDao.EnsureFolderExistance(targetAreaID, folderID,
                        folder.FolderName,
                        folder.FolderID, createdByUserID);
                }
                tran.Commit();
                // Returns the ID of the deepest folder on the path, after the commit.
                return folderID;
            }
        }

        #endregion

        /// <summary>
        /// Uses the same case-insensitive name check as CreateProjectType, against document types.
        /// Returns false when a matching name already exists.
        /// </summary>
        public bool CreateDocumentType(DocumentType documentType)
        {
            var types = _configurationManager.GetAllDocumentTypes();
            if(!types.Exists(p => p.Name.Equals(documentType.Name, StringComparison.OrdinalIgnoreCase)))
            {
                _configurationManager.CreateDocumentType(documentType);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same pattern for document reference types. A name that differs only in case
        /// from an existing one returns false and creates nothing.
        /// </summary>
        public bool CreateDocumentReferenceType(DocumentReferenceType documentReferenceType)
        {
            var types = _configurationManager.GetAllDocumentReferenceTypes();
            if (!types.Exists(p => p.Name.Equals(documentReferenceType.Name, StringComparison.OrdinalIgnoreCase)))
            {
                _configurationManager.CreateDocumentReferenceType(documentReferenceType);
                return true;
            }
            return false;
        }

        #region Object tags

        public bool CreateObjectTagType(ObjectTagType type)
        {
            List<ObjectTagType> types = _configurationManager.GetAllObjectTagTypes();
            // Only the name used for the comparison is trimmed; the type itself goes to
            // CreateObjectTagType unchanged. For example, ' Valve ' matches an existing 'valve'
            // and returns false.
            string typeName = type.Name.Trim();
            if (!types.Exists(p => p.Name.Equals(typeName, StringComparison.OrdinalIgnoreCase)))
            {
                _configurationManager.CreateObjectTagType(type);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same case-insensitive duplicate check as the other type-creation methods. True
        /// means a new reference type was created.
        /// </summary>
        public bool CreateObjectTagReferenceType(ObjectTagReferenceType referenceType)
        {
            var types = _configurationManager.GetAllObjectTagReferenceTypes();
            if (!types.Exists(p => p.Name.Equals(referenceType.Name, StringComparison.OrdinalIgnoreCase)))
            {
                _configurationManager.CreateObjectTagReferenceType(referenceType);
                return true;
            }
            return false;
        }

        #endregion

        public int ImportDocument(string importSrcID, string globalID, int areaID, string folderID, bool autoDelete,
            string stateText, List<string> toDoPersons, string toDoAction, string workflowState, int lockedInProjectID, string workflowLog,
            DateTime? expirationDate, bool? removeLocalCopy, DateTime? restrictedAccessDate, DateTime? retentionModified, string retentionModifiedBy,
            string pageLayout, string pageSize, string pageOrientation, string renderColor, string penSettingsFile,
            bool hasRevisionUnderChange, string documentNumber)
        {
            // -1 is only the starting value; the global-ID lookup or CreateDocument replaces it.
            int documentID = -1;
            // importSrcID must be a decimal integer string. Otherwise int.Parse throws before any
            // transaction opens; for example, 'abc' raises FormatException.
            int documentImportSourceID = int.Parse(importSrcID);

            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                // A known global ID switches to the update path. Otherwise a new document is
                // created in areaID and folderID, and the string ID it returns is parsed to an
                // int.
                if (DocumentDao.TryFindDocumentIDFromGlobalID(globalID, out documentID, false) == false)
                {
                    // create the document object
                    documentID = int.Parse(DocumentDao.CreateDocument(areaID, documentImportSourceID.ToString(), globalID, folderID, documentNumber, autoDelete));
                }
                else
                {
                    // An existing document may be updated only by the import source recorded for
                    // it. A different source ID raises ERR_UpdateOwnerOnly, and nothing is
                    // committed.
                    if (DocumentDao.GetDocumentImportSourceID(documentID) != documentImportSourceID)
                    {
                        throw new Exception(Properties.ExplorerServer.ERR_UpdateOwnerOnly);
                    }
                    // update document
                    DocumentDao.UpdateDocument(areaID, documentID.ToString(), folderID, documentNumber, autoDelete);
                }

                //this can set the state to LAST state if ToDO action is empty!
                DocumentDao.UpdateDocumentWorkflow(documentID, stateText, toDoPersons, toDoAction, workflowState, lockedInProjectID, workflowLog, hasRevisionUnderChange);

                // Workflow, retention and rendition settings are written on both the create and
                // the update path, so each import overwrites them with the values passed in.
                DocumentDao.UpdateDocumentRetention(documentID, expirationDate, removeLocalCopy, restrictedAccessDate, retentionModified, retentionModifiedBy);
                DocumentDao.UpdateDocumentRendition(documentID, pageLayout, pageSize, pageOrientation, renderColor, penSettingsFile);
                tran.Commit();
            }

            // Returns the existing or newly created document item ID.
            return documentID;
        }

        /// <summary>
        /// imports new revision, or update revision if already exists
        /// removes outdated revisions if requested
        /// updates document name,
        /// etc
        /// </summary>
        /// <param name="documentID">document ID</param>
        /// <param name="revisionGlobalID">revision Global ID</param>
        /// <param name="documentTypeID">document type ID</param>
        /// <param name="creationDate">revision creation date</param>
        /// <param name="createdByUserID">created by</param>
        /// <param name="modifiedDate">modification date</param>
        /// <param name="modifiedByUserID">modified by</param>
        /// <param name="state">document state</param>
        /// <param name="fileName">file name</param>
        /// <param name="revisionNumber">revision number</param>
        /// <param name="properties">property collection</param>
        /// <param name="importedReferences">imported references</param>
        /// <param name="relatedObjectTagGlobalIds">global IDs of the related object tags</param>
        /// <param name="removeOutdatedRevisions">recommended false, as there is a separate maintenance publish that removes outdated revisions</param>
        /// <returns></returns>
        public string ImportDocumentRevision(string documentID, string revisionGlobalID,
                        int documentTypeID,
                        DateTime creationDate, int createdByUserID, DateTime modifiedDate, int modifiedByUserID,
                        DocumentWorkflowState state,
                        string fileName, string revisionNumber, System.Collections.ObjectModel.Collection<Property> properties,
                        List<ExternalReference> importedReferences, List<string> relatedObjectTagGlobalIds, 
                        bool removeOutdatedRevisions)
        {
            string newRevisionID = String.Empty;
            // Both user IDs must be positive. A value of 0 or -1 raises ArgumentException before
            // any transaction is opened.
            if (createdByUserID <= 0)
            {
                throw new ArgumentException("createdByUserID");
            }
            if (modifiedByUserID <= 0)
            {
                throw new ArgumentException("modifiedByUserID");
            }
            // Any system property in the incoming collection rejects the whole revision import up
            // front.
            if (DbUtil.HasSystemProperty(properties))
            {
                throw new ArgumentException("Cannot update system property. ");
            }
            // check workflow state
            state = GetExplorerDocumentWorkflowStatus(state);

            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                var types = ApplicationConfigurationDao.GetAllDocumentTypes();

                var propDefs = ApplicationConfigurationDao.GetDocumentPropertyDefinitions();
                var daoDocument = DocumentDao;
                var daoImport = ImportDao;

                // The revision ID is looked up first because both purge steps below compare
                // against it.
                newRevisionID = daoDocument.GetDocumentRevisionIDFromGlobalID(revisionGlobalID);
                // True here means the global ID already maps to a valid revision, which is then
                // updated. False leads to CreateDocumentRevision below.
                bool createNewRevision = Validator.IsValidID(newRevisionID);
                // check for an existing released revision
                var documentExistingRevision = DocumentDao.GetDocumentRevision(documentID, string.Empty,
                    Expression.Equal(Expression.Parameter(SystemProperty.WorkflowState),
                    Expression.Constant(DocumentWorkflowState.Released)), null);

                // A released revision other than the one being imported is purged whatever
                // removeOutdatedRevisions says. For example, if revision 12 is Released and the
                // import targets revision 15, then 12 is purged; if the import targets 12 itself,
                // it stays.
                if (documentExistingRevision != null
                    && newRevisionID != documentExistingRevision.RevisionID)
                {
                    DocumentDao.PurgeDocumentRevision(documentExistingRevision.ID,
                        documentExistingRevision.RevisionID);
                }

                // check remove old revision
                if (removeOutdatedRevisions)
                {
                    // Searches this document item's revisions with the third argument false and
                    // page size -1, then purges every revision whose ID differs from
                    // newRevisionID.
                    Expression filter = Utils.AppendItemIDFilter(null, documentID);
                    var coll = DocumentDao.SearchForDocumentsByFilter(filter, null, false, new List<string>(), null, 0, -1, false);
                    foreach (var doc in coll.Items)
                    {
                        if (newRevisionID != doc.RevisionID)
                        {
                            DocumentDao.PurgeDocumentRevision(doc.ID, doc.RevisionID);
                        }
                    }

                }

                // No existing revision was found, so one is created with fileSize 0 and
                // isLatestRevision false. The import DAO's post-create step then runs on the new
                // ID. Each Tracer call receives a step name and the DAO call to run.
                if (createNewRevision == false)
                {
                    //create document revision, and upload content only if "fileName" is supplied!
                    newRevisionID = Tracer.TraceFunction("CreateDocumentRevision",
                        () => daoDocument.CreateDocumentRevision(documentID, revisionGlobalID,

                        fileName,
                        fileSize: 0,
                        docTypeID: documentTypeID,
                        createdByUserID: createdByUserID,
                        startDate: creationDate, endDate: null,
                        modifiedByUserID: modifiedByUserID,
                        modificationDate: modifiedDate,
                        properties: properties,
                        revisionNumber: revisionNumber,
                        isLatestRevision: false,
                        revState: state,
                        docPropertyDefinitions: propDefs));

                    // Runs only on the create path; an updated revision skips this step.
                    Tracer.TraceAction("AfterImportDocumentRevision",
                      () => daoImport.AfterImportDocumentRevision(newRevisionID));
                }
                else
                {
                    // update document revision, but don't upload content
                    Tracer.TraceAction("UpdateDocumentRevision",
                      () => daoDocument.UpdateDocumentRevision(newRevisionID, fileName, documentTypeID, revisionNumber, isLatestRevision: false, revState: state,
                          modificationDate: modifiedDate, modifiedByUserID: modifiedByUserID, properties: properties,
                          propertyDefinitions: propDefs));
                }

                // update the properties
                Tracer.TraceAction("UpdatePropertyFTI",
                    () =>
                        daoDocument.UpdatePropertyFTI(documentID));


                // update document references
                Tracer.TraceAction("UpdateDocumentReferencesForRevision",
                  () => daoImport.UpdateDocumentReferencesForRevision(newRevisionID, importedReferences));

                // create relations to related object tags
                Tracer.TraceAction("UpdateDocTagRelationsForDocumentRevision",
                  () => daoImport.UpdateDocTagRelationsForDocumentRevision(newRevisionID, relatedObjectTagGlobalIds));

                // documentID must be a decimal string. It is parsed here, after the revision work,
                // for the counter and security-profile updates, so a bad value throws before
                // Commit.
                var itemID = int.Parse(documentID);
                Tracer.TraceAction("UpdateDocumentCounters",
                    () => ApplicationConfigurationDao.UpdateDocumentCounters(itemID));
                
                // Security-profile recalculation for the document runs last, inside the same
                // transaction as the revision write. If it throws, the whole revision import is
                // left uncommitted.
                Tracer.TraceAction("UpdatecProfile",
                    () => _securityManager.UpdateSecProfileIDForItem(BusinessObjectCategory.Document, itemID, true));

                // Everything above (purges, revision, index, references, tag relations, counters
                // and profile) commits together or not at all.
                tran.Commit();
            }

            // Returns the ID of the revision that was created or updated.
            return newRevisionID;
        }

        #region Project copy

        public void ImportProjectCopyStatus(string projectCopyItemID, BusinessObjectCategory category, int masterItemID, ProjectCopyStatus projectCopyStatus)
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                // A negative masterItemID skips all work, and the transaction is then disposed
                // without Commit. A masterItemID of 0 is accepted.
                if (masterItemID >= 0)
                {
                    var areaDao = AreaDao;

                    //find the relation
                    var relation = areaDao.GetProjectCopyRelation(category, masterItemID.ToString(), projectCopyItemID);
                    // A new relation starts with both revision IDs empty. An existing relation
                    // keeps whatever revision IDs it already holds, and only its state changes
                    // below.
                    if (relation == null)
                    {
                        // create relation
                        relation = new DbProjectCopyRelation()
                        {
                            MasterID = masterItemID.ToString(),
                            MasterOriginalRevisionID = String.Empty, // do not know revision ID without going back to DMS!
                            MasterReleaseRevisionID = String.Empty, // do not know revision ID without going back to DMS!
                            ProjectCopyID = projectCopyItemID,
                            ProjectCopyState = projectCopyStatus,
                        };
                    }

                    //update the state
                    relation.ProjectCopyState = projectCopyStatus;
                    // For example, status Active on a relation holding release revision 88 clears
                    // that value to empty. Any other status leaves 88 in place.
                    if (projectCopyStatus == ProjectCopyStatus.Active)
                    {
                        // purge the revision
                        relation.MasterReleaseRevisionID = String.Empty;
                    }

                    // The same call is used for both a newly built relation and a fetched one.
                    areaDao.CreateOrUpdateProjectCopyRelation(category, relation);
                    tran.Commit();
                }
            }
        }

        /// <summary>
        /// creates pcopy item without relation
        /// </summary>
        public int ImportRegisterProjectCopy(BusinessObjectCategory category, string importSourceID, int areaID, string projectCopyGlobalID)
        {
            // -1 is returned unchanged when the category is neither Document nor ObjectTag.
            int projectItemID = -1;
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                var areaDao = AreaDao;

                //check for Area
                Area area = null;
                // Any exception from the lookup is swallowed and treated like a missing area, so
                // both cases end in the same ArgumentException below.
                try
                {
                    area = areaDao.GetAreaOrProjectByID(areaID, null);
                }
                catch (Exception)
                {
                    // do nothing
                }
                if (area == null)
                {
                    throw new ArgumentException("Project area does not exists");
                }

                // An existing document with this global ID is reused as it is. Only a new one is
                // created, in the area's root folder with an empty document number and autoDelete
                // true.
                if (category == BusinessObjectCategory.Document)
                {
                    var daoDoc = DocumentDao;
                    if (daoDoc.TryFindDocumentIDFromGlobalID(projectCopyGlobalID, out projectItemID, false) == false)
                    {
                        // create the document object
                        projectItemID = int.Parse(daoDoc.CreateDocument(areaID, importSourceID, projectCopyGlobalID, area.RootFolderID, 
                            String.Empty, true));
                    }
                }
                else if (category == BusinessObjectCategory.ObjectTag)
                {
                    // Object tags follow the same rule: a new tag is created with an empty tag
                    // number and autoDelete true, and an existing global ID is reused.
                    var daoTag = ObjectTagDao;
                    if (daoTag.TryFindObjectTagIDFromGlobalID(projectCopyGlobalID, out projectItemID, false) == false)
                    {
                        // create the tag object
                        projectItemID = int.Parse(daoTag.CreateObjectTag(areaID, importSourceID, projectCopyGlobalID, String.Empty, true));
                    }
                }

                // Commits even when nothing was created, for example when the global ID already
                // existed or the category matched neither branch.
                tran.Commit();
            }

            return projectItemID;
        }

        public void ImportProjectCopyRelation(string masterItemID, string revisionID, BusinessObjectCategory category, string projectCopyItemID, bool projectIsActive)
        {
            // projectIsActive true maps to Active and false to Abandoned. This single state drives
            // every revision-ID rule below.
            var state = projectIsActive ? ProjectCopyStatus.Active : ProjectCopyStatus.Abandoned;

            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                var areaDao = AreaDao;

                // get revision ID
                if (String.IsNullOrEmpty(revisionID))
                {
                    // Without a revision ID, the master's current revision is used, and
                    // masterItemID must parse as an int. Any category other than Document is
                    // resolved through the object tag DAO.
                    if (category == BusinessObjectCategory.Document)
                    {
                        revisionID = DocumentDao.GetCurrentRevisionID(int.Parse(masterItemID)).ToString();
                    }
                    else
                    {
                        revisionID = ObjectTagDao.GetCurrentRevisionID(int.Parse(masterItemID)).ToString();
                    }
                }

                // A new relation records revisionID as the master's original revision and starts
                // with no release revision.
                var relation = areaDao.GetProjectCopyRelation(category, masterItemID, projectCopyItemID);
                if (relation == null)
                {
                    // create relation
                    relation = new DbProjectCopyRelation()
                    {
                        MasterID = masterItemID,
                        MasterOriginalRevisionID = revisionID,
                        MasterReleaseRevisionID = String.Empty,
                        ProjectCopyID = projectCopyItemID,
                        ProjectCopyState = state,
                    };
                }

                // The original revision is filled only when the relation lacks one, so an existing
                // relation keeps the revision recorded first.
                if (ProjectCopyStatusExt.IsAssignedToProject(state) && String.IsNullOrEmpty(relation.MasterOriginalRevisionID))
                {
                    relation.MasterOriginalRevisionID = revisionID;
                }

                // As in ImportProjectCopyStatus, only an active copy drops a recorded release
                // revision; otherwise the one already held is kept.
                if (ProjectCopyStatusExt.IsAssignedToProject(state))
                    relation.MasterReleaseRevisionID = String.Empty;
                // A release revision is set only while the field is empty, so later imports keep
                // the release revision recorded first.
                if (ProjectCopyStatusExt.IsReleasedToMaster(state) && String.IsNullOrEmpty(relation.MasterReleaseRevisionID))
                {
                    relation.MasterReleaseRevisionID = revisionID;
                }

                // The state is applied last, after the revision fields have been decided from it.
                relation.ProjectCopyState = state;

                areaDao.CreateOrUpdateProjectCopyRelation(category, relation);
                tran.Commit();
            }
        }

        /// <summary>
        /// Resolves a global ID for documents, object tags or areas. It returns -1 when no item
        /// matches or when the category is any other value.
        /// </summary>
        private int GetItemIDFromGlobalID(BusinessObjectCategory category, string globalID)
        {
            int returnValue = -1;
            if (category == BusinessObjectCategory.Document)
            {
                if (DocumentDao.TryFindDocumentIDFromGlobalID(globalID, out returnValue, false))
                {
                    return returnValue;
                }
            }
            else
                if (category == BusinessObjectCategory.ObjectTag)
            {
                if (ObjectTagDao.TryFindObjectTagIDFromGlobalID(globalID, out returnValue, false))
                {
                    return returnValue;
                }
            }
            else
                    if (category == BusinessObjectCategory.Area)
            {
                if (AreaDao.TryFindAreaIDFromGlobalID(globalID, out returnValue))
                {
                    return returnValue;
                }
            }
            return -1;
        }
        #endregion

        #region Import content
        public void ImportDocumentRevisionContent(string documentID, string revisionID, ContentLocationType contentLocation, string filePath,
            string fileExt, string redlinesFilePath, string thumbnailFilePath, string hotspotsFilePath, char[] contentTextUtf8)
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                var daoDoc = DocumentDao;
                var daoAdmin = ApplicationConfigurationDao;
                var daoContent = ContentDao;
                var daoImport = ImportDao;

                // Only the name and import-source properties are loaded. The name gives the stored
                // file name, and the import-source value picks the stream root for reference
                // content.
                var theDocProps = new List<string> { SystemProperty.Name.ToString(), SystemProperty.ImportSourceID.ToString() };
                Document revision = daoDoc.GetDocumentRevision(documentID, revisionID, null, theDocProps);
                // A missing revision aborts before any content is deleted or uploaded.
                if (revision == null)
                {
                    throw new Exception(Properties.ExplorerServer.ERR_DocNotFound);
                }
                // First throws if the revision carries no ImportSourceID property; a null value
                // becomes an empty source name.
                var theProp = revision.Properties.First(p => p.Name.Equals(SystemProperty.ImportSourceID.ToString(), StringComparison.OrdinalIgnoreCase));
                string importSourceName = theProp.Value != null ? theProp.Value.ToString() : String.Empty;

                // An empty filePath means the revision has no main content, so its existing main
                // content is deleted. This method then leaves redlines, thumbnail, hotspots and
                // text index untouched.
                if (String.IsNullOrEmpty(filePath))
                {
                    daoContent.DeleteMainRevisionContent(documentID, revisionID);
                }
                else
                {
                    // The stored name is the revision name with fileExt as its extension. For
                    // example, name 'A-101.dwg' with fileExt '.pdf' gives 'A-101.pdf'.
                    string docName = System.IO.Path.ChangeExtension(revision.Name, fileExt);
                    // UploadContent returns the content item ID to which the redlines, thumbnail,
                    // hotspots and text index are then attached.
                    string contentItemID = UploadContent(
                       documentID, revisionID, contentLocation, ContentType.Document, filePath, importSourceName, docName);
                    // upload the other content
                    UploadAdditionalContent(contentItemID, redlinesFilePath, thumbnailFilePath, hotspotsFilePath, contentTextUtf8, null);
                }

                tran.Commit();
            }
        }

        public void ImportDocumentRendition(string documentID, string revisionID, ContentLocationType contentLocation,
            string renditionFilePath, string renditionFileName, string renditionRedlinesFilePath,
            DateTime? renditionUpdated, string thumbnailFilePath, string hotspotsFilePath, char[] contentTextUtf8,
                                            string strPDFTronXOD)
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                var daoDoc = DocumentDao;
                var daoAdmin = ApplicationConfigurationDao;
                var daoContent = ContentDao;
                var daoImport = ImportDao;

                var theDocProps = new List<string> { SystemProperty.Name.ToString(), SystemProperty.ImportSourceID.ToString() };
                Document revision = daoDoc.GetDocumentRevision(documentID, revisionID, null, theDocProps);
                if (revision == null)
                {
                    throw new Exception(Properties.ExplorerServer.ERR_DocNotFound);
                }

                // Uses the same import-source lookup as ImportDocumentRevisionContent. Here the
                // rendition upload always runs; with an empty renditionFilePath and blob location
                // it stores a 0-byte file.
                var theProp = revision.Properties.First(p => p.Name.Equals(SystemProperty.ImportSourceID.ToString(), StringComparison.OrdinalIgnoreCase));
                string importSourceName = theProp.Value != null ? theProp.Value.ToString() : String.Empty;
                string contentItemID = UploadContent(documentID, revisionID, contentLocation, ContentType.Rendition, renditionFilePath, importSourceName, renditionFileName);
                // upload the other content
                UploadAdditionalContent(contentItemID, renditionRedlinesFilePath, thumbnailFilePath, hotspotsFilePath, contentTextUtf8, strPDFTronXOD);

                // upload the update date
                daoDoc.SetDocumentRenditionUpdated(revisionID, renditionUpdated);
                // A single commit covers the uploads and the rendition-updated date set just
                // above.
                tran.Commit();
            }
        }

        public void ImportDocumentHybridParts(
            string documentID, string revisionID, ContentLocationType contentLocation,
            List<string> filePaths, List<string> partNames)
        {
            // filePaths[i] is uploaded under partNames[i], so the two lists must have the same
            // length. A mismatch throws before any transaction opens.
            if (filePaths.Count != partNames.Count)
            {
                throw new ArgumentException(); // Not same size List
            }

            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                var daoDoc = DocumentDao;
                var daoAdmin = ApplicationConfigurationDao;
                var daoContent = ContentDao;
                var daoImport = ImportDao;

                var theDocProps = new List<string> { SystemProperty.Name.ToString(), SystemProperty.ImportSourceID.ToString() };
                Document revision = daoDoc.GetDocumentRevision(documentID, revisionID, null, theDocProps);
                var theProp = revision.Properties.First(p => p.Name.Equals(SystemProperty.ImportSourceID.ToString(), StringComparison.OrdinalIgnoreCase));
                string importSourceName = theProp.Value != null ? theProp.Value.ToString() : String.Empty;

                // remove storage of parts not in array
                var parts = daoContent.GetContentItemsForRevision(documentID, revisionID);
                // Stale hybrid parts are removed before uploading: any stored part whose name
                // matches no entry in partNames, compared case-insensitively, is deleted. For
                // example, stored parts A and B with partNames [b, C] delete A, keep B, and then
                // upload b and C.
                if (parts != null)
                {
                    // ToList iterates a snapshot of the hybrid-part items, taken before any
                    // DeleteHybridPart call runs.
                    foreach (var item in parts.Where(p => p.ContentType == ContentType.HybridPart).ToList())
                    {
                        if (!partNames.Any(p => item.Name.Equals(p, StringComparison.OrdinalIgnoreCase)))
                        {
                            daoContent.DeleteHybridPart(documentID, revisionID, item.Name);
                        }
                    }
                }

                // Each pair goes through UploadContent as a hybrid part. The returned content item
                // IDs are not kept, and no redlines, thumbnail or text index are attached to
                // parts.
                for (int i = 0; i < filePaths.Count; i++)
                {
                    var filePath = filePaths[i];
                    var partName = partNames[i];
                    // upload each part
                    UploadContent(documentID, revisionID, contentLocation, ContentType.HybridPart, filePath, importSourceName, partName);
                }

                // Deletions and uploads commit together, so a failed upload also keeps the stale
                // parts.
                tran.Commit();
            }
        }

        /// <summary>
        /// Returns null for a null or empty name, which lets optional files be skipped. A name that
        /// points to no existing file throws FileNotFoundException instead.
        /// </summary>
        private byte[] GetBytesFromFile(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                return null;
            }
            if (!System.IO.File.Exists(fileName))
            {
                throw new System.IO.FileNotFoundException(fileName);
            }

            return System.IO.File.ReadAllBytes(fileName);
        }

        private void UploadAdditionalContent(string contentItemID, string redlinesFilePath,
            string thumbnailFilePath, string hotspotsFilePath, char[] contentTextUtf8, string strPDFTronXOD)
        {
            // All additional data hangs off one content item, so an empty ID is rejected before
            // any file is read.
            if (String.IsNullOrEmpty(contentItemID))
            {
                throw new ArgumentException("contentItemID");
            }

            // get the redlines 
            var redlines = GetBytesFromFile(redlinesFilePath);
            // All four files are read before any write, so a named but missing file throws before
            // the content item is changed.
            var thumbnail = GetBytesFromFile(thumbnailFilePath);
            var hotspots = GetBytesFromFile(hotspotsFilePath);
            var pdfTron = GetBytesFromFile(strPDFTronXOD);

            // Redlines and hotspots are either replaced or removed: no file, or an empty file,
            // deletes the stored data. For example, an empty redlinesFilePath deletes redlines
            // uploaded by an earlier import.
            if (redlines != null && redlines.Length > 0)
            {
                ContentDao.UpdateRevisionContentData(contentItemID.ToString(), redlines, ContentDataType.Redlines);
            }
            else
            {
                ContentDao.DeleteRevisionContentData(contentItemID.ToString(), ContentDataType.Redlines);
            }
            if (hotspots != null && hotspots.Length > 0)
            {
                ContentDao.UpdateRevisionContentData(contentItemID.ToString(), hotspots, ContentDataType.ContentHotspots);
            }
            else
            {
                ContentDao.DeleteRevisionContentData(contentItemID.ToString(), ContentDataType.ContentHotspots);
            }
            // The thumbnail and the strPDFTronXOD data are written only when bytes are present.
            // Without them, the stored data is left as it was.
            if (thumbnail != null && thumbnail.Length > 0)
            {
                ContentDao.UpdateRevisionContentData(contentItemID.ToString(), thumbnail, ContentDataType.Thumbnail);
            }

            if (pdfTron != null && pdfTron.Length > 0)
            {
                // added case for pdfTron XOD file , this condition makes that data is set in database
                // ContentDataType.PDFTron == 4
                ContentDao.UpdateRevisionContentData(contentItemID.ToString(), pdfTron, ContentDataType.PDFTron);
            }

            // update text index on content items
            if (contentTextUtf8 != null)
            {
                // A null text array leaves the text index alone. An empty, non-null array is still
                // passed to the DAO.
                ContentDao.UpdateContentIndexForContentItem(contentItemID.ToString(), contentTextUtf8);
            }
        }

        /// <summary>
        /// upload document content as BLOB or as reference
        /// </summary>
        private string UploadContent(string documentID, string revisionID, ContentLocationType contentLocation, ContentType contType, string filePath, string importSourceName, string contentItemName)
        {
            string contentItemID = String.Empty;
            // Blob location uploads the file itself through the content DAO's ...FromFile calls.
            // Reference location stores only filePath against the import source's content
            // location.
            if (contentLocation == ContentLocationType.Blob)
            {
                string tempFilePath = String.Empty;
                string uploadFilePath = filePath;
                // upload file, or create 0-length file if actual file is empty
                if (String.IsNullOrEmpty(filePath))
                {
                    // create a 0-byte file
                    tempFilePath = CommonUtilities.GetTempFilePath("DOCCNT");
                    // With no filePath, an empty temp file is written and uploaded instead, so a
                    // 0-byte content item is still created.
                    uploadFilePath = tempFilePath;
                    System.IO.File.WriteAllBytes(tempFilePath, new byte[] { });
                }
                // A path that is given but does not exist throws, with the path in the message.
                if (System.IO.File.Exists(uploadFilePath) == false)
                {
                    throw new System.IO.FileNotFoundException($"{Properties.ExplorerServer.ERR_SourceFileNotFound}. {uploadFilePath}");
                }

                // Each content type has its own upload call; any other type throws
                // NotSupportedException.
                switch (contType)
                {
                    case ContentType.Document:
                        contentItemID = ContentDao.UploadDocumentRevisionContentFromFile(documentID, revisionID, contentItemName, uploadFilePath);
                        break;
                    case ContentType.Rendition:
                        contentItemID = ContentDao.UploadDocumentRenditionFromFile(documentID, revisionID, contentItemName, uploadFilePath);
                        break;
                    case ContentType.HybridPart:
                        contentItemID = ContentDao.UploadDocumentHybridPartContentFromFile(documentID, revisionID, contentItemName, uploadFilePath);
                        break;
                    default:
                        throw new NotSupportedException(contType.ToString());
                }
                // Runs only after the upload returned; an upload exception skips it.
                tempFilePath.SafeDeleteFile();
            }
            else if (contentLocation == ContentLocationType.Reference)
            {
                // The source is matched by its exact, case-sensitive Name and must have a stream
                // root path. The content location is read before that check.
                var importSrc = ImportDao.GetAllImportSources().FirstOrDefault(p => p.Name.Equals(importSourceName));
                ContentLocation theLocation = ImportDao.GetContentLocation(importSourceName.ToString());
                if (importSrc == null || String.IsNullOrEmpty(importSrc.StreamRootPath))
                {
                    throw new Exception("Stream root is not available for " + importSourceName);
                }
                // filePath is stored as the reference exactly as given; this branch does not check
                // that the file exists on disk.
                switch (contType)
                {
                    case ContentType.Document:
                        contentItemID = ContentDao.UpdateDocumentRevisionContentReference(
                            documentID, revisionID, contentItemName, theLocation, filePath);
                        break;
                    case ContentType.Rendition:
                        contentItemID = ContentDao.UpdateDocumentRenditionContentReference(
                            documentID, revisionID, contentItemName, theLocation, filePath);
                        break;
                    case ContentType.HybridPart:
                        contentItemID = ContentDao.UpdateHybridPartContentReference(
                            documentID, revisionID, contentItemName, theLocation, filePath);
                        break;
                    default:
                        throw new NotSupportedException(contType.ToString());
                }
            }
            else
            {
                // Any location other than Blob or Reference throws.
                throw new NotSupportedException(contentLocation.ToString());
            }
            return contentItemID;
        }

        #endregion

        #region Object Tags

        public int ImportObjectTag(string importSourceID, string globalID, int areaID, bool autoDelete, string stateText,
            List<string> toDoPersons, string toDoAction, int lockedInProjectID, string workflowLog, DateTime? expirationDate, bool? removeLocalCopy,
            DateTime? restrictedAccessDate, DateTime? retentionModified, string retentionModifiedBy,
            bool hasRevisionUnderChange, string tagNumber)
        {
            // Works like ImportDocument but for object tags, with two differences in the code.
            // importSourceID stays a string, and an existing tag is updated without checking which
            // source owns it.
            int objectTagID = -1;
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                var daoTag = ObjectTagDao;

                // A known global ID updates the tag; otherwise CreateObjectTag runs and its string
                // ID is parsed.
                if (daoTag.TryFindObjectTagIDFromGlobalID(globalID, out objectTagID, false) == false)
                {
                    // create the tag object
                    objectTagID = int.Parse(daoTag.CreateObjectTag(areaID, importSourceID, globalID, tagNumber, autoDelete));
                }
                else
                {
                    // update the tag object
                    daoTag.UpdateObjectTag(areaID, objectTagID.ToString(), tagNumber, autoDelete);
                }

                //this can set the state to LAST state if ToDO action is empty!
                daoTag.UpdateObjectTagWorkflow(
                    objectTagID, stateText, toDoPersons, toDoAction, lockedInProjectID, workflowLog, hasRevisionUnderChange);

                // Retention is written on both paths. Object tags have no rendition step.
                daoTag.UpdateObjectTagRetention(objectTagID, expirationDate, removeLocalCopy, restrictedAccessDate, retentionModified, retentionModifiedBy);
                tran.Commit();
            }
            // Returns the existing or newly created object tag ID.
            return objectTagID;
        }


        public string ImportObjectTagRevision(string tagID, string revisionGlobalID,
                                int tagTypeID,
                                DateTime creationDate, int createdByUserID, DateTime modifiedDate, int modifiedByUserID,
                                DocumentWorkflowState state,
                                string tagName, string revisionNumber, System.Collections.ObjectModel.Collection<Property> properties,
                                List<ExternalReference> importedReferences, List<string> relatedDocumentGlobalIds,
                                bool removeOutdatedRevisions)
        {
            string newRevisionID = String.Empty;

            // check workflow state
            state = GetExplorerDocumentWorkflowStatus(state);

            // Any system property in the incoming collection rejects the whole import before a
            // transaction opens. The workflow state has already been normalised by then.
            if (DbUtil.HasSystemProperty(properties))
            {
                throw new ArgumentException(Properties.ExplorerServer.ERR_UpdateSystemProperty);
            }

            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                var types = ApplicationConfigurationDao.GetAllObjectTagTypes();
                var propDefs = ApplicationConfigurationDao.GetObjectTagPropertyDefinitions();
                var objectTagDao = ObjectTagDao;
                var daoImport = ImportDao;

                // Resolved before the purges below, so the revision being updated is kept.
                newRevisionID = objectTagDao.GetObjectTagRevisionIDFromGlobalID(revisionGlobalID);

                // get the released objecttag
                var tagExistingRevision = ObjectTagDao.GetObjectTagRevision(tagID, String.Empty,
                    Expression.Equal(Expression.Parameter(SystemProperty.WorkflowState),
                    Expression.Constant(DocumentWorkflowState.Released)), null);
                // As for documents, a released revision other than the target is purged regardless
                // of removeOutdatedRevisions.
                if (tagExistingRevision != null
                    && newRevisionID != tagExistingRevision.RevisionID)
                {
                    ObjectTagDao.PurgeObjectTagRevision(tagExistingRevision.ID,
                        tagExistingRevision.RevisionID);
                }

                // check remove old revision

                if (removeOutdatedRevisions)
                {
                    // When removeOutdatedRevisions is true, every revision of this tag whose ID
                    // differs from newRevisionID is purged.
                    Expression filter = Utils.AppendItemIDFilter(null, tagID);
                    var coll = ObjectTagDao.SearchForObjectTagsByFilter(filter, null, false, new List<string>(), null, 0, -1, false);
                    foreach (var doc in coll.Items)
                    {
                        if (newRevisionID != doc.RevisionID)
                        {
                            ObjectTagDao.PurgeObjectTagRevision(doc.ID, doc.RevisionID);
                        }
                    }
                }


                // Computed after the purges. True means the global ID matched an existing
                // revision, which is updated rather than created.
                bool createNewRevision = Validator.IsValidID(newRevisionID);
                if (createNewRevision == false)
                {
                    // create object tag revision
                    newRevisionID = objectTagDao.CreateObjectTagRevision(
                        tagID, revisionGlobalID, tagName,
                        tagTypeID: tagTypeID,
                        createdByUserID: createdByUserID,
                        startDate: creationDate, endDate: null,
                        modificationDate: modifiedDate,
                        modifiedByUserID: modifiedByUserID,
                        properties: properties,
                        revisionNumber: revisionNumber,
                        isLatestRevision: false,
                        revState: state,
                        propertyDefinitions: propDefs);

                    // The import DAO's post-create step runs only for a newly created tag
                    // revision.
                    daoImport.AfterImportObjectTagRevision(newRevisionID);
                }
                else
                {
                    // update object tag revision
                    objectTagDao.UpdateObjectTagRevision(newRevisionID, tagName, tagTypeID, revisionNumber,
                        isLatestRevision: false, revState: state,
                        modificationDate: modifiedDate, modifiedByUserID: modifiedByUserID, properties: properties,
                          propertyDefinitions: propDefs);
                }

                // update the properties
                objectTagDao.UpdatePropertyFTI(tagID);

                // update references
                daoImport.UpdateObjectTagReferencesForRevision(newRevisionID, importedReferences);

                // create relations to related documents
                daoImport.UpdateDocTagRelationsForObjectTagRevision(newRevisionID, relatedDocumentGlobalIds);

                // tagID must parse as an integer for the counters and the security profile. If it
                // does not, the exception leaves the whole revision import uncommitted.
                var itemID = int.Parse(tagID);
                ApplicationConfigurationDao.UpdateObjectTagCounters(itemID);
                _securityManager.UpdateSecProfileIDForItem(BusinessObjectCategory.ObjectTag, int.Parse(tagID), true);
                tran.Commit();
            }
            return newRevisionID;
        }

        #endregion

        #region Export stuff
        public System.Collections.ObjectModel.Collection<Property> ExportPropertyValues(BusinessObjectCategory category,
            string id, string revisionID, List<string> propertyNames)
        {
            System.Collections.ObjectModel.Collection<Property> properties = null;
            using (this.BeginDataContextWithoutTx())
            {
                // Only documents are supported; any other category throws NotImplementedException.
                // A missing revision gives null rather than an empty collection.
                if (category == BusinessObjectCategory.Document)
                {
                    var item = DocumentDao.GetDocumentRevision(id, revisionID, null, propertyNames);
                    if (item != null)
                    {
                        properties = item.Properties;
                    }
                }
                else
                {
                    throw new NotImplementedException(category.ToString());
                }
            }
            return properties;
        }

        public DocumentCollection GetDocumentsForExport(Expression filter, List<string> propertyNames, int pageIndex, int pageSize, bool currentRevisionOnly)
        {
            DocumentCollection coll = null;
            using (this.BeginDataContextWithoutTx())
            {
                var dao = DocumentDao;
                // might sort by ID if not current revision
                SortDefinition sortDef = null;
                // When all revisions are requested, results are sorted by item ID ascending so
                // that rows of one item sit next to each other. For current revisions only, no
                // sort is passed.
                if (currentRevisionOnly == false)
                {
                    sortDef = new SortDefinition();
                    sortDef.SortItems.Add(new SortItem { PropertyName = SystemProperty.ID.ToString(), Order = SortOrder.Ascending });
                }
                coll = dao.SearchForDocumentsByFilter(filter, string.Empty, currentRevisionOnly, propertyNames, sortDef, pageIndex, pageSize, true);
            }
            return coll;
        }

        public Document GetDocumentForExport(int itemID, List<string> propertyNames)
        {
            using (this.BeginDataContextWithoutTx())
            {
                Expression filter = Utils.AppendItemIDFilter(null, itemID.ToString());
                // Requests a single row. The item is returned only when ActualRowCount is exactly
                // 1, so no match gives null.
                var coll = DocumentDao.SearchForDocumentsByFilter(filter, string.Empty, true, propertyNames, null, 0, 1, true);
                if (coll.ActualRowCount == 1)
                {
                    return coll.Items[0];
                }
                return null;
            }
        }

        public ObjectTagCollection GetObjectTagsForExport(Expression filter, List<string> propertyNames, int pageIndex, int pageSize)
        {
            using (this.BeginDataContextWithoutTx())
            {
                // Always searches current revisions only and passes no sort, unlike
                // GetDocumentsForExport.
                return ObjectTagDao.SearchForObjectTagsByFilter(filter, string.Empty, true, propertyNames, null, pageIndex, pageSize, true);
            }
        }

        public ObjectTag GetObjectTagForExport(int itemID, List<string> propertyNames)
        {
            using (this.BeginDataContextWithoutTx())
            {
                Expression filter = Utils.AppendItemIDFilter(null, itemID.ToString());
                var coll = ObjectTagDao.SearchForObjectTagsByFilter(filter, string.Empty, true,
                    propertyNames, null, 0, 1, true);
                // As in GetDocumentForExport, only an ActualRowCount of exactly 1 returns the tag.
                if (coll.ActualRowCount == 1)
                {
                    return coll.Items[0];
                }
                return null;
            }
        }

        public bool WriteDocumentRevisionToStream(string documentID, string revisionID,
            ContentType type, ContentDataType contentDataType,
            IContentStreamCallback callbackStream, int nStartOffset, int nCount)
        {
            // The transaction scope stays open for the whole streaming call and is disposed
            // without Commit. The result is the document manager's return value.
            using (BeginTransaction())
            {
                return _documentManager.GetDocumentRevisionContentByContentType(documentID, revisionID, type, contentDataType, callbackStream, nStartOffset, nCount);
            }
        }

        public bool WriteDocumentContentItemToStream(string documentID, string contentItemID,
            ContentDataType contentDataType,
            IContentStreamCallback callbackStream, int nStartOffset, int nCount)
        {
            using (BeginTransaction())
            {
                // String.Empty is passed for the revision ID, and the content item ID is forwarded
                // as given.
                return _documentManager.GetDocumentRevisionContentByContentID(documentID, String.Empty,
                    contentItemID, contentDataType,
                    callbackStream, nStartOffset, nCount);
            }
        }

        public bool WriteContentItemToStream(int contentItemID, IContentStreamCallback callbackStream)
        {
            using (BeginTransaction())
            {
                // Always streams primary data with offset 0 and count -1.
                return _documentManager.GetContentByID(contentItemID, ContentDataType.Primary, callbackStream, 0, -1);
            }
        }

        /// <summary>
        /// get the content items for the revision
        /// </summary>
        /// <param name="documentID"></param>
        /// <param name="revisionID"></param>
        /// <returns></returns>
        public List<ContentItem> GetDocumentContentItems(string documentID, string revisionID)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return ContentDao.GetContentItemsForRevision(documentID, revisionID);
            }
        }

        public int GetLatestRevisionFromCurrent(int currentRevisionID)
        {
            int latestRevision = currentRevisionID;
            // Non-positive IDs are returned as given, without a lookup. For example, revision 42
            // maps to document 7, whose latest revision 45 is returned; if the latest lookup gives
            // 0 or less, 42 is kept.
            if (currentRevisionID > 0)
            {
                using (this.BeginDataContextWithoutTx())
                {
                    int documentID = ContentDao.GetDocumentIDForRevisionID(currentRevisionID);
                    int other = ContentDao.GetLatestRevisionIDForDocumentID(documentID);
                    if (other > 0)
                    {
                        latestRevision = other;
                    }
                }
            }
            return latestRevision;
        }

        public ContentItem GetContentItem(int contentItemID, int revisionID, ContentType contentType, string partName)
        {
            using (this.BeginDataContextWithoutTx())
            {
                // A positive contentItemID takes precedence: the revision is read from it, and the
                // revisionID argument is replaced.
                if (contentItemID > 0)  // could be the rendition
                {
                    revisionID = ContentDao.GetContentRevisionId(contentItemID);
                }
                // A negative revision leaves nothing to look up, so the result is null.
                if (revisionID < 0)
                {
                    return null;
                }
                // A negative contentItemID is resolved from the revision, content type and
                // partName. A value of 0 passes both checks and reaches GetContentItem unchanged.
                if (contentItemID < 0)  // eigher part of native content
                {
                    contentItemID = ContentDao.GetContentItemId(revisionID, contentType, partName);
                }
                if (contentItemID < 0)
                {
                    return null;
                }

                var theContentItem = ContentDao.GetContentItem(contentItemID);
                if (theContentItem == null)
                {
                    return null;
                }
                // set the modification date for content item
                theContentItem.ModificationDate = ContentDao.GetModifiedDate(revisionID, contentType);
                // The item's ModificationDate was overwritten just above with the date for this
                // revision and content type.
                return theContentItem;
            }
        }

        #endregion

        // returns all the registered ImportSources
        public List<ImportSource> GetAllImportSources()
        {
            List<DbImportSource> coll = null;
            using (this.BeginDataContextWithoutTx())
            {
                coll = ImportDao.GetAllImportSources();
            }

            // Conversion to ImportSource happens after the data context is closed, on the list
            // that was already loaded.
            return coll.Select(p => (ImportSource)p).ToList();
        }

        /// <summary>
        /// returns a list of document IDs that are not indexed
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <returns></returns>
        public IEnumerable<string> GetUnindexedDocuments(string repositoryName)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.ContentDao.GetUnindexedDocuments();
            }
        }

        public IEnumerable<string> GetDocumentsWithoutThumbnail(string repositoryName)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.ContentDao.GetDocumentsWithoutContentData(ContentDataType.Thumbnail);
            }
        }

        public void RebuildFullTextIndexes(string repositoryName)
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                // Rebuilds the full-text indexes in a single transaction.
                this.ApplicationConfigurationDao.RebuildFullTextIndexes();
                tran.Commit();
            }

        }

        /// <summary>
        /// update the thumbnail for the current revision
        /// </summary>
        /// <param name="revisionID"></param>
        /// <param name="fileName"></param>
        /// <param name="cType"></param>
        public void UpdateRevisionThumbsnailFromFile(string revisionID, string fileName, ContentType cType)
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                IContentDao daoContent = ContentDao;
                // get the current content item ID
                var theContentItem = daoContent.GetContentItemForRevision(revisionID, cType, String.Empty);
                // The content item for this revision and content type, with an empty part name,
                // must exist. Otherwise InvalidOperationException is thrown, naming the revision
                // ID.
                if (theContentItem == null)
                {
                    throw new InvalidOperationException($"Content not found. ID= {revisionID} ");
                }

                byte[] thumbnail = null;
                // A missing file, including a null or empty name, leads to an empty byte array
                // being uploaded instead of an exception.
                if (System.IO.File.Exists(fileName))
                {
                    thumbnail = GetBytesFromFile(fileName);
                }
                else
                {
                    thumbnail = new Byte[0];
                }
                // upload as thumbnail
                daoContent.UpdateRevisionContentThumbnail(theContentItem.ID, thumbnail);
                tran.Commit();
            }
        }

        public void UpdateContentIndex(string documentID, string contentItemID, char[] contentUTF8)
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                this.ContentDao.UpdateContentIndexForContentItem(contentItemID, contentUTF8);
                tran.Commit();
            }
        }

        /// <summary>
        /// clear thumbnails that shouldn't exist
        /// </summary>
        public void ClearEmptyThumbnails()
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                // The whole clean-up is committed as one transaction.
                DocumentDao.ClearEmptyContentData(ContentDataType.Thumbnail);
                tran.Commit();
            }
        }

        /// <summary>
        /// clears out bad FTI index
        /// </summary>
        public void ClearEmptyFullTextIndex()
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                // The whole clean-up is committed as one transaction.
                DocumentDao.ClearEmptyFullTextIndex();
                tran.Commit();
            }
        }

        #region CTOR

        /// <summary>
        /// daoFacade and logger are handed to BusinessManagerBase. The DAO properties used by the
        /// methods above are not declared in this class.
        /// </summary>
        internal PublishManager(IDocumentManager documentManager,
                                IObjectTagManager objectTagManager,
                                IUserManagementManager userManager,
                                ISecurityManager securityManager,
                                IRepositoryManager repositoryManager,
                                IAreaManager areaManager,
                                IConfigurationManager configurationManager,
                                IDaoFacade daoFacade,
                                ILogger logger)
            : base(daoFacade, logger)
        {
            _documentManager = documentManager;
            _securityManager = securityManager;
            _configurationManager = configurationManager;
        }

        #endregion

        /// <summary>
        /// return ALL references
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="propertyNames"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public DocumentReferenceCollection GetAllDocumentReferences(string itemID, List<string> propertyNames, int pageIndex, int pageSize)
        {
            using (this.BeginDataContextWithoutTx())
            {
                var dao = DocumentDao;
                // Only current revisions are returned. References are read in the Backward
                // direction with an empty revision ID.
                Expression filter = Utils.AppendIsCurrentRevisionFilter(null);

                return dao.GetReferencedDocumentRevisions(itemID, String.Empty,
                null, ReferenceDirection.Backward, filter, propertyNames, null, pageIndex, pageSize, true);
            }
        }

        public ObjectTagReferenceCollection GetAllObjectTagReferences(string itemID, List<string> propertyNames, int pageIndex, int pageSize)
        {
            using (this.BeginDataContextWithoutTx())
            {
                var dao = ObjectTagDao;
                // Uses the same current-revision filter and Backward direction as
                // GetAllDocumentReferences, applied to object tags.
                Expression filter = Utils.AppendIsCurrentRevisionFilter(null);

                return dao.GetReferencedObjectTagRevisions(itemID, String.Empty,
                null, ReferenceDirection.Backward, filter, propertyNames, null, pageIndex, pageSize, true);
            }
        }

        public void MarkItemsAsDeletedFromSource(BusinessObjectCategory category, List<string> globalIDs, int sourceID)
        {
            // A null list returns before any transaction opens; an empty list is still passed to
            // the DAO.
            if(globalIDs == null) { return; }
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                ImportDao.MarkItemsAsDeletedFromSource(category, globalIDs, sourceID);
                tran.Commit();
            }
        }

        /// <summary>
        /// returns the global IDs of all items of a category for an import source
        /// </summary>
        /// <param name="category"></param>
        /// <param name="sourceID"></param>
        /// <param name="onlyAutoDelete"></param>
        /// <returns></returns>
        public List<string> GetAllGlobalIDsForImportSource(BusinessObjectCategory category, int sourceID, bool onlyAutoDelete)
        {
            using (BeginDataContextWithoutTx())
            {
                return ImportDao.GetAllGlobalIDsForImportSource(category, sourceID, onlyAutoDelete);
            }
        }

        public List<string> CheckUpdateRequiredForItem(int sourceID, List<FSObjectState> items,
            EnterpriseService.TaskManagement.Data.ITaskProgress taskProgress = null,
            int minPercentProgress = 0, int maxPercentProgress = 100, string messageReport = null)
        {
            List<String> returnList = new List<string>();
            using (this.BeginDataContextWithoutTx())
            {
                // The progress arguments, including the 0 and 100 defaults, are forwarded
                // unchanged to the import DAO.
                return ImportDao.CheckUpdateRequiredForItem(sourceID, items, taskProgress, minPercentProgress, maxPercentProgress, messageReport);
            }
        }

        public List<string> CheckUpdateRequiredForProjects(int sourceID, List<FSObjectState> items)
        {
            List<String> returnList = new List<string>();
            using (BeginDataContextWithoutTx())
            {
                return ImportDao.CheckUpdateRequiredForProjects(sourceID, items);
            }
        }

        public void PurgeDeletedItems()
        {
            // Purges documents, then object tags, then projects, each item in its own committed
            // transaction. A failure therefore keeps everything purged before it and stops the
            // remaining phases.
            List<string> itemList = null;
            // purge documents
            using (BeginTransaction())
            {
                // The ID list is read in a scope that closes before any purge begins.
                itemList = ImportDao.GetDeletedDocumentIDs();
            }
            // Clean-up runs only when at least one document was found, and only after every
            // per-item purge has committed.
            if (itemList.Count > 0)
            {
                foreach (var item in itemList)
                {
                    using (DbWrappedTransactionBase tran = BeginTransaction())
                    {
                        DocumentDao.PurgeDocument(item);
                        tran.Commit();
                    }
                }
                using (DbWrappedTransactionBase tran = BeginTransaction())
                {
                    ImportDao.CleanUpAfterPurgingDocuments();
                    ImportDao.DeleteUnusedDocumentRootRecords();
                    tran.Commit();
                }
            }

            // purge Tags
            {
                using (BeginTransaction())
                {
                    // Object tags use the same pattern as documents: read IDs, purge each in its
                    // own transaction, then clean up once.
                    itemList = ImportDao.GetDeletedObjectTagIDs();
                }
                if (itemList.Count > 0)
                {
                    foreach (var item in itemList)
                    {
                        using (DbWrappedTransactionBase tran = BeginTransaction())
                        {
                            ObjectTagDao.PurgeObjectTag(item);
                            tran.Commit();
                        }
                    }
                    using (DbWrappedTransactionBase tran = BeginTransaction())
                    {
                        ImportDao.CleanUpAfterPurgingObjectTags();
                        ImportDao.DeleteUnusedObjectTagRootRecords();
                        tran.Commit();
                    }
                }
            }


            // purge Projects
            {
                using (BeginTransaction())
                {
                    itemList = ImportDao.GetDeletedProjectIDs();
                }
                if (itemList.Count > 0)
                {
                    foreach (var item in itemList)
                    {
                        using (DbWrappedTransactionBase tran = BeginTransaction())
                        {
                            // A project purge failure is rethrown with the project ID and the
                            // original exception as inner exception. Projects purged earlier stay
                            // committed, and the clean-up step is skipped.
                            try
                            {
                                AreaDao.PurgeProject(item);
                                tran.Commit();
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("Failed to purge project " + item + ". If this problem persists, please run the 'Sync Validation' on your Explorer repository.", ex);
                            }
                        }
                    }
                    // Project clean-up runs once, after all per-project purges have committed.
                    using (DbWrappedTransactionBase tran = BeginTransaction())
                    {
                        ImportDao.CleanUpAfterPurgingProjects();
                        tran.Commit();
                    }
                }
            }

        }

        public void RemoveObsoleteDocumentRevisions(List<int> obsoleteRevisions)
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                // All revisions are purged in one transaction with a null item ID, and Commit is
                // reached only after every revision in the list was purged.
                foreach (int revItem in obsoleteRevisions)
                {
                    DocumentDao.PurgeDocumentRevision(null, revItem.ToString());
                }
                tran.Commit();
            }
        }

        public void RemoveObsoleteObjectTagRevisions(List<int> obsoleteRevisions)
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                foreach (int revItem in obsoleteRevisions)
                {
                    // Uses the same single-transaction loop as RemoveObsoleteDocumentRevisions,
                    // applied to object tag revisions.
                    ObjectTagDao.PurgeObjectTagRevision(null, revItem.ToString());
                }
                tran.Commit();
            }

        }

        /// <summary>
        /// delete all content: unplaced and reference pointers
        /// </summary>
        /// <param name="revision"></param>
        public void DeleteAllNativeContent(Document revision)
        {
            using (DbWrappedTransactionBase tran = BeginTransaction())
            {
                var daoContent = ContentDao;
                // Only revision.RevisionID is used, so revision must not be null.
                daoContent.DeleteAllNativeContent(revision.RevisionID);
                tran.Commit();
            }
        }

        public int DeleteEmptyFoldersByGlobalId(List<string> globalFolderIds)
        {
            int recordsAffected = 0;
            using(DbWrappedTransactionBase tran = BeginTransaction())
            {
                // Returns the count reported by the DAO, after the commit.
                recordsAffected = ImportDao.DeleteEmptyFoldersByGlobalId(globalFolderIds);
                tran.Commit();
            }
            return recordsAffected;
        }

        public List<string> GetEmptyFolders()
        {
            using(BeginDataContextWithoutTx())
            {
                return ImportDao.GetEmptyFolders();
            }
        }

        #region Static helpers

        /// <summary>
        /// Passes through InprogressAutoPublish, InprogressManualPublish, PendingApproval and
        /// Released, and turns every other value into Released. For example, a state outside these
        /// four is imported as Released by both revision imports.
        /// </summary>
        private DocumentWorkflowState GetExplorerDocumentWorkflowStatus(DocumentWorkflowState state)
        {
            switch(state)
            {
                // check if valid state
                case DocumentWorkflowState.InprogressAutoPublish:
                case DocumentWorkflowState.InprogressManualPublish:
                case DocumentWorkflowState.PendingApproval:
                case DocumentWorkflowState.Released:
                    {
                        return state;
                    }
            }
            return DocumentWorkflowState.Released;
        }
        #endregion
    }
}
