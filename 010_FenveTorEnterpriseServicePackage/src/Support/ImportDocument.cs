/*
 * Groups the imported rows of one document number into ImportRevision objects, one per revision
 * number, and decides which revision of the document may be imported next.
 * ImportPackageTaskCollection creates one per document key, feeds rows through AddRevisionRow and
 * sorts Revisions afterwards. LastImportedRevision and NextRevisionToImport rely on that list
 * order. NextRevisionToImport can mark a revision imported as a side effect when its row already
 * reports being imported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;

namespace FenveTor.EnterpriseService.Packages.Support
{
    public class ImportDocument
    {
        public ImportDocument(string documentNumber)
        {
            if (string.IsNullOrWhiteSpace(documentNumber))
            {
                throw new ArgumentException(Properties.ImportPackageResources.ERR_EmptyDocumentNumber);
            }
            // Stored trimmed; AddRevisionRow compares incoming rows against this value ignoring
            // case.
            DocumentNumber = documentNumber.Trim();
            Revisions = new List<ImportRevision>();
        }

        public bool IsImported
        {
            get
            {
                // True for a document with no revisions, since All over an empty list is true.
                return Revisions.All(r => r.IsImported == true);
            }
        }

        public string DocumentNumber { get; private set; }

        public List<ImportRevision> Revisions { get; private set; }

        public void AddRevisionRow(ImportPackageDocumentRow row)
        {
            row.ValueDocumentNumber = row.ValueDocumentNumber.Trim();
            if (!row.ValueDocumentNumber.Equals(this.DocumentNumber, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(String.Format("Row contains wrong document number: '{0}'", row.ValueDocumentNumber));
            }

            // Null fields become empty strings so the sort comparers, which call CompareTo on
            // these values, and the Trim in the ImportRevision constructor do not hit a null.
            row.ValueRevisionNumber = row.ValueRevisionNumber ?? string.Empty;
            row.ValueDocumentName = row.ValueDocumentName ?? string.Empty;
            row.ValueRevisionSort = row.ValueRevisionSort ?? string.Empty;
            row.ValueHybridSort = row.ValueHybridSort ?? string.Empty;
            row.ValueImportFolder = row.ValueImportFolder ?? string.Empty;
            row.ValueWorkflowState = row.ValueWorkflowState ?? string.Empty;
            row.ValueProjectNumber = row.ValueProjectNumber ?? string.Empty;

            // Rows sharing a revision number (case-insensitive) land in one ImportRevision; the
            // first such row creates it.
            var existingRevision = FindRevision(row.ValueRevisionNumber);
            if (existingRevision == null)
            {
                existingRevision = new ImportRevision(this, row.ValueRevisionNumber);
                Revisions.Add(existingRevision);
            }
            existingRevision.AllRows.Add(row);
        }

        public ImportRevision LastImportedRevision()
        {
            // Relies on Revisions being in import order, so this is the latest imported revision
            // by that order, or null when none is imported.
            return
                Revisions.LastOrDefault(
                                        r => r.IsImported);
        }

        public ImportRevision NextRevisionToImport()
        {
            // All the revisions for this document have been imported
            if (IsImported)
            {
                return null;
            }

            var lastImportedRevision = LastImportedRevision();
            if (lastImportedRevision != null)
            {
                // There are some incoming references pending for this revision
                // Stop here
                if (lastImportedRevision.PendingIncommingReferences.Count > 0)
                {
                    return null;
                }
                // There are outcoming references, that should never happen
                // At this point all the incoming reference of a revision should have been removed
                // and thus all the outcoming references removed too
                if (lastImportedRevision.PendingOutGoingReferences.Count > 0)
                {
                    throw new Exception("Missing reference");
                }
            }

            // Not null here: IsImported being false means at least one revision is not imported.
            var revisionToImport =
                 Revisions.
                 FirstOrDefault(r => r.IsImported == false);

            var actionToPerform = revisionToImport.Revision.GetActionToPerform();
            // A row that already reports being imported is marked so with its recorded action, and
            // nothing is returned this round; the next call moves on to the following revision.
            if (revisionToImport.Revision.HasBeenImported())
            {
                revisionToImport.SetImported(revisionToImport.Revision.ActionPerformed.Value);
                return null;
            }

            // This call returns nothing, and while this revision stays unimported it remains the
            // first candidate, so later revisions of the document are held back too.
            if (actionToPerform == DocumentImportAction.Skip || actionToPerform == DocumentImportAction.UnknownError)
            {
                return null;
            }
            return revisionToImport;
        }

        public ImportRevision FindRevision(string revisionNumber)
        {
            return
                Revisions.
                FirstOrDefault(p => p.RevisionNumber.Equals(revisionNumber, StringComparison.OrdinalIgnoreCase));
        }
    }
}
