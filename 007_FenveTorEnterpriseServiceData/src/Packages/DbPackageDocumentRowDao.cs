/*
 * Reads and writes import-package document rows in the BCPackageDocumentRow table on top of the
 * generic DAO base, with each row standing for one revision of a document. The constructor maps
 * entity names to columns, and the query methods add a PackageID filter before passing it to the
 * base class's paged Select. GetImportPackageStats runs several count queries in one transactional
 * scope and folds the ActionPerformed strings into counters by parsing them as
 * DocumentImportAction values. The methods ending in Core run in a scope the caller supplies, so
 * committing is up to the caller. UpdateRowsForPackage opens and commits its own transaction and
 * runs a callback just before the commit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Polly;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;


namespace FenveTor.EnterpriseService.Data.Packages {

    /// <summary>
    /// Each subclass supplies the scanning stats query, whose rows must hold an action name string
    /// in column 0 and an int count in column 1; the query may use a parameter named packageID.
    /// </summary>
    public abstract class DbPackageDocumentRowDao : DbGenericDao<ImportPackageDocumentRow>	{

		// Must be implemented in every sub-class
		protected abstract string GetImportPackageStats_Query(int packageID);

        /// <summary>
        /// In each mapping the first name is the one filters use (for example ValueDocumentName or
        /// ValueGlobalID), and the second is the column that raw SQL in this class uses, such as
        /// DocumentNumber or ActionPerformed; ID is the only column mapped with the two true flags.
        /// </summary>
        protected DbPackageDocumentRowDao(DaoFacade facade) : base(facade, "BCPackageDocumentRow") {
            TheTable.AddColumn("ID", "ID", true, true, false);
            TheTable.AddColumn("ImportOrder", "ImportOrder", false, false, false);
            TheTable.AddColumn("PackageID", "PackageID", false, false, false);
            TheTable.AddColumn("ValueDocumentNumber", "DocumentNumber", false, false, false);
            TheTable.AddColumn("ValueDocumentName", "DocumentName", false, false, false);
            TheTable.AddColumn("ValueDocumentType", "DocumentType", false, false, false);
            TheTable.AddColumn("ValueRevisionNumber", "RevisionNumber", false, false, false);
            TheTable.AddColumn("ValueRevisionSort", "RevisionSort", false, false, false);
            TheTable.AddColumn("ValueHybridSort", "HybridSort", false, false, false);
            TheTable.AddColumn("ValueSourceContentPath", "SourceContentPath", false, false, false);
            TheTable.AddColumn("ValueRenditionContentPath", "RenditionContentPath", false, false, false);
			TheTable.AddColumn("ValueImportFolder", "ImportFolder", false, false, false);
            TheTable.AddColumn("ImportSourceContent", "ImportSourceContent", false, false, false);
            TheTable.AddColumn("ImportRenditionContent", "ImportRenditionContent", false, false, false);
            TheTable.AddColumn("ActionDefault", "ActionDefault", false, false, false);
            TheTable.AddColumn("ActionUser", "ActionUser", false, false, false);
			TheTable.AddColumn("ActionPerformed", "ActionPerformed", false, false, false);
			TheTable.AddColumn("ImportSkippedReason", "ImportSkippedReason", false, false, false);
            TheTable.AddColumn("ActionFeedback", "ActionFeedback", false, false, false);
            TheTable.AddColumn("MatchedFolder", "MatchedFolder", false, false, false);
            TheTable.AddColumn("MatchedDocID", "MatchedDocID", false, false, false);
            TheTable.AddColumn("MatchedDocPath", "MatchedDocPath", false, false, false);
            // The custom property list is registered through the generic AddColumn overload rather
            // than the flagged form the other columns use, and it is stored in the Properties
            // column.
            TheTable.AddColumn<List<PropertyValue>>("ValueCustom", "Properties");
			TheTable.AddColumn("ValueWorkflowState", "WorkflowState", false, false, false);
			TheTable.AddColumn("ValueGlobalID", "GlobalID", false, false, false);
			TheTable.AddColumn("ValueProjectNumber", "ProjectNumber", false, false, false);
			TheTable.AddColumn("ValueChangedByPortal", "ChangedByPortal", false, false, false);
        }


		/// <summary>
		/// This policy wraps each ExecuteScalar, each reader pass and the commit in this class, so
		/// a transient SQL error re-runs just that step.
		/// </summary>
		protected override ISyncPolicy RetryPolicy => SqlPolicyBuilder.Default.TransientErrorsPolicy;


		public List<ImportPackageDocumentRow> GetAllImportPackageRevisions(
            int packageID,
            List<SortDefinition> sorts = null,
            PropertyFilter filters = null)
        {
            int count = 0;
            // Page 0 with a page size of int.MaxValue returns every matching row in one page, and
            // the total count is discarded.
            return GetImportPackageDocumentSheetRows(packageID, nameFilter: null, sorts, filters, 0, int.MaxValue,  out count);
        }


        /// <summary>
        /// Method used to get all ImportPackageDocumentRow that belongs to a Document. An ImportPackageRow represents a revision of a Document
        /// </summary>
        /// <param name="packageID"></param>
        /// <param name="nameFilter"></param>
        /// <param name="sorts"></param>
        /// <param name="filters"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public List<ImportPackageDocumentRow> GetImportPackageDocumentSheetRows(
            int packageID,
            string nameFilter,
            List<SortDefinition> sorts,
            PropertyFilter filters,
            int pageIndex,
            int pageSize,
            out int totalCount)
        {
            if (filters == null)
                filters = new PropertyFilter();

            // The caller's PropertyFilter instance gets the PackageID condition added to it, so
            // the caller sees the change. A name filter containing % or _ is dropped entirely
            // instead of escaped, so that request returns the package without name filtering; for
            // " abc " the condition becomes LIKE "%abc%".
            filters.AddFilter("PackageID", packageID, OperatorKind.Equals);

            // The column ValueDocumentName is just like the Document Name, we just have grouped rows by Document Number. Then, the filter is for this name
            if (!string.IsNullOrWhiteSpace(nameFilter) && !nameFilter.Contains("%") && !nameFilter.Contains("_"))
                filters.AddFilter("ValueDocumentName", $"%{nameFilter.Trim()}%", OperatorKind.LIKE);

            // totalCount comes from the base Select and counts all matching rows, not only the
            // requested page.
            return Select(pageIndex, pageSize, out totalCount, sorts, filters);
        }


        public void GetImportPackageStats(int packageID,
            ImportPackageState status,
            out int docRowCount,
            out int referenceRowCount,
            out int matchedDocumentsCount_Scanning,
            out int newDocumentsCount_Scanning,
            out int skippedDocumentsCount_Scanning,
            out int updatedDocumentsCount_Import,
            out int newDocumentsCount_Import,
            out int failedDocumentsCount_Import,
            out int notImportedCount_Import)
        {
			// Every out value starts at zero, so a counter stays 0 when its phase is skipped for
			// the given status.
			docRowCount = 0;
			referenceRowCount = 0;

			matchedDocumentsCount_Scanning = 0;
            int hybridRowCount_Scanning = 0;
            newDocumentsCount_Scanning = 0;
            skippedDocumentsCount_Scanning = 0;

			updatedDocumentsCount_Import = 0;
            newDocumentsCount_Import = 0;
			failedDocumentsCount_Import = 0;
			notImportedCount_Import = 0;
            int skippedDocumentsCount_Import = 0;

            // All queries share one connection and transaction, so the counts come from the same
            // scope.
            using (var scope = DbQueryScope.CreateConnectionWithTransaction(DaoFacade)) {
                // Get Document rows count
                using (var command = scope.CreateCommand()) {
                    command.CommandType = CommandType.Text;
                    // This counts rows, which are revisions, not distinct documents; packageID is
                    // an int, so the interpolated text is only digits.
                    command.CommandText = $"SELECT COUNT(ID) FROM BCPackageDocumentRow WHERE PackageID={packageID}";
                    docRowCount = Convert.ToInt32(RetryPolicy.Execute(command.ExecuteScalar));
                }

                // Get Reference rows count
                using (var command = scope.CreateCommand()) {
                    command.CommandType = CommandType.Text;
                    command.CommandText = $"SELECT COUNT(ID) FROM BCPackageReferenceRow WHERE PackageID={packageID}";
                    referenceRowCount = Convert.ToInt32(RetryPolicy.Execute(command.ExecuteScalar));
                }

                // The scanning counts are left at zero while the package is Uploading or
                // UploadFailed.
                if (status != ImportPackageState.Uploading && status != ImportPackageState.UploadFailed)
                {
                    using (var command = scope.CreateCommand())
                    {
                        command.CommandType = CommandType.Text;

                        command.CommandText = GetImportPackageStats_Query(packageID);
                        AddParameterWithValue(command, "packageID", packageID);

                        (newDocumentsCount_Scanning, skippedDocumentsCount_Scanning, matchedDocumentsCount_Scanning) = RetryPolicy.Execute(() =>
                        {
                            int newDocumentsCount = 0;
                            int skippedDocumentsCount = 0;
                            int matchedDocumentsCount = 0;

                            // Read output
                            using (IDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // Select reader columns
                                    if (!reader.IsDBNull(0))
                                    {
                                        var actionPerformed = DocumentImportAction.NoAction;
                                        string actionPerformedStr = reader.GetString(0);
                                        var count = reader.GetInt32(1);

                                        if (Enum.TryParse(actionPerformedStr, out actionPerformed))
                                        {
                                            switch (actionPerformed)
                                            {
                                                // New and ImportLower add into one total; for
                                                // example, 3 New plus 2 ImportLower gives 5 new
                                                // documents.
                                                case DocumentImportAction.New:
                                                case DocumentImportAction.ImportLower:
                                                    newDocumentsCount += count;
                                                    break;

                                                case DocumentImportAction.ImportHybridLatest:
                                                    hybridRowCount_Scanning += count;
                                                    break;

                                                case DocumentImportAction.NoAction:
                                                    // Skipped is assigned rather than added, so it holds
                                                    // the count from the last NoAction row the query
                                                    // returns.
                                                    skippedDocumentsCount = count;
                                                    break;

                                                case DocumentImportAction.Update:
                                                case DocumentImportAction.New_KeepExisting:
                                                // Any parsed action without its own case, not only
                                                // Update and New_KeepExisting, counts as matched.
                                                default:
                                                    matchedDocumentsCount += count;
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }

                            return (newDocumentsCount, skippedDocumentsCount, matchedDocumentsCount);
                        });
                    }
                }

                // Import counts are filled only while the package is Importing, ImportFailed or
                // ImportCompleted.
                if (status == ImportPackageState.Importing || status == ImportPackageState.ImportFailed || status == ImportPackageState.ImportCompleted)
                {
                    using (var command = scope.CreateCommand())
                    {
                        command.CommandType = CommandType.Text;

                        // COUNT(DISTINCT DocumentNumber) counts a document once per action group
                        // even if it has several revisions; a document whose revisions have
                        // different actions is counted in each of those groups.
                        command.CommandText = $@"
SELECT ActionPerformed,COUNT(DISTINCT DocumentNumber) 
FROM BCPackageDocumentRow
WHERE PackageID={packageID}
GROUP BY ActionPerformed";

                        (newDocumentsCount_Import, failedDocumentsCount_Import, updatedDocumentsCount_Import, notImportedCount_Import) = RetryPolicy.Execute(() =>
                        {
                            int newDocumentsCount = 0;
                            int failed = 0;
                            int updated = 0;
                            int notImported = 0;

                            // Read output
                            using (IDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // The count is read before the null check because the
                                    // NULL-action group is also used, as the not-imported total.
                                    var count = reader.GetInt32(1);

                                    // Select reader columns
                                    if (!reader.IsDBNull(0))
                                    {
                                        var actionPerformed = DocumentImportAction.NoAction;
                                        string actionPerformedStr = reader.GetString(0);

                                        if (Enum.TryParse(actionPerformedStr, out actionPerformed))
                                        {
                                            switch (actionPerformed)
                                            {
                                                case DocumentImportAction.ImportHybridLatest:
                                                    // Inside the switch, continue moves on to the next
                                                    // reader row, so ImportHybridLatest rows add to none
                                                    // of the import counters.
                                                    continue;

                                                case DocumentImportAction.New:
                                                case DocumentImportAction.ImportLower:
                                                    newDocumentsCount += count;
                                                    break;

                                                case DocumentImportAction.ImportFailed:
                                                    // Failed and not-imported totals are assigned, not
                                                    // added, since GROUP BY yields at most one row per
                                                    // action value.
                                                    failed = count;
                                                    break;

                                                case DocumentImportAction.NoAction:
                                                    skippedDocumentsCount_Import = count;
                                                    break;

                                                case DocumentImportAction.Update:
                                                case DocumentImportAction.New_KeepExisting:
                                                default:
                                                    updated += count;
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Rows with no ActionPerformed form one NULL group, which
                                        // is reported as not imported.
                                        notImported = count;
                                    }
                                }
                            }

                            return (newDocumentsCount, failed, updated, notImported);
                        });
                    }
                }
			}
		}

		/// <summary>
		/// Searches for distinct Import Document Requests (PackageIDs) where one of the rows has MatchedDocID or GlobalID equal to the specified one
		/// </summary>
		/// <param name="scope"></param>
		/// <param name="meridianDocID"></param>
		/// <returns></returns>
		public List<int> GetImportPackageIDsByMatchedDocIDCore(DbQueryScope scope, string meridianDocID)
		{
			// The ID-not-zero item is the root, and the two equality checks are attached as its OR
			// children, so a row qualifies when either MatchedDocID or the global ID equals the
			// given value.
			var mainFilterItem = new PropertyFilterItem("ID", OperatorKind.NotEquals, 0);
			mainFilterItem.ChildFilterWithOr = new List<PropertyFilterItem>();
			mainFilterItem.ChildFilterWithOr.Add(new PropertyFilterItem("MatchedDocID", OperatorKind.Equals, meridianDocID));
			mainFilterItem.ChildFilterWithOr.Add(new PropertyFilterItem("ValueGlobalID", OperatorKind.Equals, meridianDocID));

			var condition = new PropertyFilter(new List<PropertyFilterItem>() { mainFilterItem });

			// Distinct PackageID values are loaded over the whole range with the count discarded,
			// and each value is converted to int.
			return LoadDistinctValuesCore(scope, "PackageID",true, 0, int.MaxValue, out int tempCount, condition)
				.Select(p => Convert.ToInt32(p.Value)).ToList();
		}

		public ImportPackageDocumentRow GetImportPackageDocumentSheetRowByID(int packageID, int rowID)
        {
            // The row is looked up by its row ID alone through SelectSingle.
            return SelectSingle(new PropertyFilter("ID", rowID, OperatorKind.Equals));
        }


		public void DeleteRowsForPackageCore(DbQueryScope scope, int packageID)
		{
			// Removes every document row of the package inside the caller's scope; nothing is
			// committed here.
			DeleteCore(scope, new PropertyFilter("PackageID", packageID, OperatorKind.Equals));
		}


		public void InsertRowsForPackageCore(DbQueryScope scope, int packageID, List<ImportPackageDocumentRow> references)
		{
			foreach (var r in references)
			{
				// The caller's row objects are changed in place: each one is stamped with the
				// target package ID before insert.
				r.PackageID = packageID;

				// avoid long substring crash
				if(!string.IsNullOrEmpty(r.ActionFeedback) && r.ActionFeedback.Length >= 2000)
				{
					// Feedback of 2000 characters or more is cut to its first 1999; for example,
					// 2500 characters become 1999.
					r.ActionFeedback = r.ActionFeedback.Substring(0, 1999);
				}

				InsertCore(scope, r);
			}
		}


		public void UpdateRowsForPackage(int packageID, List<int> rowIDs, Func<ImportPackageDocumentRow, ImportPackageDocumentRow> updateRow, Action beforeCommit)
		{
			// A null or empty list returns before any connection or transaction is opened.
			if (rowIDs == null || rowIDs.Count == 0)
				return;

			using (var scope = DbQueryScope.CreateConnectionWithTransaction(DaoFacade))
			{
				foreach (var rowID in rowIDs)
				{
					// Each row is re-read inside the transaction, and IDs that match no row are
					// skipped silently.
					var row = SelectSingleCore(scope, new PropertyFilter("ID", rowID, OperatorKind.Equals));
					if (row != null)
					{
						// The callback may change and return the same row or a different object;
						// whatever it returns is what gets written.
						var result = updateRow(row);

						// avoid long substring crash
						if (!string.IsNullOrEmpty(result.ActionFeedback) && result.ActionFeedback.Length > 2000)
						{
							// Here only feedback longer than 2000 characters is cut, to exactly
							// 2000; for example, 2001 characters become 2000.
							result.ActionFeedback = result.ActionFeedback.Substring(0, 2000);
						}

						UpdateCore(scope, result);
					}
				}

                // The callback runs after all updates and before the commit, while the transaction
                // is still open; if it throws, the commit below never runs.
                beforeCommit?.Invoke();

				// The commit is wrapped in the retry policy, so a transient error at commit time
				// is retried.
				RetryPolicy.Execute(scope.Transaction.Commit);
			}
		}
    }
}
