/*
 * Imports a stored package of document rows into the target vault as a background task, then
 * records the per-row results. BeforeExecute checks the package state, marks it Importing, fetches
 * the local content folder and loads the rows into PackageItems. Execute then imports the
 * revisions in dependency-ready batches. It writes row results back in groups while committing
 * vault changes, and it releases the matched documents first. AfterExecute maps the outcome, or
 * the exception thrown, to the final package state, frees disk space and sends the mail summary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Packages.Meridian;
using FenveTor.EnterpriseService.Packages.Support;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Supports;
using FenveTor.EnterpriseService.Packages.Properties;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Packages.Tasks
{
	/// <summary>
	/// Task registered under "ES.ImportPackageTask". The three overrides share
	/// LocalRootContentFolder, PackageItems and FailedItems, so BeforeExecute must have returned
	/// true before Execute can use them.
	/// </summary>
	[TaskDefinition("ES.ImportPackageTask", typeof(ImportPackageTaskInput))]
	public sealed class ImportPackageTask : PackageTask
	{
		/// <summary>
		/// Local folder holding the package content, set by DownloadPackage, or empty when the
		/// package has no content files; it is passed to every PackageImporter.
		/// </summary>
		string LocalRootContentFolder
		{
			get;
			set;
		}

		/// <summary>
		/// Returns false, with no state change, unless the package is WaitingConversion or
		/// ReadyForIndexation and no cancellation is pending.
		/// </summary>
		protected override bool BeforeExecute()
		{
			if ((Package.Status != ImportPackageState.WaitingConversion) && (Package.Status != ImportPackageState.ReadyForIndexation))
			{
				return false;
			}

			if (CancellationPending)
			{
				return false;
			}

			bool isExtendedLogging = IsExtendedLogging();

			if (isExtendedLogging)
			{
				WriteLog(GetTime() + "BeforeExecute Name" + Package.Name + "Status " + Package.Status.ToString());
			}

			SetPackageState(Package.Status, ImportPackageState.Importing, "", false);

			if (isExtendedLogging)
			{
				WriteLog(GetTime() + "BeforeExecute AfterSetState Name" + Package.Name + "Status " + Package.Status.ToString());
			}

			LocalRootContentFolder = DownloadPackage();

			// A cancel during the download throws instead of returning false; the state is already
			// Importing, so AfterExecute must move it back to ReadyForIndexation.
			if (CancellationPending)
			{
				throw new TaskCancellationException();
			}

			PackageItems = PrepareForImport();
			return true;
		}

		protected override bool AfterExecute(Exception ex)
		{
			// The builder stays empty on a clean success; NotyfyOnFail still receives it together
			// with the default "failed" subject.
			StringBuilder mailBuilder = new StringBuilder();
			string mailSubject = "Import package '" + Package.Name + "' failed";

			bool retValue = false;

			if (ex == null)
			{
				SetPackageState(ImportPackageState.Importing, ImportPackageState.Completed, string.Empty, false);
				retValue = true;

				if (FailedItems > 0)
				{
					mailSubject = "Package '" + Package.Name + "' was imported, but has failed items";
					mailBuilder.AppendLine(string.Format("There are {0} document(s) failed on import.", FailedItems));
				}
			}
			else
			{
				// A PackageImporterException still ends as Completed. ImportPackage throws this
				// type when at least one row was already committed, so a partial import is not
				// re-queued.
				if (ex is PackageImporterException)
				{
					SetPackageState(null, ImportPackageState.Completed, ex.Message, true);
					retValue = true;
					mailBuilder.AppendLine("PackageImporterException: " + ex.Message);

					mailSubject = "Package '" + Package.Name + "' was imported with errors";
				}
				else if (ex is TaskCancellationException)
				{
					SetPackageState(null, ImportPackageState.ReadyForIndexation, ImportPackageResources.ERR_ImportCanceled, true);
					retValue = true;
					mailBuilder.AppendLine(ImportPackageResources.ERR_ImportCanceled + ": " + ex.Message);
				}
				else
				{
					// Any other exception returns the package to ReadyForIndexation and leaves
					// retValue false.
					string error = string.Format("{0} {1}", ImportPackageResources.ERR_ImportFailed, ex.Message);

					SetPackageState(null, ImportPackageState.ReadyForIndexation, error, true);

					mailBuilder.AppendLine(error);
				}
			}
		
			ContentFolder.FreeDiskSpace();
			NotyfyOnFail(mailSubject, mailBuilder);
			return retValue;
		}

		protected override void Execute()
		{
			ImportPackage();
		}

		void ImportPackage()
		{
			ReportMessage(ImportPackageResources.PROGRESS_Initializing);

			int meridianBatchSize = 0;
			List<ImportPackageDocumentRow> updatedRows = new List<ImportPackageDocumentRow>();

			// tc is the total row count; pc and fc count committed rows that did and did not end
			// in Error, hybrid parts included.
			int tc = PackageItems.DocumentRowCount, pc = 0, fc = 0;

			using (PackageImporter meridian = new PackageImporter(TargetVault, Package, Profile, GetRequestedByUser(), LocalRootContentFolder))
			{
				// Flushes updatedRows to the database and commits the vault in one step. Forced
				// calls always flush. Unforced calls compare the counter before incrementing it,
				// so after a reset calls 1 to 30 only count and the 31st flushes. Progress,
				// FailedItems and the cancellation check run on every call, after any flush, so
				// pending rows are saved before a cancel throws.
				System.Action<bool> CommitChanges = (forceCommit) =>
				{
					const int MERIDIAN_BATCH_SIZE = 30;

					if ((forceCommit) || (meridianBatchSize++ >= MERIDIAN_BATCH_SIZE))
					{
						meridianBatchSize = 0;

						PackageDocumentRowDao.UpdateRowsForPackage(PackageID,
							updatedRows.Select(r => r.ID).ToList(),
							existingRow =>
							{
								// The in-memory row keeps its import results, but ActionDefault,
								// ActionUser and ImportOrder are taken from the stored row.
								ImportPackageDocumentRow actualRow = updatedRows.First(r => r.ID == existingRow.ID);
								actualRow.ActionDefault = existingRow.ActionDefault;
								actualRow.ActionUser = existingRow.ActionUser;
								actualRow.ImportOrder = existingRow.ImportOrder;
								return actualRow;
							},
							() =>
							{
								meridian.CommitChanges();
							});

						pc += updatedRows.Count(r => (r.ActionPerformed.HasValue) && (r.ActionPerformed.Value != DocumentImportAction.Error));
						fc += updatedRows.Count(p => ((p.ActionPerformed.HasValue) && (p.ActionPerformed.Value == DocumentImportAction.Error)));

						updatedRows.Clear();
					}

					this.ReportProgress(tc, pc, fc);
					FailedItems = fc;

					if (CancellationPending)
					{
						throw new TaskCancellationException();
					}
				};

				VerifyPropertyNamesAndFolders(meridian);

				List<ImportRevision> inputRevisionList = null;

				// Before any import, the existing document matched by each document's first
				// revision is released when that revision is to become a new revision. A failure
				// is only logged.
				foreach (ImportDocument inputDocument in PackageItems.Documents.Values)
				{
					ImportPackageDocumentRow inputDoc = inputDocument.Revisions[0].Revision;

					if ((!string.IsNullOrEmpty(inputDoc.MatchedDocID)) && (inputDoc.GetActionToPerform() == DocumentImportAction.ImportAsNewRevision))
					{
						try
						{
							meridian.ReleaseRevision(inputDoc.MatchedDocID);
						}
						catch (Exception e)
						{
							LogFacade.WriteError(e, FenveTor.Logging.LogCategory.Application);
						}
					}
				}
				meridian.CommitChanges();

				ReportMessage(ImportPackageResources.PROGRESS_Importing);

				try
				{
					// Each pass takes the revisions currently ready. Every handled revision gets
					// SetImported, and the loop stops when a pass returns none.
					do
					{
						inputRevisionList = PackageItems.GetRevisionsReadyForImport();

						// Flush what the previous pass left before starting a new batch.
						if (inputRevisionList.Count() > 0)
						{
							CommitChanges(true);
						}

						foreach (ImportRevision inputRevision in inputRevisionList)
						{
							try
							{
								DocumentImportAction performedAction = DocumentImportAction.Error;
								ImportSkipped importSkippedReason = ImportSkipped.None;
								string actionFeedback = string.Empty;

								DocumentImportAction actionToPerform = inputRevision.Revision.GetActionToPerform();
								string amObjectID = inputRevision.Revision.MatchedDocID.IfNullOrWhiteSpace(string.Empty);

								List<Tuple<string, ImportPackageReferenceRow>> _outGoingRefsImportInfoList = new List<Tuple<string, ImportPackageReferenceRow>>();
								// An outgoing reference that is not yet imported needs its target
								// revision imported and matched to a vault document, else this
								// revision fails. Its matched ID is paired with the reference row
								// for the importer.
								foreach (ImportReference r in inputRevision.OutGoingReferences)
								{
									if (!r.IsImported)
									{
										ImportRevision rev = r.TargetRevision;

										if (!rev.IsImported)
										{
											throw new Exception(string.Format(ImportPackageResources.ERR_ReferencedRevisionNotFound, r.SourceRevision.Revision.GetDescription()));
										}

										if (string.IsNullOrWhiteSpace(rev.Revision.MatchedDocID))
										{
											throw new Exception(string.Format(ImportPackageResources.ERR_ReferencedDocumentNotFound, r.SourceRevision.Revision.GetDescription()));
										}

										_outGoingRefsImportInfoList.Add(new Tuple<string, ImportPackageReferenceRow>(rev.Revision.MatchedDocID, r.Reference));
									}
								}

								// Verify the document type. Eventually an error is raised here,
								// due to a missing document type
								inputRevision.Revision.ValueDocumentType = VerifyDocumentTypeName(inputRevision.Revision.ValueDocumentType, meridian, actionToPerform);

								if (inputRevision.Revision.HasBeenImported())
								{
									throw new Exception(string.Format(ImportPackageResources.ERR_AlreadyImported, inputRevision.Revision.ValueDocumentNumber));
								}

								inputRevision.Revision.GetActionToPerform();
								if (actionToPerform != DocumentImportAction.Skip)
								{
									// Target folder falls back from the matched folder to the
									// profile root, then to "\\".
									string targetFolder = string.IsNullOrWhiteSpace(inputRevision.Revision.MatchedFolder) ? Profile.TargetRootFolder : inputRevision.Revision.MatchedFolder;
									if (string.IsNullOrWhiteSpace(targetFolder))
									{
										targetFolder = "\\";
									}

									string documentNumber = null;
									// With a 360 name set in the profile, ValueRevisionNumber is
									// saved here and written back after ImportRevision, so any
									// change the importer makes to it is undone.
									if (!string.IsNullOrWhiteSpace(Profile.Meridian360Name))
									{
										documentNumber = inputRevision.Revision.ValueRevisionNumber;
									}

									PackageImporter.AuditInfo docInfo = null;
									// amObjectID goes in as the matched document ID, or empty, and
									// comes back as the vault object the revision landed in.
									meridian.ImportRevision(actionToPerform, ref amObjectID, _outGoingRefsImportInfoList, inputRevision.HybridParts, inputRevision.Revision, targetFolder, out docInfo, out performedAction, out importSkippedReason, out actionFeedback);

									if (!string.IsNullOrWhiteSpace(Profile.Meridian360Name))
									{
										inputRevision.Revision.ValueRevisionNumber = documentNumber;
									}

									WriteAuditTrail(docInfo);
								}
								else
								{
									performedAction = actionToPerform;
									// The skip reason stays the row's own only when the default
									// action was Skip; a Skip from any other source is recorded as
									// UserSelected.
									if (inputRevision.Revision.ActionDefault == DocumentImportAction.Skip)
									{
										importSkippedReason = inputRevision.Revision.ImportSkippedReason;
									}
									else
									{
										importSkippedReason = ImportSkipped.UserSelected;
									}
								}

								// Every revision of the same document is pointed at the same vault
								// object, so later revisions import into it.
								inputRevision.Document.Revisions.ForEach(r => r.Revision.MatchedDocID = amObjectID);

								inputRevision.Revision.ActionPerformed = performedAction; inputRevision.Revision.ActionFeedback = actionFeedback; inputRevision.Revision.ImportSkippedReason = importSkippedReason;
								// Hybrid parts copy the parent's result only on Skip or Error;
								// otherwise the importer is left to set their results.
								if ((performedAction == DocumentImportAction.Skip) || (performedAction == DocumentImportAction.Error))
								{
									inputRevision.HybridParts.ForEach(p =>
									{
										p.ActionPerformed = performedAction;
										p.ActionFeedback = actionFeedback;
										p.ImportSkippedReason = importSkippedReason;
									});
								}

								updatedRows.Add(inputRevision.Revision);
								updatedRows.AddRange(inputRevision.HybridParts);

								inputRevision.SetImported(inputRevision.Revision.ActionPerformed.Value);
							}
							catch (TaskCancellationException)
							{
								CommitChanges(true);
								throw;
							}
							catch (Exception ex)
							{
								// Errors from the importer keep their own skip reason; any other
								// exception is recorded as Unkown.
								ImportSkipped reason = (ex is PackageImporterException) ? ((PackageImporterException)ex).ImportSkippedReason : ImportSkipped.Unkown;

								inputRevision.Revision.ActionPerformed = DocumentImportAction.Error;

								inputRevision.SetImported(inputRevision.Revision.ActionPerformed.Value);

								inputRevision.Revision.ActionFeedback = ex.Message;
								inputRevision.Revision.ImportSkippedReason = reason;

								if (!updatedRows.Any(p => p.ID == inputRevision.Revision.ID))
								{
									updatedRows.Add(inputRevision.Revision);
								}

								inputRevision.HybridParts.ForEach(h =>
								{
									h.ActionPerformed = DocumentImportAction.Error;
									h.ImportSkippedReason = reason;
									h.ActionFeedback = ex.Message;

									if (!updatedRows.Any(p => p.ID == h.ID))
									{
										updatedRows.Add(h);
									}
								});
								// A failed revision is flushed at once, and it also goes through
								// the unforced call after the catch.
								CommitChanges(true);
							}

							CommitChanges(false);
						}

					} while (inputRevisionList.Count > 0);

					CommitChanges(true);
					// After the loop, rows still without a performed action either were meant to
					// be skipped or never became ready. The first kind becomes Skip, with
					// UserSelected when the user chose Skip. The second kind becomes Error with
					// MissingDependency.
					PackageItems.UpdateStatusofDocumentsNotImported((inputRevision) =>
					{
						if (!inputRevision.Revision.ActionPerformed.HasValue)
						{
							if (inputRevision.Revision.GetActionToPerform() == DocumentImportAction.Skip)
							{
								inputRevision.Revision.ActionPerformed = DocumentImportAction.Skip;
								if (inputRevision.Revision.ActionUser == DocumentImportAction.Skip)
								{
									inputRevision.Revision.ImportSkippedReason = ImportSkipped.UserSelected;
								}
							}
							else
							{
								inputRevision.Revision.ActionPerformed = DocumentImportAction.Error;
								inputRevision.Revision.ImportSkippedReason = ImportSkipped.MissingDependency;
								inputRevision.Revision.ActionFeedback = ImportPackageResources.ERR_MissingDependency;
							}

							inputRevision.HybridParts.ForEach(p =>
							{
								p.ActionPerformed = inputRevision.Revision.ActionPerformed;
								p.ImportSkippedReason = inputRevision.Revision.ImportSkippedReason;
								p.ActionFeedback = inputRevision.Revision.ActionFeedback;
							});

							updatedRows.Add(inputRevision.Revision);
							updatedRows.AddRange(inputRevision.HybridParts);
							CommitChanges(false);
						}
					});

					// Final flush of the rows marked above.
					CommitChanges(true);
				}
				catch (TaskCancellationException)
				{
					CommitChanges(true);
					throw;
				}
				catch (Exception ex)
				{
					// Uncommitted vault changes are rolled back. If pc is 3, say, earlier batches
					// already reached the vault, so the error is wrapped in
					// PackageImporterException and AfterExecute completes the package with errors.
					// If pc is 0, the original exception is rethrown and the package goes back to
					// ReadyForIndexation.
					meridian.RollbackChanges();

					if (pc > 0)
					{
						throw new PackageImporterException(ImportSkipped.None, string.Format("{0} {1}", ImportPackageResources.ERR_ImportFailed, ex.Message), ex);
					}
					else
					{
						throw;
					}
				}
			}
		}

		string DownloadPackage()
		{
			// Without content files no folder is fetched and an empty path is returned.
			if (HasContentFiles())
			{
				ReportMessage(ImportPackageResources.PROGRESS_Downloading);
				return ContentFolder.GetLocalPackageContentFolder(Package.ContentFolderOrFile);
			}
			else
			{
				return string.Empty;
			}
		}

		ImportPackageTaskCollection PrepareForImport()
		{
			ReportMessage(ImportPackageResources.PROGRESS_PrepareForImport);

			var revisionSort = new List<SortDefinition>();
			var referenceSort = new List<SortDefinition>();
			// Revisions are loaded in ImportOrder; references use an empty sort list, and both
			// queries pass null for the last argument.
			revisionSort.Add(new SortDefinition("ImportOrder", true));

			List<ImportPackageDocumentRow> revisions = PackageDocumentRowDao.GetAllImportPackageRevisions(PackageID, revisionSort, null);
			List<ImportPackageReferenceRow> references = PackageReferenceRowDao.GetAllImportPackageReferences(PackageID, referenceSort, null);

			var importPackage = new ImportPackageTaskCollection();
			importPackage.AddRevisions(revisions);
			importPackage.AddReferences(references, null, null);

			return importPackage;
		}

		void WriteAuditTrail(PackageImporter.AuditInfo docInfo)
		{
			// Nothing is written without a package and profile, or when the importer returned no
			// records.
			if ((Package == null) || (Profile == null))
			{
				return;
			}

			if ((docInfo == null) || (docInfo.Records == null) || (docInfo.Records.Count <= 0))
			{
				return;
			}

			string auditTrailInfo = string.Format("IMPORT_{0}", Package.ID);

			string repositoryName = string.Empty;
			// When the repository lookup throws, the error is swallowed and records carry an empty
			// repository name.
			try
			{
				repositoryName = PersistanceHelper.GetDao<DbSettingsDao>().GetRegisteredSystemByID(Profile.RepositoryID).Name;
			}
			catch
			{
			}

			AuditTrailManager auditTrailManager = new AuditTrailManager();
			EnterpriseUser user = GetRequestedByUser();
			// One record per RecordInfo. All of them share the object ID, name, path and revision
			// of the one imported document, and the context is "IMPORT_" plus the package ID.
			foreach (PackageImporter.AuditInfo.RecordInfo item in docInfo.Records)
			{
				var record = new FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail.AuditRecord();
				record.ActionType = item.ActionType;
				record.RepositoryName = repositoryName;
				record.Context = auditTrailInfo;

				if (user != null)
				{
					record.UserName = user.Name;
					record.UserFullName = user.DisplayName;
				}
				else
				{
					record.UserName = "<unknown>";
				}

				record.ActionArg1 = item.Arg1;
				record.ActionArg2 = item.Arg2;
				record.ActionArg3 = item.Arg3;

				// An empty third argument defaults to package and profile names, for example "Pkg1
				// (Default)".
				if (string.IsNullOrWhiteSpace(record.ActionArg3))
				{
					record.ActionArg3 = string.Format("{0} ({1})", Package.Name, Profile.Name);
				}

				record.ObjectID = docInfo.ID;
				record.ObjectName = docInfo.Name;
				record.ObjectPath = docInfo.Path;
				record.ObjectRevision = docInfo.Revision;

				auditTrailManager.AppendRecord(record);
			}

			// All records are committed together once the loop ends.
			auditTrailManager.Commit(PersistanceHelper.GetAuditTrail());
		}
	}
}
