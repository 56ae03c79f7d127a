/*
 * Builds the in-memory import plan for a package: document rows become ImportDocument and
 * ImportRevision objects keyed by normalised document number, and reference rows become
 * ImportReference links between a source and a target revision. AddRevisions has to run before
 * AddReferences, because references are resolved against revisions already present. A side that
 * cannot be resolved is either added as a new document row or causes the known side to be skipped.
 * GetRevisionsReadyForImport is then called repeatedly to pick revisions whose references are
 * satisfied, and UpdateStatusofDocumentsNotImported writes feedback on the revisions left over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;

namespace FenveTor.EnterpriseService.Packages.Support
{
    public class ImportPackageTaskCollection
    {
        public ImportPackageTaskCollection()
        {
            // Keys come from UniqueKeyFromDocumentNumber, so document numbers differing only in
            // case or surrounding whitespace share one entry.
            Documents = new Dictionary<string, ImportDocument>();
            DocumentRowCount = 0;
            ReferenceRowCount = 0;
        }

        /// <summary>
        /// Dictionary of all the Documents in the collection
        /// </summary>
        public Dictionary<string, ImportDocument> Documents { get; private set; }

        /// <summary>
        /// Counts rows passed to AddRevisions, including rows added by AddReferences, which also
        /// goes through AddRevisions.
        /// </summary>
        public int DocumentRowCount { get; private set; }

        public int ReferenceRowCount { get; private set; }

        /// <summary>
        /// Add a buch of "DocumentRows" to the collection
        /// A document row can have one row with rev (empty) or more rows (hybrid)
        /// </summary>
        /// <param name="documentRows"></param>
        public void AddRevisions(List<ImportPackageDocumentRow> documentRows)
        {
            DocumentRowCount += documentRows.Count;

            foreach (var documentRow in documentRows)
            {
                // Throws ArgumentException for a blank document number; rows earlier in the same
                // list have already been added by then.
                var uniKey = UniqueKeyFromDocumentNumber(documentRow.ValueDocumentNumber);
                ImportDocument importDocument = null;
                if (Documents.ContainsKey(uniKey))
                {
                    importDocument = Documents[uniKey];
                }
                else
                {
                    // The first row seen for a key creates the document, so that row's document
                    // number, trimmed, becomes the stored one.
                    importDocument = new ImportDocument(documentRow.ValueDocumentNumber);
                    Documents.Add(uniKey, importDocument);
                }

                importDocument.AddRevisionRow(documentRow);
            }

            // Sort by revision number
            foreach (var doc in Documents.Values)
            {
                foreach (var rev in doc.Revisions)
                {
                    // Picks each revision's main row and renumbers ValueHybridSort. This runs for
                    // every revision on every call, including revisions from earlier calls, so
                    // Revision is set before the comparer below reads it.
                    rev.SortByValueHybridSort();
                }

                // Revisions with no main row sort first. Numeric sort values compare as numbers,
                // so "2" comes before "10". Numeric values sort before non-numeric ones, and
                // non-numeric values compare among themselves as strings.
                doc.Revisions.Sort((x, y) =>
                {
                    if (x.Revision == null && y.Revision == null)
                        return 0;
                    else if (x.Revision == null)
                        return -1;
                    else if (y.Revision == null)
                        return 1;

                    // Example: sort values "10", "2", "b" and "a" end up ordered "2", "10", "a",
                    // "b".
                    int nx = -1;
                    int ny = -1;
                    bool xIsNumber = int.TryParse(x.Revision.ValueRevisionSort, out nx);
                    bool yIsNumber = int.TryParse(y.Revision.ValueRevisionSort, out ny);
                    if (xIsNumber && yIsNumber)
                    {
                        return nx.CompareTo(ny);
                    }
                    if (xIsNumber != yIsNumber)
                    {
                        return xIsNumber ? -1 : 1;
                    }
                    // Plain string CompareTo here uses the current culture.
                    return x.Revision.ValueRevisionSort.CompareTo(y.Revision.ValueRevisionSort);
                });
            }
        }

        /// <summary>
        /// Returns null when no document has this key; a blank number throws instead.
        /// </summary>
        public ImportDocument FindDocument(string documentNumber)
        {
            var uniKey = UniqueKeyFromDocumentNumber(documentNumber);
            ImportDocument importDocument = null;
            if (Documents.ContainsKey(uniKey))
            {
                importDocument = Documents[uniKey];
            }

            return importDocument;
        }

        /// <summary>
        /// Add a bunch of "ReferenceRow's to the collection
        /// </summary>
        /// <param name="referenceRows"></param>
        public void AddReferences(List<ImportPackageReferenceRow> referenceRows, List<string> scanningErrors, Action<ImportPackageDocumentRow> NewDocumentRowAction = null)
        {
            // scanningErrors, when given, is read by position alongside referenceRows, so it needs
            // an entry for every reference row.
            ReferenceRowCount += referenceRows.Count;

            int rowNumber = 0;
            foreach (var refRow in referenceRows)
            {
                // A side with an empty document number stays null and is never added, which sends
                // the row to the unresolved branch below.
                var sourceDocument = !string.IsNullOrEmpty(refRow.SourceDocumentNumber) ? FindDocument(refRow.SourceDocumentNumber) : null;
                var sourceRevision = sourceDocument != null ? sourceDocument.FindRevision(refRow.SourceRevisionNumber) : null;

                // Not found, add to the import list
                if (sourceRevision == null && !string.IsNullOrEmpty(refRow.SourceDocumentNumber))
                {
                    // Now it's okay that some of the reference parts do not have a "documentimport" row
                    // But we have to add it

                    var newDocumentRow = new ImportPackageDocumentRow()
                    {
                        ValueDocumentNumber = refRow.SourceDocumentNumber,
                        ValueRevisionNumber = refRow.SourceRevisionNumber,
                        ActionFeedback = string.Empty,
                        ActionDefault = DocumentImportAction.Unknown
                    };

                    // Lets the caller fill in further fields on the new row before it is added and
                    // sorted.
                    if (NewDocumentRowAction != null)
                    {
                        NewDocumentRowAction(newDocumentRow);
                    }

                    // Add it on the collection
                    AddRevisions(new List<ImportPackageDocumentRow>()
                    {
                        newDocumentRow
                    });
                    // AddRevisions also re-sorts every document and adds one to DocumentRowCount;
                    // this lookup then finds the revision just created.
                    sourceRevision = FindDocument(refRow.SourceDocumentNumber).FindRevision(refRow.SourceRevisionNumber);
                }

                var targetDocument = !string.IsNullOrEmpty(refRow.TargetDocumentNumber) ? FindDocument(refRow.TargetDocumentNumber) : null;
                var targetRevision = targetDocument != null ? targetDocument.FindRevision(refRow.TargetRevisionNumber) : null;

                // Not found, add to the import list
                if (targetRevision == null && !string.IsNullOrEmpty(refRow.TargetDocumentNumber))
                {
                    // Now it's okey that some of the reference parts do not have a "documentimport" row
                    // But we have to add it

                    var newDocumentRow = new ImportPackageDocumentRow()
                    {
                        ActionDefault = DocumentImportAction.Unknown,
                        ActionFeedback = string.Empty,
                        ValueDocumentNumber = refRow.TargetDocumentNumber,
                        ValueRevisionNumber = refRow.TargetRevisionNumber,
                    };

                    if (NewDocumentRowAction != null)
                    {
                        NewDocumentRowAction(newDocumentRow);
                    }

                    // Add it on the collection
                    AddRevisions(new List<ImportPackageDocumentRow>()
                    {
                        newDocumentRow
                    });
                    targetRevision = FindDocument(refRow.TargetDocumentNumber).FindRevision(refRow.TargetRevisionNumber);

                }

                // The same reference object goes into the source's outgoing and the target's
                // incoming list, so marking it imported from the source side clears it on the
                // target side too.
                if (sourceRevision != null && targetRevision != null)
                {
                    var newReference = new ImportReference(refRow, sourceRevision, targetRevision);
                    sourceRevision.AddReference(newReference);
                    targetRevision.AddReference(newReference);
                }
                else
                {
                    // Builds labels such as "D1 (B)", or just "D1" when the revision number is
                    // empty, for the feedback messages.
                    var sourceName = string.Format(
                                    "{0}{1}",
                                    string.IsNullOrEmpty(refRow.SourceDocumentNumber) ? "" : refRow.SourceDocumentNumber,
                                    string.IsNullOrEmpty(refRow.SourceRevisionNumber) ? "" : string.Format(" ({0})", refRow.SourceRevisionNumber));
                    var targetName = string.Format(
                                    "{0}{1}",
                                    string.IsNullOrEmpty(refRow.TargetDocumentNumber) ? "" : refRow.TargetDocumentNumber,
                                    string.IsNullOrEmpty(refRow.TargetRevisionNumber) ? "" : string.Format(" ({0})", refRow.TargetRevisionNumber));
                    var scanningError = scanningErrors != null ? scanningErrors[rowNumber] : string.Empty;

                    // Only one side is flagged per row, the source first. A side already set to
                    // Skip keeps its existing feedback, and when neither side resolved nothing is
                    // recorded.
                    if (sourceRevision != null && sourceRevision.Revision.ActionDefault != DocumentImportAction.Skip)
                    {
                        sourceRevision.Revision.ActionDefault = DocumentImportAction.Skip;
                        sourceRevision.Revision.ImportSkippedReason = ImportSkipped.SkippedMissingReference;
                        sourceRevision.Revision.ActionFeedback = string.Format(Properties.ImportPackageResources
                                                                                        .ERR_UnresolvedReferenceTarget,
                                                                               sourceName,
                                                                               targetName,
                                                                               string.IsNullOrEmpty(scanningError) ? "" : scanningError);
                    }
                    else if (targetRevision != null && targetRevision.Revision.ActionDefault != DocumentImportAction.Skip)
                    {
                        targetRevision.Revision.ActionDefault = DocumentImportAction.Skip;
                        targetRevision.Revision.ImportSkippedReason = ImportSkipped.SkippedMissingReference;
                        targetRevision.Revision.ActionFeedback = string.Format(Properties.ImportPackageResources
                                                                                        .ERR_UnresolvedReferenceSource,
                                                                               targetName,
                                                                               sourceName,
                                                                               string.IsNullOrEmpty(scanningError) ? "" : scanningError);

                    }



                }

                // Keeps the index into scanningErrors in step with the reference row being
                // processed.
                rowNumber++;
            }
        }


        /// <summary>
        /// Get the next rows that can be imported
        /// </summary>
        /// <returns></returns>
        public List<ImportRevision> GetRevisionsReadyForImport()
        {
            // At most one candidate per document, since NextRevisionToImport returns a single
            // revision; calling it may also mark already-imported rows as imported.
            var documentsReadyForImport = new List<ImportRevision>();

            foreach (var importDocument in Documents.Values)
            {
                // Get revision ready to be processed (there can be more than one)
                var rev = importDocument.NextRevisionToImport();
                if (rev != null)
                {
                    // Have all the references pending been processed?
                    if (!rev.OutGoingReferences.Any(
                                                    o => !o.IsImported && !o.TargetRevision.IsImported
                                                   ))
                    {
                        // Accepted only when every outgoing reference is already imported or
                        // points to an imported revision; a revision referencing an unimported
                        // target waits until that target has been imported in an earlier round.
                        documentsReadyForImport.Add(rev);
                    }
                }
            }

            return documentsReadyForImport;
        }

        /// <summary>
        /// Get all the documents that have not been fully imported
        /// </summary>
        /// <returns></returns>
        public List<ImportDocument> GetDocumentsNotImported()
        {
            // A document counts as not imported while any of its revisions is not.
            return Documents.Values.Where(d => !d.IsImported).ToList();
        }

        public int UpdateStatusofDocumentsNotImported(Action<ImportRevision> forEachRow)
        {
            // The returned count is this list's size, taken before any feedback is written.
            var documents = GetDocumentsNotImported();

            foreach (var doc in documents)
            {
                // Holds the nearest imported revision before the current one in list order;
                // unimported revisions in between do not reset it.
                ImportRevision lastImportedRevision = null;
                foreach (var rev in doc.Revisions)
                {
                    var pendingReferences = new List<ImportReference>();

                    if (rev.IsImported)
                    {
                        lastImportedRevision = rev;
                        continue;
                    }

                    // The callback sees every unimported revision before any feedback is set
                    // below, so feedback written further down can overwrite what it set.
                    if (forEachRow != null)
                    {
                        forEachRow(rev);
                    }


                    // Normally a newer revision cannot be imported before the references of all other previus revisions have been imported
                    // this is pre-existing situation, the normal scenario. And so we are taking advantage of it.
                    // we now have the revision in forEachRow() and already checked the status of imported files
                    // if incoming references are present the revision can't be imported
                    if( lastImportedRevision != null)
                    {
                        // An earlier imported revision with references still pending blocks all
                        // later ones; their feedback names that revision and no other check runs
                        // for them.
                        if(lastImportedRevision.PendingOutGoingReferences.Count > 0 || lastImportedRevision.PendingIncommingReferences.Count > 0 )
                        {
                            rev.Revision.ActionFeedback = string.Format(Properties.ImportPackageResources.FEEDBACK_MissingReferencesForRevision, lastImportedRevision.RevisionNumber);
                            continue;
                        }

                    }

                    // file status
                    if (rev.Revision.ImportSkippedReason == ImportSkipped.Examined)
                    {
                        pendingReferences.AddRange(rev.PendingOutGoingReferences);

                        if (pendingReferences.Count == 0)
                        {
                            pendingReferences.AddRange(rev.PendingIncommingReferences);
                        }
                    }

                    if (pendingReferences.Count > 0)
                    {
                        // Each description comes from the reference's TargetRevision row.
                        var revisions = pendingReferences.Select(o => o.TargetRevision.Revision.GetDescription()).ToArray();

                        if (revisions.Length > 0)
                        {
                            string missingReferences = "";
                            // Long lists are cut: with 12 entries the text is the first five
                            // joined by commas followed by ", 7 more..."; up to 10 entries are all
                            // listed.
                            if (revisions.Length > 10)
                            {
                                missingReferences = string.Format("{0}, {1} more...", String.Join(",", revisions.Take(5)), revisions.Length - 5);
                            }
                            else
                            {
                                missingReferences = String.Join(",", revisions);
                            }

                            rev.Revision.ActionFeedback = string.Format(Properties.ImportPackageResources.FEEDBACK_MissingReferences, missingReferences);
                        }
                    }
                }
            }
            return documents.Count;
        }

        private string UniqueKeyFromDocumentNumber(string documentNumber)
        {
            if (string.IsNullOrWhiteSpace(documentNumber))
            {
                throw new ArgumentException(Properties.ImportPackageResources.ERR_EmptyDocumentNumber);
            }
            // Example: " ab-1 " becomes "AB-1".
            return documentNumber.ToUpperInvariant().Trim();
        }
    }
}
