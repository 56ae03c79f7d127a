/*
 * Reads one Meridian document with its revisions and pushes the resulting property, reference,
 * content-item and master/project-copy records into a document or an asset WorkerOutput.
 * ProcessDocument loads the document through a BCRepository owned by the instance, and
 * ReadRevisions walks the version rows from last to first. It hands each kept revision to
 * DocumentVersionedPropertiesReader and reads document-level properties from the first kept one.
 * The gathered references then go to ProcessReferences, which separates ordinary references from
 * master/project-copy references and derives relation records from the latter. The static
 * SpdcPropertyFullNames must be set before revisions are read, and SetDocumentDataColumns sets the
 * column schemas of both output data sets.
 */
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Logging;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Common.Support;
using FenveTor.MeridianToExplorer.Meridian.Support;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FenveTor.MeridianToExplorer.Meridian.Readers
{
    public class CombinedDocumentReader : IDisposable
    {
        #region Members
        /// <summary>
        /// Guards Dispose(bool) so the repository is disposed at most once.
        /// </summary>
        private bool _disposedValue;
        /// <summary>
        /// Static, so one value is shared by every reader; ReadRevisions passes it to the versioned
        /// properties reader before each document's revisions are read.
        /// </summary>
        public static List<string> SpdcPropertyFullNames { get; set; }
        #endregion

        #region Constructor

        public CombinedDocumentReader(
            WorkerInput workerInput,
            DocumentVersionedPropertiesReader versionedPropertiesReader)
        {
            // The repository is created per reader from the vault's data store and server, and is
            // released only through Dispose.
            Repository = new BCRepository(workerInput.MeridianVault.DataStore, workerInput.MeridianVault.Server);
            Input = workerInput;
            VersionedPropertiesReader = versionedPropertiesReader;
        }

        private BCRepository Repository { get; set; }

        private WorkerInput Input { get; }

        private DocumentVersionedPropertiesReader VersionedPropertiesReader { get; }

        #endregion

        #region Public

        /// <summary>
        /// Outputs nothing when no revision is kept or when the document-level properties come back
        /// null. Any failure while reading is logged and rethrown as a PublishingException. On
        /// success refDocumentName receives the display name taken from the properties, falling
        /// back to the document's own DisplayName.
        /// </summary>
        public void ProcessDocument(
            string documentId, // Meridian document id
            ref string refDocumentName,
            WorkerOutput documentOutput,
            WorkerOutput assetOutput,
            ExplorerSyncSettings settings)
        {
            // These lists are filled by ReadRevisions and only written to an output after the
            // document has been disposed.
            DRecord propertiesPerDocument = null;
            var systemPropertiesPerRevision = new List<DRecord>();
            var customPropertiesPerRevision = new List<DRecord>();
            var referencesPerRevision = new List<DRecord>();
            var contentItemsPerRevision = new List<DRecord>();
            var projectCopyRelations = new List<MasterProjectCopyRelation>();

            string documentDisplayName = null;

            // The cast with "as" yields null when the fetched object is not a BCDocument; the
            // using block accepts a null value, and the null is rejected just below.
            using (var document = Repository.GetFSObject(documentId) as BCDocument)
            {
                try
                {
                    BCTracePerDocument.Trace("GetFSObject");

                    if (document == null)
                    {
                        throw new PublishingException("Document not found (" + documentId + ").");
                    }

                    // A negative size is treated as an overflowed size, which the message reports
                    // as larger than 2GB.
                    if (document.Size < 0)
                    {
                        throw new PublishingException("Document is too big, size > 2GB (" + documentId + ").");
                    }

                    // Deferred so ReadRevisions can call it with the first revision it keeps,
                    // while that revision is still undisposed inside its using block.
                    var readDocument = new Action<BCDocument>(bcDoc =>
                    {
                        BCTracePerDocument.TraceAction("ReadDocumentProperties", () =>
                        {
                            propertiesPerDocument = DocumentReader.ReadDocumentProperties(
                                Repository, document, bcDoc, documentId,
                                Input.MeridianVaultSettings,
                                Input.Settings);
                            // Both null-conditionals are needed: the properties record may be
                            // null, and so may its display-name value.
                            documentDisplayName = propertiesPerDocument?.Values[DocumentReader.ColumnIndexDisplayName]?.ToString();
                        });
                    });

                    BCTracePerDocument.TraceAction("ReadRevisions", () =>
                    {
                        this.ReadRevisions(
                            document,
                            documentId,
                            systemPropertiesPerRevision,
                            customPropertiesPerRevision,
                            referencesPerRevision,
                            projectCopyRelations,
                            contentItemsPerRevision,
                            settings,
                            readDocument);
                    });

                    // Falls back to the document's own name when no revision was kept or the
                    // properties had no display name.
                    documentDisplayName = documentDisplayName ?? document.DisplayName;
                }
                catch (Exception ex)
                {
                    // If the document is null, or reading its DisplayName fails, the exception is
                    // swallowed here so that the original error is still wrapped and rethrown
                    // below.
                    try
                    {
                        refDocumentName = documentDisplayName ?? document.DisplayName;
                    }
                    catch (Exception)
                    {
                        // just ignore if document is useless or broken
                    }

                    // Example: a missing document has no display name, so the message becomes
                    // "Failed to read document '<documentId>'."
                    var docNameToWrite = string.IsNullOrEmpty(documentDisplayName) ? documentId : documentDisplayName;
                    string msg = "Failed to read document '" + docNameToWrite + "'.";
                    LogFacade.WriteInformation(msg + " " + ex.Message, LogCategory.MeridianExporter);

                    throw new PublishingException(msg, ex);
                }
            }

            refDocumentName = documentDisplayName;

            // Null means readDocument never ran, because no revision passed the draft, duplicate
            // and size filters.
            if (propertiesPerDocument == null)
            {
                return;
            }

            BCTracePerDocument.TraceAction("Store result", () =>
            {
                // CheckForCategory may rewrite the display name in the record, so it must run
                // before the record is pushed.
                bool isAsset = CheckForCategory(propertiesPerDocument);
                WorkerOutput output = isAsset ? assetOutput : documentOutput;

                AddRecordsToOutput(output, propertiesPerDocument, systemPropertiesPerRevision, customPropertiesPerRevision
                    , referencesPerRevision, contentItemsPerRevision, projectCopyRelations);
            });
        }

        /// <summary>
        /// Returns true for assets and false for known document types, and throws for any other
        /// type name. Appending string.Empty turns a null display name into "", so
        /// AdjustAssetDisplayName always receives a string.
        /// </summary>
        private bool CheckForCategory(DRecord propertiesPerDocument)
        {
            string docTypeName = (string)propertiesPerDocument.Values[DocumentReader.ColumnIndexOfTypeName];
            string displayName = (string)propertiesPerDocument.Values[DocumentReader.ColumnIndexDisplayName] + string.Empty;

            // The asset branch is tried first, so an asset type name that also appears in
            // DocumentTypes is still treated as an asset while AIMS is enabled.
            if (Input.Configuration.AimsIsEnabled && docTypeName.EqualsCi(Input.Configuration.AimsAssetDocumentTypeName))
            {
                // Asset category
                propertiesPerDocument.Values[DocumentReader.ColumnIndexDisplayName] = AdjustAssetDisplayName(displayName);
                return true;
            }

            if (Input.Configuration.DocumentTypes.Any(p => p.Name.EqualsCi(docTypeName)))
            {
                return false;
            }

            throw new PublishingException("Document type '" + docTypeName + "' is unknown.");
        }

        /// <summary>
        /// StartsWith matches any extension beginning with ".obj": "Pump.OBJ" becomes "Pump",
        /// "Pump.objx" also becomes "Pump", and "Pump.dwg" is returned unchanged.
        /// </summary>
        public static string AdjustAssetDisplayName(string displayName)
        {
            // Remove .obj if exists (case insensitive)
            if (Path.GetExtension(displayName).ToLower().StartsWith(".obj"))
            {
                displayName = Path.GetFileNameWithoutExtension(displayName);
            }

            return displayName;
        }

        /// <summary>
        /// Requires one system record and one custom record per revision; unequal counts throw.
        /// With zero revisions nothing is pushed, not even the document-level record, so the
        /// document never appears in the output.
        /// </summary>
        private static void AddRecordsToOutput(
            WorkerOutput output,
            DRecord propertiesPerDocument,
            List<DRecord> systemPropertiesPerRevision,
            List<DRecord> customPropertiesPerRevision,
            List<DRecord> referencesPerRevision,
            List<DRecord> contentItemsPerRevision,
            List<MasterProjectCopyRelation> projectCopyRelations)
        {
            if (systemPropertiesPerRevision.Count != customPropertiesPerRevision.Count)
            {
                throw new PublishingException("Invalid revision data");
            }

            if (systemPropertiesPerRevision.Count == 0)
            {
                // No revisions
                return;
            }

            output.PropertiesPerDocument.Push(propertiesPerDocument);
            output.SystemPropertiesPerRevision.PushRange(systemPropertiesPerRevision.ToArray());
            output.CustomPropertiesPerRevision.PushRange(customPropertiesPerRevision.ToArray());

            if (referencesPerRevision.Count > 0)
            {
                output.ReferencesPerRevision.PushRange(referencesPerRevision.ToArray());
            }

            if (contentItemsPerRevision.Count > 0)
            {
                output.ContentItemsPerRevision.PushRange(contentItemsPerRevision.ToArray());
            }

            if (projectCopyRelations.Count > 0)
            {
                output.ProjectCopyRelationsPerRevision.PushRange(projectCopyRelations.ToArray());
            }
        }

        /// <summary>
        /// Row order is taken to run from oldest to newest: the loop starts at the last row, and
        /// each kept revision ends where the previously kept, later revision starts. Skipped rows
        /// pass the previous tuple through unchanged. Example: rows 0 to 3 with row 3 an excluded
        /// draft makes row 2 the latest, with no end and the latest flag set, and row 1 ends at row
        /// 2's start.
        /// </summary>
        private void ReadRevisions(
            BCDocument document,
            string documentId,
            List<DRecord> systemPropertiesPerRevision,
            List<DRecord> customPropertiesPerRevision,
            List<DRecord> referencesPerRevision,
            List<MasterProjectCopyRelation> projectCopyRelations,
            List<DRecord> contentItemsPerRevision,
            ExplorerSyncSettings settings,
            Action<BCDocument> readDocument)
        {
            // Ensures readDocument runs once, for the newest kept revision.
            bool hasReadDocument = false;
            var allReferences = new List<DRecord>();
            // Collects pairs of effectivity-start ticks and revision id, later sorted by ticks for
            // the master/project-copy relations.
            var allRevisionIds = new List<Tuple<long, string>>();

            bool includeDraftRevision = settings.IncludeDraftRevision;
            bool includeHistory = settings.IncludeHistory;

            // In Meridian Revisions of the same Document that has different VaultedFolders appear as different Documents in the result
            // of calling VersionsEx (perhaps related to a bug).  So, store all the revision ids about this document, and skip duplicates.
            var revisionIdsForThisDocument = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // This function must be called in sequence, to be able to set the nextRevision 
            Func<BCDocument, object[], Tuple<DateTime, DocumentWorkflowState>, Tuple<DateTime, DocumentWorkflowState>> handleRevisionInSequence =
                (revision, revisionData, nextRevision) =>
                {
                    var revisionVersionable = revision.Versionable;
                    var revisionId = revisionVersionable.VersionID;

                    // A repeated revision id, compared ignoring case, leaves the chain untouched,
                    // so the duplicate neither ends an earlier revision nor counts as one.
                    if (!revisionIdsForThisDocument.Add(revisionId))
                    {
                        // Revision already handled
                        return nextRevision;
                    }

                    var revisionState = DocumentVersionedPropertiesReader.GetRevisionState(revisionData);

                    if (!includeDraftRevision && revisionState == DocumentWorkflowState.Draft)
                    {
                        return nextRevision;
                    }

                    if (DocumentVersionedPropertiesReader.GetRevisionSize(revisionData) < 0)
                    {
                        LogFacade.WriteWarning($"Revision ({revisionId}) is skipped, size > 2GB, document '{document.DisplayName}' ({documentId})", LogCategory.MeridianExporter);
                        return nextRevision;
                    }

                    var effectivityStart = revisionVersionable.EffectivityStart;

                    // Null for the newest kept revision, which therefore gets an open effectivity
                    // end.
                    object effectivityEnd = nextRevision?.Item1;

                    // Added before Read runs, so every reference Read collects belongs to a
                    // revision listed here; relation building depends on that list being
                    // non-empty.
                    allRevisionIds.Add(new Tuple<long, string>(effectivityStart.Ticks, revisionId));

                    BCTracePerDocument.TraceAction("Read Revision " + revisionId, () =>
                    {
                        this.VersionedPropertiesReader.Read(
                            revision,
                            revisionData,
                            revisionId,
                            (int)revisionState,
                            revisionVersionable,
                            effectivityStart,
                            effectivityEnd,
                            nextRevision == null,
                            systemPropertiesPerRevision,
                            customPropertiesPerRevision,
                            allReferences,
                            contentItemsPerRevision,
                            settings);
                    });

                    // Becomes the "next" revision for the older row handled on the following
                    // iteration.
                    return new Tuple<DateTime, DocumentWorkflowState>(effectivityStart, revisionState);
                };

            BCTracePerDocument.Trace("GetStoredPropertyDefCollection");

            using (var spdc = MeridianUtils
                .GetStoredPropertyDefCollection(
                this.Repository,
                MeridianExporter.CustomDocumentProperties_StoredPropertyDefCollectionName))
            {
                // Must run before the versions are fetched, because the per-revision reader maps
                // its columns to these property names.
                this.VersionedPropertiesReader.SetColumnPropertyNames(SpdcPropertyFullNames);

                // Read all revisions
                using (var versionsCollection = BCTracePerDocument.TraceFunction(
                    "VersionsEx",
                    () => document.Versionable.VersionsEx(spdc.PropertyDefs)))
                using (var amTv = versionsCollection.TableView)
                {
                    // Row data for all versions is fetched in one call, and rows[i] is paired with
                    // versionsCollection[i] by index.
                    var rows = BCTracePerDocument.TraceFunction(
                        "GetMultipleRowColumns",
                        () => (object[])amTv.GetMultipleRowColumns(0, -1));

                    Tuple<DateTime, DocumentWorkflowState> nextRevision = null;

                    for (int i = rows.Length - 1; i >= 0; i--)
                    {
                        using (var revision = versionsCollection[i])
                        {
                            var revisionData = (object[])rows[i];

                            nextRevision = handleRevisionInSequence(revision, revisionData, nextRevision);

                            // nextRevision is non-null after the first kept revision, and stays
                            // non-null for later rows, so this branch runs only once.
                            if (!hasReadDocument && nextRevision != null)
                            {
                                hasReadDocument = true;
                                readDocument(revision);
                            }

                            // nextRevision here is the latest kept revision, so the Obsolete
                            // revision that triggers the stop has already been read.
                            if (!includeHistory && nextRevision != null && nextRevision.Item2 == DocumentWorkflowState.Obsolete)
                            {
                                // when History is not included, we can skip revisions older than the
                                // next revision (3.5 Effective Period of Current Revision)
                                // we do not need to read Obsolete docs
                                break;
                            }
                        }
                    }
                }
            }

            BCTracePerDocument.TraceAction("ProcessReferences", () =>
            {
                this.ProcessReferences(
                documentId,
                allReferences,
                allRevisionIds,
                referencesPerRevision,
                projectCopyRelations);
            });
        }

        /// <summary>
        /// References whose type name matches the configured master/project-copy type go to
        /// masterPcRefs, and all others go to the output list. With no type name configured, every
        /// reference is ordinary. The same document id is handed to both relation builders, because
        /// the document can be the master in some references and the project copy in others.
        /// </summary>
        private void ProcessReferences(
            string documentId,
            List<DRecord> allReferences,
            List<Tuple<long, string>> allRevisionIds,
            List<DRecord> docReferences,
            List<MasterProjectCopyRelation> projectCopyRelations)
        {
            string nameOfProjectCopyRefType = Input.Configuration.MasterProjectCopyRefTypeName;
            var masterPcRefs = new List<DRecord>();

            allReferences.ForEach(r =>
            {
                if (string.IsNullOrEmpty(nameOfProjectCopyRefType) || !nameOfProjectCopyRefType.EqualsCi(DocumentReferenceReader.GetDocRefTypeName(r)))
                {
                    docReferences.Add(r);
                }
                else
                {
                    masterPcRefs.Add(r);
                }
            });

            if (masterPcRefs.Count > 0)
            {
                // Sorted ascending by effectivity-start ticks, so index 0 is the oldest kept
                // revision and the last index is the current one.
                var allMasterRevisionsSortedByDate = allRevisionIds.OrderBy(r => r.Item1).Select(r => r.Item2).ToList();
                this.GetRelationsForMaster(projectCopyRelations, documentId, masterPcRefs, allMasterRevisionsSortedByDate);
                this.GetRelationsForProjectCopy(projectCopyRelations, documentId, masterPcRefs, allMasterRevisionsSortedByDate);
            }
        }

        /// <summary>
        /// Builds one relation per project copy referencing the current master revision. Example
        /// with master revisions [A, B, C]: if copy P's oldest reference points to A and is
        /// released, MasterOriginalRevisionId stays null; if it points to B, it becomes B.
        /// MasterReleaseRevisionId is the oldest master revision with a released reference from P,
        /// set only when P's reference to the current revision is released.
        /// </summary>
        private void GetRelationsForMaster(
            List<MasterProjectCopyRelation> result,
            string masterId,
            List<DRecord> masterPcRefs,
            List<string> allMasterRevisionIdsSortedByDate)
        {
            // Revision ids not in the list map to int.MaxValue, so their references sort after all
            // known revisions.
            Func<string, int> indexOfRevision = r =>
            {
                var index = allMasterRevisionIdsSortedByDate.FindIndex(p => p.EqualsCi(r));
                return index < 0 ? int.MaxValue : index;
            };

            var projectCopyRefs = masterPcRefs
                .Where(p => masterId.EqualsCi(DocumentReferenceReader.GetDestinationId(p)))
                .OrderBy(p => indexOfRevision(DocumentReferenceReader.GetDestinationRevisionId(p)))
                .ToList();

            if (projectCopyRefs.Count == 0)
            {
                return;
            }

            string currentMasterRevisionId = allMasterRevisionIdsSortedByDate.Last();
            string firstMasterRevisionId = allMasterRevisionIdsSortedByDate.First();

            // Only copies referencing the current master revision produce relations; a copy that
            // references only older master revisions is ignored.
            var projectCopyRefsOfCurrentMaster = masterPcRefs
                .Where(p => masterId.EqualsCi(DocumentReferenceReader.GetDestinationId(p)))
                .Where(p => DocumentReferenceReader.GetDestinationRevisionId(p).EqualsCi(currentMasterRevisionId))
                .ToList();

            var projectCopies = new Dictionary<string, MasterProjectCopyRelation>(StringComparer.OrdinalIgnoreCase);

            foreach (var pcRef in projectCopyRefsOfCurrentMaster)
            {
                string projectCopyId = DocumentReferenceReader.GetSourceId(pcRef);

                // id + project copy of current master revision will never change afterwards
                // invariant relation
                if (!projectCopies.ContainsKey(projectCopyId))
                {
                    var projectCopy = new MasterProjectCopyRelation
                    {
                        MasterId = masterId,
                        ProjectCopyId = projectCopyId,
                        MasterOriginalRevisionId = null,
                        MasterReleaseRevisionId = null,
                        IsReleased = DocumentReferenceReader.IsReleased(pcRef),
                    };

                    projectCopies.Add(projectCopyId, projectCopy);
                }
            }

            foreach (var pc in projectCopies.Values)
            {
                var refsOfThisProjectCopy = projectCopyRefs
                       .Where(p => masterId.EqualsCi(DocumentReferenceReader.GetDestinationId(p)))
                       .Where(p => pc.ProjectCopyId.EqualsCi(DocumentReferenceReader.GetSourceId(p)))
                       .ToList();

                // Never empty, because every copy in the dictionary came from a reference that is
                // also in projectCopyRefs.
                var firstProjectCopyRef = refsOfThisProjectCopy.First();

                if (!firstMasterRevisionId.EqualsCi(DocumentReferenceReader.GetDestinationRevisionId(firstProjectCopyRef))
                    || !DocumentReferenceReader.IsReleased(firstProjectCopyRef))
                {
                    pc.MasterOriginalRevisionId = DocumentReferenceReader.GetDestinationRevisionId(firstProjectCopyRef);
                }

                if (pc.IsReleased)
                {
                    // refsOfThisProjectCopy is ordered by master revision age, so this picks the oldest
                    // master revision that has a released reference from this copy.
                    var releaseProjectCopyRef = refsOfThisProjectCopy
                        .FirstOrDefault(p => DocumentReferenceReader.IsReleased(p));

                    if (releaseProjectCopyRef != null)
                    {
                        pc.MasterReleaseRevisionId = DocumentReferenceReader.GetDestinationRevisionId(releaseProjectCopyRef);
                    }
                }
            }

            result.AddRange(projectCopies.Values);
        }

        /// <summary>
        /// Treats the document as a project copy and builds at most one relation. The master is
        /// taken from the first reference made by the copy's current revision. The original master
        /// revision comes from the copy's first revision's reference to that master. The release
        /// revision is the first released reference to it in copy-revision order, set only when the
        /// current reference is itself released.
        /// </summary>
        private void GetRelationsForProjectCopy(
            List<MasterProjectCopyRelation> result,
            string projectCopyId,
            List<DRecord> relations,
            List<string> allProjectCopyRevisionIdsSortedByDate)
        {
            // Not reached with an empty list from ProcessReferences, but it guards First and Last
            // below.
            if (allProjectCopyRevisionIdsSortedByDate.Count == 0)
            {
                return;
            }

            Func<string, int> indexOfRevision = r =>
            {
                var index = allProjectCopyRevisionIdsSortedByDate.FindIndex(p => p.EqualsCi(r));
                return index < 0 ? int.MaxValue : index;
            };

            var masterRefs = relations
                .Where(p => projectCopyId.EqualsCi(DocumentReferenceReader.GetSourceId(p)))
                .OrderBy(p => indexOfRevision(DocumentReferenceReader.GetSourceRevisionId(p)))
                .ToList();

            if (masterRefs.Count == 0)
            {
                return;
            }

            string currentProjectCopyRevisionId = allProjectCopyRevisionIdsSortedByDate.Last();
            string firstProjectCopyRevisionId = allProjectCopyRevisionIdsSortedByDate.First();

            // Despite its name, this is the first reference from the current project-copy
            // revision, whether released or not.
            var firstReleaseMasterRel = masterRefs
                .FirstOrDefault(p => currentProjectCopyRevisionId.EqualsCi(DocumentReferenceReader.GetSourceRevisionId(p)));

            if (firstReleaseMasterRel == null)
            {
                return;
            }

            string masterId = DocumentReferenceReader.GetDestinationId(firstReleaseMasterRel);

            var masterRefsOfCurrentMaster = masterRefs
                .Where(p => masterId.EqualsCi(DocumentReferenceReader.GetDestinationId(p)))
                .ToList();

            var originalMasterRef = masterRefsOfCurrentMaster
                .FirstOrDefault(p => firstProjectCopyRevisionId.EqualsCi(DocumentReferenceReader.GetSourceRevisionId(p)));

            var releaseMasterRef = masterRefsOfCurrentMaster
                .FirstOrDefault(p => DocumentReferenceReader.IsReleased(p));

            var projectCopy = new MasterProjectCopyRelation
            {
                MasterId = masterId,
                ProjectCopyId = projectCopyId,
                MasterOriginalRevisionId = originalMasterRef == null ? null : DocumentReferenceReader.GetDestinationRevisionId(originalMasterRef),
                MasterReleaseRevisionId = DocumentReferenceReader.IsReleased(firstReleaseMasterRel) && releaseMasterRef != null
                    ? DocumentReferenceReader.GetDestinationRevisionId(releaseMasterRef)
                    : null,
                IsReleased = DocumentReferenceReader.IsReleased(firstReleaseMasterRel),
            };

            result.Add(projectCopy);
        }

        /// <summary>
        /// Walks master revisions in the given order and returns the first one that the copy
        /// references with a released reference, or null when there is none.
        /// </summary>
        public string GetMasterReleaseRevisionId(
            string projectCopyId,
            List<DRecord> masterPcRefs,
            List<string> allMasterRevisionIds)
        {
            foreach (string masterRevisionId in allMasterRevisionIds)
            {
                var pcRef = masterPcRefs
                    .FirstOrDefault(r => projectCopyId.EqualsCi(DocumentReferenceReader.GetSourceId(r))
                        && masterRevisionId.EqualsCi(DocumentReferenceReader.GetDestinationRevisionId(r)));

                if (pcRef != null && DocumentReferenceReader.IsReleased(pcRef))
                {
                    return masterRevisionId;
                }
            }

            return null;
        }

        #endregion

        #region Suport

        /// <summary>
        /// Only the repository is released; calls after the first have no effect.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    this.Repository.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        /// <summary>
        /// Sets column schemas for the document and asset data sets, and throws when no custom
        /// document properties are configured. The document and asset sets share the document,
        /// system, reference and relation columns. Their custom columns are derived separately,
        /// from the document and tag destination properties respectively.
        /// </summary>
        public static void SetDocumentDataColumns(
            ExplorerSyncData data,
            List<DmsMetaDataDefinition> docDestinationProperties,
            List<DmsMetaDataDefinition> tagDestinationProperties)
        {
            if (data.Source.Configuration.DocumentCustomProperties == null)
            {
                throw new Exception("DocumentCustomProperties");
            }

            data.DocumentData.PropertiesPerDocument.SetColumns(DocumentReader.PropertyColumns);

            data.DocumentData.SystemPropertiesPerRevision.SetColumns(DocumentVersionedPropertiesReader.AllColumns);

            // AMVersionablePropertySet.%X14DD99E1520311D10000000000000000* Custom document properties definition id
            var customDocumentPropertyDefColumns = PropertyMapping
                .GetTargetCustomDocPropertyColumns(data, docDestinationProperties, "AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*");

            data.DocumentData.CustomPropertiesPerRevision.SetColumns(customDocumentPropertyDefColumns);

            data.DocumentData.ReferencesPerRevision.SetColumns(DocumentReferenceReader.Columns);

            data.DocumentData.ProjectCopyRelationsPerRevision.SetColumns(MasterProjectCopyRelation.Columns);

            data.DocumentData.ContentItemsPerRevision.SetColumns(DocumentContentReader.Columns);

            // OBJECT data set

            data.AssetData.PropertiesPerDocument.SetColumns(DocumentReader.PropertyColumns);
            // The asset set gets the same system-property columns as the document set, because
            // both are filled by the same reader.
            data.AssetData.SystemPropertiesPerRevision.SetColumns(DocumentVersionedPropertiesReader.AllColumns);

            var customAssetPropertyDefColumns = PropertyMapping
                .GetTargetCustomAssetPropertyColumns(data, tagDestinationProperties, "AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*");

            data.AssetData.CustomPropertiesPerRevision.SetColumns(customAssetPropertyDefColumns);
            data.AssetData.ReferencesPerRevision.SetColumns(DocumentReferenceReader.Columns);
            data.AssetData.ProjectCopyRelationsPerRevision.SetColumns(MasterProjectCopyRelation.Columns);
        }
    }
}
