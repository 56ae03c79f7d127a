/*
 * Holds one revision of a document: all its rows, the main row chosen after sorting, the remaining
 * hybrid parts, and the references in and out of it. SortByValueHybridSort has to run before
 * Revision is read; ImportPackageTaskCollection calls it after rows are added. SetImported records
 * the outcome and, for actions other than Skip and UnknownError, releases the revision's outgoing
 * references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;

namespace FenveTor.EnterpriseService.Packages.Support
{
    public class ImportRevision
    {
        public ImportRevision(ImportDocument document, string revisionNumber)
        {
            IsImported = false;
            RevisionNumber = revisionNumber.Trim();
            Document = document;

            // Stays null until SortByValueHybridSort picks the main row.
            Revision = null;
            AllRows = new List<ImportPackageDocumentRow>();
            HybridParts = new List<ImportPackageDocumentRow>();
            OutGoingReferences = new List<ImportReference>();
            IncommingReferences = new List<ImportReference>();
        }

        public string RevisionNumber { get; private set; }

        public bool IsImported { get; private set; }

        public DocumentImportAction? PerformedAction { get; private set; }

        public ImportPackageDocumentRow Revision { get; private set; }

        public List<ImportPackageDocumentRow> AllRows { get; private set; }

        public List<ImportPackageDocumentRow> HybridParts { get; private set; }

        public List<ImportReference> OutGoingReferences { get; private set; }

        public List<ImportReference> IncommingReferences { get; private set; }

        /// <summary>
        /// Builds a new filtered list on every access, so callers get a snapshot rather than a live
        /// view.
        /// </summary>
        public List<ImportReference> PendingOutGoingReferences { get { return OutGoingReferences.Where(r => !r.IsImported).ToList(); } }

        public List<ImportReference> PendingIncommingReferences { get { return IncommingReferences.Where(r => !r.IsImported).ToList(); } }

        public ImportDocument Document { get; private set; }


        public void SortByValueHybridSort()
        {
            this.AllRows.Sort(
                              delegate (ImportPackageDocumentRow p1, ImportPackageDocumentRow p2)
                              {
                                  int n1 = -1;
                                  // Compares as numbers only when both values parse as integers,
                                  // so "2" sorts before "10"; any other pair falls back to string
                                  // comparison.
                                  if (int.TryParse(p1.ValueHybridSort, out n1))
                                  {
                                      int n2 = -1;
                                      if (int.TryParse(p2.ValueHybridSort, out n2))
                                      {
                                          return n1.CompareTo(n2);
                                      }
                                  }
                                  return p1.ValueHybridSort.CompareTo(p2.ValueHybridSort);
                              }
                             );

            var mainRow = this.AllRows.FirstOrDefault();
            if (mainRow == null)
            {
                throw new Exception(Properties.ImportPackageResources.ERR_HybridPartsWithoutRevision);
            }
            // The lowest-sorting row becomes the main revision row; the rest become hybrid parts.
            this.Revision = mainRow;

            if (this.Revision.HasBeenImported())
            {
                // Only ever sets IsImported to true; a revision already marked stays marked.
                this.IsImported = true;
            }

            // Reset hybrid sort 
            this.HybridParts.Clear();
            this.HybridParts.AddRange(this.AllRows.Where(p => mainRow != p));

            // Now we update the hybrid sort on the document row
            var hybridOrder = 0;
            // Renumbers the main row to "0" and the parts to "1", "2" and so on in sorted order,
            // so a later re-sort keeps these rows in the same order.
            this.Revision.ValueHybridSort = (hybridOrder++).ToString();

            this.HybridParts.ForEach(p => p.ValueHybridSort = (hybridOrder++).ToString());

        }

        public void AddReference(ImportReference reference)
        {
            // A reference whose source and target are both this revision goes only into the
            // outgoing list; a reference naming neither side throws.
            if (this == reference.SourceRevision)
            {
                this.OutGoingReferences.Add(reference);
            }
            else if (this == reference.TargetRevision)
            {
                this.IncommingReferences.Add(reference);
            }
            else
            {
                throw new Exception("Unexpected");
            }
        }

        public void SetImported(DocumentImportAction action)
        {
            switch (action)
            {
                case DocumentImportAction.Skip:
                case DocumentImportAction.UnknownError:
                    // Not imported: references won't be changing.
                    break;
                default:
                    // Marking the outgoing references imported also removes them from the targets'
                    // PendingIncommingReferences, since both lists hold the same objects.
                    this.IsImported = true;
                    foreach (var ocrRow in this.OutGoingReferences)
                    {
                        ocrRow.SetImported();
                    }
                    break;
            }
            this.PerformedAction = action;
        }
    }
}
