/*
 * Runs the scanning stage of an import package as a scheduled task, in three steps. BeforeExecute
 * checks the package state, marks it as scanning, clears the stored rows and loads the package
 * input file into ImportPackageData. Execute then checks the content files, builds PackageItems
 * from the loaded rows, maps and matches every document against the target vault, orders the rows
 * by their dependencies and saves them. AfterExecute records the final package state from the
 * exception (if any) and writes the updated input file back. ImportPackageData and PackageItems
 * are shared state, so BeforeExecute must run first and PrepareforScan must run before
 * ScanPackage, OrderRows and SavePackageDetails.
 */
namespace FenveTor.EnterpriseService.Packages.Tasks;

using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scanning;
using FenveTor.EnterpriseService.Data.Packages;
using FenveTor.EnterpriseService.Packages.Meridian;
using FenveTor.EnterpriseService.Packages.Properties;
using FenveTor.EnterpriseService.Packages.Support;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Logging;
using FenveTor.MeridianProxy.Supports.AML;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using MeridianUtils = FenveTor.MeridianProxy.Supports.Utils;

/// <summary>
/// Task for scanning an import package.
/// </summary>
[TaskDefinitionAttribute("ES.ScanPackageTask", typeof(ImportPackageTaskInput))]
public sealed class ScanPackageTask : PackageTask
{
    /// <summary>
    /// Import package data.
    /// </summary>
    private ImportPackageData ImportPackageData { get; set; }

    /// <summary>
    /// Run before <see cref="Execute()"/>. Return false to prevent the task running.
    /// </summary>
    /// <returns>True if task can proceed, false otherwise.</returns>
    protected override bool BeforeExecute()
    {
        // Check that the package is in a state that allows scanning.
        if ((Package.Status != ImportPackageState.Prepared)
            && (Package.Status != ImportPackageState.Scanned)
            && (Package.Status != ImportPackageState.ScannedWithErrors))
        {
            // Only a prepared package, or one already scanned with or without errors, may be
            // scanned (again); any other state stops the task before anything in the database is
            // changed.
            return false;
        }

        // Check that user didn't cancel.
        if (this.CancellationPending)
        {
            // A cancellation seen here also returns before any state change, so the package keeps
            // its previous status and rows.
            return false;
        }

        // Store the current state of the package in the database.
        try
        {
            // The package is marked as scanning before any work starts; AfterExecute's success
            // path passes ScanningPackage as the prior state, so this must come first.
            this.SetPackageState(Package.Status, ImportPackageState.ScanningPackage, string.Empty, false);

            // Delete all the rows so they can be replaced with the new ones.
            PersistanceHelper.GetDao<DbImportPackageDao>().ReplaceAllImportPackageRevision(this.PackageID, new List<ImportPackageDocumentRow>(), new List<ImportPackageReferenceRow>());

            // From here on, ImportPackageData is filled; AfterExecute relies on it being non-null
            // to write the spreadsheet back, and Execute reads its rows directly.
            ReportMessage(ImportPackageResources.PROGRESS_Loading);
            // The stored input file for this package ID is read as raw bytes and parsed with the
            // current profile into document and reference rows.
            byte[] fileData = PersistanceHelper.GetDao<DbImportPackageDao>().GetImportPackageInputFile(this.PackageID);
            ImportPackageData = new ImportPackageData();
            ImportPackageData.LoadExcelFile(fileData, this.Profile);

            // Runs only after the input file has loaded, and before Execute may download content
            // into the local content folder.
            ContentFolder.FreeDiskSpace();

            return true;
        }
        catch (PackageImporterException)
        {
            // Importer exceptions pass through unchanged so their ImportSkipped reason and message
            // reach AfterExecute.
            throw;
        }
        catch (Exception ex)
        {
            // Any other failure is wrapped as UnhandledException, with the scanning-failed text
            // placed before the original message.
            throw new PackageImporterException(ImportSkipped.UnhandledException, $"{ImportPackageResources.ERR_ScanningTaskFailed} {ex.Message}", ex);
        }
    }

    /// <summary>
    /// Run after <see cref="Execute()"/>. Return true to mark the task as completed.
    /// </summary>
    /// <param name="ex">Exception that has been thrown.</param>
    /// <returns>True if task completed, false otherwise.</returns>
    protected override bool AfterExecute(Exception ex)
    {
        // Start with an empty error log.
        var diagnosticsMail = new StringBuilder();
        // This default subject is replaced only for a PackageImporterException; success,
        // cancellation and unexpected errors keep it.
        var emailSubject = $"Import package '{this.Package.Name}' failed on scanning stage";

        // Store the current state of the package in the database.
        bool markCompletedTask = false;
        // The exception decides the outcome: none gives Scanned; an importer error or a
        // cancellation gives ScannedWithErrors yet still completes the task; any other exception
        // gives ScannedWithErrors and leaves the task not completed.
        if (ex == null)
        {
            // On success the prior state passed in is ScanningPackage, the state BeforeExecute
            // set.
            this.SetPackageState(ImportPackageState.ScanningPackage, ImportPackageState.Scanned, string.Empty, false);
            markCompletedTask = true;
        }
        else if (ex is PackageImporterException)
        {
            // ScannedWithErrors is a state BeforeExecute accepts, so a package that failed
            // validation can be scanned again after its data is corrected.
            this.SetPackageState(null, ImportPackageState.ScannedWithErrors, ex.Message, true);
            markCompletedTask = true;
            diagnosticsMail.AppendLine($"PackageImporterException: {ex.Message}");
            emailSubject = $" Package '{this.Package.Name}' was scanned with errors";
        }
        else if (ex is TaskCancellationException)
        {
            // Cancellation stores the canceled text rather than the exception message; the message
            // is kept only in the diagnostics text.
            this.SetPackageState(null, ImportPackageState.ScannedWithErrors, ImportPackageResources.ERR_ScanningCanceled, true);
            markCompletedTask = true;
            diagnosticsMail.AppendLine($"{ImportPackageResources.ERR_ScanningCanceled}: {ex.Message}");
        }
        else
        {
            // This exception is not expected - use friendly message.
            string sError = $"{ImportPackageResources.ERR_ScanPackage} {ex.Message}";
            // markCompletedTask stays false here, so the task is not marked completed for
            // unexpected exceptions.
            this.SetPackageState(null, ImportPackageState.ScannedWithErrors, sError, true);
            diagnosticsMail.AppendLine(sError);
        }
        
        // The spreadsheet, updated with each row's scan result, is written back to the package in
        // every outcome where it was loaded.
        var inputFilePath = ImportPackageData?.metaData?.GetExcelFileBytes(true);
        // The null-conditional chain yields null when BeforeExecute failed before
        // ImportPackageData was created; the stored file is then left unchanged.
        if (inputFilePath != null)
        {
            // The bytes come from the loaded data with each row's scan result recorded by
            // ProcessDocument, and replace the stored input file under the package's existing
            // input path.
            PersistanceHelper.GetDao<DbImportPackageDao>().UpdateInputFile(PackageID, Package.InputFilePath, inputFilePath);
        }

        // Called in every outcome with the chosen subject; on success the diagnostics builder is
        // empty.
        this.NotyfyOnFail(emailSubject, diagnosticsMail);

        // True tells the task framework to mark the task completed.
        return markCompletedTask;
    }

    /// <summary>
    /// Performs the task action.
    /// </summary>
    protected override void Execute()
    {
        // The import file payload should always be available
        if ((ImportPackageData.DocumentRows.Count == 0) && (ImportPackageData.ReferenceRows.Count == 0))
        {
            // A plain Exception rather than a PackageImporterException, so AfterExecute takes its
            // unexpected-exception branch and returns false. Example: an input file with zero
            // document rows and zero reference rows ends as ScannedWithErrors, not completed.
            throw new Exception(ImportPackageResources.ERR_NoDocumentsInPackage);
        }

        // Obtain root path for content files. An empty path means that the package
        //  doesn't resolve references, and we can move on without getting files.
        string contentRootPath = this.GetContentFilesRootPath();
        // Cancellation is checked between every stage; TaskCancellationException reaches
        // AfterExecute, which records the canceled message.
        if (CancellationPending)
        {
            throw new TaskCancellationException();
        }

        // Check the content files of the package.
        List<string> contentFilePaths = null;
        // When the package has no content files, contentFilePaths stays null; CheckContentFiles
        // then treats it as an empty list, so every revision not set to reuse is flagged
        // MissingContent.
        if (this.HasContentFiles())
        {
            ReportMessage(ImportPackageResources.PROGRESS_CheckContentFiles);
            // The relative paths listed here are later compared against each row's source,
            // rendition and hybrid part paths.
            contentFilePaths = ContentFolder.GetAllRelativePaths(this.Package.ContentFolderOrFile);
        }

        // User cancelled?
        if (CancellationPending)
        {
            // Cancellation before the rows are turned into package items.
            throw new TaskCancellationException();
        }

        // Prepare package and sort documents and links
        PackageItems = this.PrepareforScan();

        // User cancelled?
        if (CancellationPending)
        {
            // Cancellation before any vault lookups start.
            throw new TaskCancellationException();
        }

        // Scan all imported files.
        int failedDocuments = this.ScanPackage(contentRootPath, contentFilePaths);
        // Cancellation after scanning leaves the rows unsaved, so the table stays as BeforeExecute
        // cleared it.
        if (CancellationPending)
        {
            throw new TaskCancellationException();
        }

        // Order rows.
        this.OrderRows();

        // Save import data for future processing.
        this.SavePackageDetails();

        // All valid?
        if ((failedDocuments > 0) && Profile.StopOnValidationError)
        {
            // Rows are saved before this check, so the failed results persist; the thrown importer
            // exception then makes AfterExecute record ScannedWithErrors while still completing
            // the task. With StopOnValidationError off, failures stay in the rows only.
            throw new PackageImporterException(ImportSkipped.ValidationError, $"Validation failed for {failedDocuments} document(s), cannot import the package");
        }
    }
            
    /// <summary>
    /// Scans the package and gathers information about it.
    /// </summary>
    /// <param name="contentRootPath">Local file system root path for content files.</param>
    /// <param name="contentFilePaths">Paths of content files in package.</param>
    /// <returns>Number of documents that failed validation.</returns>
    private int ScanPackage(string contentRootPath, List<string> contentFilePaths)
    {
        // Counts only documents whose ProcessDocument result is ValidationError; other skip
        // reasons are not counted.
        int failedDocuments = 0;

        // Importer and cancellation exceptions pass through unchanged; anything else, including
        // errors raised by ScanFiles or CheckContentFiles outside their own handlers, becomes an
        // UnhandledException.
        try
        {
            // Verify content files.
            ReportMessage(ImportPackageResources.PROGRESS_CheckContentFiles);
            // Content file checks run over every revision first, so their actions (such as
            // NotToImport or ShouldReuse) are already set when ProcessDocument reads
            // ActionDefault.
            foreach (ImportDocument doc in this.PackageItems.Documents.Values)
            {
                if (CancellationPending)
                {
                    throw new TaskCancellationException();
                }

                foreach (ImportRevision rev in doc.Revisions)
                {
                    // Each revision is checked against the same list of package paths.
                    this.CheckContentFiles(rev, contentFilePaths);
                }
            }

            // Scan content files to extract their references if the profile requires so.
            this.ScanFiles(contentFilePaths == null ? null : contentRootPath);
            
            // ScanFiles was given a null root when no content files were listed, which makes it
            // return without scanning.
            ReportMessage(ImportPackageResources.PROGRESS_ScanningPackage);
            // The total is taken once and drives both the batching decision and the progress
            // reports.
            int nTotalDocs = this.PackageItems.Documents.Values.Count();
            var workItemDocument = this.PackageItems.Documents.Values;
            // Large packages are processed in batches of 1000 documents, each with a fresh
            // PackageImporter that is verified, rolled back and disposed after its batch. Example:
            // 12000 documents give 12 importers; 5001 documents give 6, the last handling a single
            // document.
            if (nTotalDocs > 5000)
            {
                // Reset the connection for every 1000 documents.
                IEnumerator<ImportDocument> enumerators = workItemDocument.GetEnumerator();
                // Shared across batches so the do-while condition and the inner break know when
                // every document is done.
                int processedDocuments = 0;
                do
                {
                    // A new importer per batch is built with the same vault, package, profile,
                    // requesting user and content root as the single-importer path.
                    using (PackageImporter meridian = new PackageImporter(this.TargetVault, this.Package, this.Profile, this.GetRequestedByUser(), contentRootPath))
                    {
                        // Verification runs again for every new importer, before that batch's
                        // first document.
                        VerifyPropertyNamesAndFolders(meridian);

                        for (var i = 0; i < 1000; i++)
                        {
                            // Check that task was not cancelled.
                            if (CancellationPending)
                            {
                                // In the batched path the importer's changes are rolled back
                                // before the cancellation is raised; the using block then disposes
                                // it.
                                meridian.RollbackChanges();

                                throw new TaskCancellationException();
                            }

                            // Running out of documents sets the count to the total so the do-while
                            // condition ends the outer loop as well.
                            if (enumerators.MoveNext() == false)
                            {
                                processedDocuments = nTotalDocs;
                                break;
                            }

                            // The enumerator persists across batches, so each batch resumes where
                            // the previous one stopped.
                            ImportDocument doc = enumerators.Current;

                            // Process document.
                            if (this.ProcessDocument(meridian, doc) == ImportSkipped.ValidationError)
                            {
                                // Only validation failures add to the count returned to Execute.
                                failedDocuments++;
                            }

                            processedDocuments++;
                            // Progress is reported after every document as processed out of total.
                            this.ReportProgress(nTotalDocs, processedDocuments, 0);

                            // Exit loop when all documents have been processed
                            if (processedDocuments >= nTotalDocs)
                            {
                                // Stops the current batch as soon as the last document is done, so
                                // no empty extra batch is started. Example: with 5001 documents
                                // the sixth batch breaks here after one document.
                                break;
                            }
                        }

                        // Clean-up
                        meridian.RollbackChanges();
                    }
                } while (nTotalDocs > processedDocuments);
            }
            else
            {
                // Packages of up to 5000 documents use a single importer for the whole run.
                using (PackageImporter meridian = new PackageImporter(this.TargetVault, this.Package, this.Profile, this.GetRequestedByUser(), contentRootPath))
                {
                    // Property names and folders are verified once before any document is
                    // processed.
                    VerifyPropertyNamesAndFolders(meridian);

                    int processedDocuments = 0;
                    foreach (ImportDocument doc in workItemDocument)
                    {
                        // Check that task was not cancelled.
                        if (CancellationPending)
                        {
                            // Here cancellation throws directly; the using block still disposes
                            // the importer.
                            throw new TaskCancellationException();
                        }

                        // Process document.
                        if (this.ProcessDocument(meridian, doc) == ImportSkipped.ValidationError)
                        {
                            // Validation failures are counted the same way as in the batched path.
                            failedDocuments++;
                        }

                        processedDocuments++;
                        // Progress uses the same total and per-document step as the batched path.
                        this.ReportProgress(nTotalDocs, processedDocuments, 0);
                    }

                    // Clean-up
                    meridian.RollbackChanges();
                }
            }
        }
        catch (PackageImporterException)
        {
            // Importer exceptions keep their own reason and message.
            throw;
        }
        catch (TaskCancellationException)
        {
            // Cancellation passes through so AfterExecute records it as canceled rather than as an
            // error.
            throw;
        }
        catch (Exception ex)
        {
            // Other failures, such as a duplicate source path in ScanFiles or a rethrown vault
            // error from ProcessDocument, are wrapped with the scan-package message.
            throw new PackageImporterException(ImportSkipped.UnhandledException, $"{ImportPackageResources.ERR_ScanPackage} {ex.Message}", ex);
        }

        // Only reached when every document was processed without an exception escaping.
        return failedDocuments;
    }

    /// <summary>
    /// Processes the document and its revisions.
    /// </summary>
    /// <param name="meridian">Target Meridian vault.</param>
    /// <param name="doc">Document to process.</param>
    /// <returns>The reason the document failed, or NoStatus.</returns>
    private ImportSkipped ProcessDocument(PackageImporter meridian, ImportDocument doc)
    {
        // Holds the first failure reason among the revisions; NoStatus means every revision
        // processed so far succeeded.
        ImportSkipped documentFailed = ImportSkipped.NoStatus;

        // Set values that allow the document to be processed completely.
        doc.Revisions.ForEach(rev =>
        {
            // Match results from an earlier scan are cleared and both content kinds re-enabled, so
            // each scan starts from fresh matches.
            rev.Revision.MatchedDocID = string.Empty;
            rev.Revision.MatchedDocPath = string.Empty;
            rev.Revision.MatchedFolder = string.Empty;
            rev.Revision.ImportRenditionContent = true;
            rev.Revision.ImportSourceContent = true;
        });
        // Keeps the message of the failing revision so it can be copied onto that revision and
        // every later one.
        string feedback = string.Empty;

        // Revisions are processed in order; only the first one (i == 0) looks for a matching vault
        // document.
        for (int i = 0; i < doc.Revisions.Count; i++)
        {
            ImportRevision rev = doc.Revisions[i];
            try
            {
                // After one revision fails, later revisions are not processed and get no scan
                // result, but the block below still marks them with the same reason. Example: with
                // three revisions where the second fails, the first stays valid and the second and
                // third become NotToImport.
                if (documentFailed == ImportSkipped.NoStatus)
                {
                    // The first-revision flag tells ProcessDocumentRevision to search the vault
                    // for an existing document.
                    this.ProcessDocumentRevision(meridian, rev, (i == 0));
                    // Records the success in the loaded data, which AfterExecute writes back into
                    // the input file.
                    this.ImportPackageData.metaData.SetDocScanResult(doc.DocumentNumber, rev.RevisionNumber, ImportSkipped.NoStatus);
                }
            }
            catch (PackageImporterException ex)
            {
                // The reason comes from the importer exception, for example DocumentExists,
                // NotHybrid or ValidationError.
                documentFailed = ex.ImportSkippedReason;
                feedback = $"{ex.Message}";

                // The failure reason is recorded in the loaded data for this revision's row.
                this.ImportPackageData.metaData.SetDocScanResult(doc.DocumentNumber, rev.RevisionNumber, documentFailed);
            }
            catch (Exception ex)
            {
                // This exception is not expected (normally just Meridian validation errors) - log it.
                LogFacade.WriteError(ex, LogCategory.General);

                // Unexpected errors are logged and rethrown, which aborts the whole scan;
                // ScanPackage wraps them as UnhandledException.
                throw;
            }

            // Applies to the failing revision and every later one, since documentFailed is never
            // reset within the document.
            if (documentFailed != ImportSkipped.NoStatus)
            {
                // Mark package row and hybrid parts as needing attention.
                rev.Revision.ActionDefault = DocumentImportAction.NotToImport;
                // Hybrid parts are marked with the same reason and feedback as their revision, so
                // they are skipped along with it.
                rev.Revision.ImportSkippedReason = documentFailed;
                rev.Revision.ActionFeedback = feedback;
                rev.HybridParts.ForEach(h =>
                {
                    // Each hybrid part is set to NotToImport on its own row.
                    h.ActionDefault = DocumentImportAction.NotToImport;
                    h.ImportSkippedReason = documentFailed;
                    h.ActionFeedback = feedback;
                });
            }
        }

        // Update document action and match information using the first revision.
        string firstMatchedDocID = string.Empty;
        // Only the first revision searched the vault, so its match is copied to later revisions
        // below.
        string firstMatchedDocPath = string.Empty;
        // Second pass: decides each revision's final action from the first revision's match.
        for (int i = 0; i < doc.Revisions.Count; i++)
        {
            ImportRevision rev = doc.Revisions[i];
            // The first revision decides between create-new and the profile's existing-document
            // option.
            if (i == 0)
            {
                // Save info for other revisions.
                firstMatchedDocID = rev.Revision.MatchedDocID;
                // The path is kept together with the ID so later revisions point at the same vault
                // document.
                firstMatchedDocPath = rev.Revision.MatchedDocPath;

                // Document exists: apply import option.
                if (rev.Revision.ActionDefault == DocumentImportAction.ShouldReuse)
                {
                    // A revision set to reuse needs an existing vault document; without a match it
                    // cannot be imported.
                    if (string.IsNullOrEmpty(firstMatchedDocID))
                    {
                        rev.Revision.ActionDefault = DocumentImportAction.NotToImport;
                        rev.Revision.ImportSkippedReason = ImportSkipped.UnresolvedExternalDocument;
                        rev.Revision.ActionFeedback = string.Format(ImportPackageResources.ERR_UnresolvedExternalDocument, rev.Revision.ValueDocumentNumber);
                    }
                }
                else if (rev.Revision.ActionDefault != DocumentImportAction.NotToImport)
                {
                    // No match creates a new document; a match applies the profile's
                    // existing-document option. Example: a match with DocumentExistOption set to
                    // NotToImport skips the row with reason DocumentExists.
                    rev.Revision.ActionDefault = string.IsNullOrEmpty(firstMatchedDocID) ? DocumentImportAction.ShouldCreateNew : Profile.DocumentExistOption;
                    if (rev.Revision.ActionDefault == DocumentImportAction.NotToImport)
                    {
                        // Only the skip case gets a reason; other options leave it as it was.
                        rev.Revision.ImportSkippedReason = ImportSkipped.DocumentExists;
                    }
                }
            }
            else
            {
                // Later revisions inherit the first revision's match because their own were
                // cleared and never searched.
                rev.Revision.MatchedDocID = firstMatchedDocID;
                rev.Revision.MatchedDocPath = firstMatchedDocPath;

                // Set action for other revisions.
                if (rev.Revision.ActionDefault == DocumentImportAction.ShouldReuse)
                {
                    // Later revisions set to reuse are also unresolved when the first revision
                    // matched nothing.
                    if (string.IsNullOrEmpty(firstMatchedDocID))
                    {
                        rev.Revision.ActionDefault = DocumentImportAction.NotToImport;
                        rev.Revision.ImportSkippedReason = ImportSkipped.UnresolvedExternalDocument;
                        rev.Revision.ActionFeedback = string.Format(ImportPackageResources.ERR_UnresolvedExternalDocument, rev.Revision.ValueDocumentNumber);
                    }
                }
                else if (rev.Revision.ActionDefault != DocumentImportAction.NotToImport)
                {
                    // Any later revision still to be imported becomes a new revision of the first
                    // revision's document, whether or not that document already existed.
                    rev.Revision.ActionDefault = DocumentImportAction.ShouldCreateRevision;
                }
            }
        }

        // NoStatus when every revision processed; otherwise the first failure reason.
        return documentFailed;
    }

    /// <summary>
    /// Processes the document revision.
    /// </summary>
    /// <param name="meridian">Target Meridian vault.</param>
    /// <param name="rev">Revision to process.</param>
    /// <param name="findMatchingDocument">Whther to try to find if document exists and match it if found.</param>
    private void ProcessDocumentRevision(PackageImporter meridian, ImportRevision rev, bool findMatchingDocument)
    {
        // The document type is checked first because mapping, rule validation and the hybrid check
        // below use the verified value.
        rev.Revision.ValueDocumentType = this.VerifyDocumentTypeName(rev.Revision.ValueDocumentType, meridian, rev.Revision.ActionDefault);
        
        // Reused revisions skip mapping, so their ValueCustom keeps the values read from the input
        // file.
        if (rev.Revision.ActionDefault != DocumentImportAction.ShouldReuse)
        {
            // Mapping here always also validates the mapped values against the vault's import
            // rules.
            bool bValidate = true;
            this.ExecuteMapping(meridian, rev, bValidate);
        }
        
        // Workout DocumentNumber and Path
        if (findMatchingDocument)
        {
            // Filled only from the steps below; an empty docNumber at the end means no vault
            // document matched.
            string targetFolder = string.Empty;
            string matchedPath = string.Empty;
            // Starts empty so the global ID check below decides whether the later searches run.
            string docNumber = string.Empty;

            // Initial check for global id
            if (!string.IsNullOrWhiteSpace(rev.Revision.ValueGlobalID))
            {
                // The global ID, when present, is formatted and looked up first under the GLOBALID
                // property, without any folder scope.
                docNumber = meridian.FindDocumentByDocumentNumber(MeridianUtils.FormatMeridianGUID(rev.Revision.ValueGlobalID, true), "GLOBALID", string.Empty, string.Empty, string.Empty, out matchedPath);
            }

            // The remaining searches run only when the global ID is missing or found nothing.
            if (string.IsNullOrEmpty(docNumber))
            {
                // A non-empty profile name here changes the root-folder fallback and, in mapping,
                // the preferred document number.
                bool hasTeamworksName = !string.IsNullOrEmpty(this.Profile.Meridian360Name);
                string matchingByFolder = string.Empty;

                // Determine the project folder identifier.
                if (this.Profile.MatchInOption == ScopeToCheckDocumentNumber.WithinHandoverFolder)
                {
                    // The project folder is looked up only when matching is scoped to the handover
                    // folder.
                    matchingByFolder = meridian.FindTargetProject(this.VaultSettings.ProjectNumberProperty, rev.Revision.ValueProjectNumber);
                }

                if (!string.IsNullOrEmpty(matchingByFolder))
                {
                    // The matched project identifier is turned into its repository path to scope
                    // the search.
                    targetFolder = meridian.Repository.GetFSObject(matchingByFolder).Path;
                }

                // No project folder matched, use the import or target root folder.
                if (string.IsNullOrWhiteSpace(targetFolder))
                {
                    // With no project folder, the import folder (or the profile's target root when
                    // blank) is used, unless matching is scoped to the target folder and no
                    // profile name is set; then the folder stays empty.
                    if (hasTeamworksName || (this.Profile.MatchInOption != ScopeToCheckDocumentNumber.WithinTargetFolder))
                    {
                        // A row's own import folder takes precedence over the profile's target
                        // root.
                        targetFolder = string.IsNullOrWhiteSpace(rev.Revision.ValueImportFolder) ? this.Profile.TargetRootFolder : rev.Revision.ValueImportFolder;
                    }
                }

                // Failed to match by project or target folder, and lookup by path enabled for custom: assume a scoping path.
                if (string.IsNullOrWhiteSpace(targetFolder) && Nebula.Custom.ImportScopeFromPath)
                {
                    // As a last option, a scope is derived from the target folder calculated from
                    // the mapped values.
                    targetFolder = this.GetImportScopeFromPath(meridian, rev.Revision.ValueCustom);
                }

                // Try to find document using matching properties
                // If not found, check for a document in the target folder using the Document Name.
                docNumber = meridian.FindDocumentByDocumentNumber(rev.Document.DocumentNumber, this.VaultSettings.DocumentNumberProperty, targetFolder, matchingByFolder,
                    Nebula.Custom.ImportByDocumentType ? rev.Revision.ValueDocumentType : string.Empty, out matchedPath);

                // When number matching fails, the document is searched by name inside the
                // calculated target folder.
                if (string.IsNullOrEmpty(docNumber))
                {
                    if (string.IsNullOrWhiteSpace(targetFolder))
                    {
                        // A blank scope is replaced by the vault root before the target folder is
                        // calculated.
                        targetFolder = "\\";
                    }

                    // The final target folder is calculated from the scope and the mapped custom
                    // values.
                    targetFolder = meridian.CalculateTargetFolder(targetFolder, rev.Revision.ValueCustom);

                    if (!string.IsNullOrEmpty(rev.Revision.ValueDocumentName) && !string.IsNullOrEmpty(targetFolder))
                    {
                        // The fallback looks up the full path built from the target folder and the
                        // document name.
                        docNumber = meridian.FindDocumentByDocumentNumber(
                            Path.Combine(targetFolder, rev.Revision.ValueDocumentName),
                            "Path",
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            out matchedPath);
                    }

                    // No match either way: the calculated folder is stored for creating a new
                    // document.
                    if (string.IsNullOrEmpty(docNumber))
                    {
                        rev.Revision.MatchedDocID = string.Empty;
                        rev.Revision.MatchedDocPath = string.Empty;
                        // MatchedFolder carries the target location for new documents; matched
                        // documents clear it below.
                        rev.Revision.MatchedFolder = targetFolder;
                    }
                }
            }

            // New assignment
            if (!string.IsNullOrEmpty(docNumber))
            {
                // A match stores the vault document ID and path and clears the folder, since the
                // document already has a location.
                rev.Revision.MatchedDocID = docNumber;
                rev.Revision.MatchedDocPath = matchedPath;
                rev.Revision.MatchedFolder = string.Empty;

                // Check that no other document in the package matched the same vault document.
                ImportDocument dupDoc = this.PackageItems.Documents.Values.FirstOrDefault(
                    p => !rev.Revision.ValueDocumentNumber.Equals(p.DocumentNumber, StringComparison.OrdinalIgnoreCase) &&
                        (p.Revisions.Count > 0) && rev.Revision.MatchedDocID.Equals(p.Revisions[0].Revision.MatchedDocID, StringComparison.OrdinalIgnoreCase));
                // The check only sees documents processed earlier in this scan, since
                // not-yet-processed rows still have empty matches; the later document of a pair
                // that matches the same vault document gets the error.
                if (dupDoc != null)
                {
                    // The error names the other package document that already claimed the match.
                    throw new PackageImporterException(ImportSkipped.DocumentExists, string.Format(ImportPackageResources.ERR_DuplicateMatchedDocument, dupDoc.DocumentNumber));
                }

                // Check document name uniqueness in the alternative folder.
                if ((this.Profile.DocumentExistOption == DocumentImportAction.ShouldCreateInAlternativeFolder) &&
                    meridian.DocumentExists(this.Profile.AlternativeFolder, rev.Revision.ValueDocumentName))
                {
                    // With the alternative-folder option, a name already present in that folder
                    // stops the revision.
                    throw new PackageImporterException(ImportSkipped.DocumentExists, string.Format(ImportPackageResources.ERR_DocumenWithSameNameAlreadyExists, rev.Revision.ValueDocumentName, this.Profile.AlternativeFolder));
                }
            }
        }

        // Mapping done - verify/map data types of references.
        foreach (ImportReference reference in rev.OutGoingReferences)
        {
            // Each outgoing reference type is verified against the vault and replaced with the
            // verified name.
            reference.Reference.ReferenceType = this.VerifyReferenceTypeName(reference.Reference.ReferenceType, meridian);
        }

        // Hybrids can be imported only in docs of type image.
        if ((rev.HybridParts.Count > 0) && !meridian.IsHybridDocument(rev.Revision.ValueDocumentType))
        {
            // A revision with hybrid parts needs a document type the vault reports as hybrid.
            throw new PackageImporterException(ImportSkipped.NotHybrid, $"Document type '{rev.Revision.ValueDocumentType}' is not hybrid.");
        }
    }

    /// <summary>
    /// Derives the import scope folder from the calculated target folder path.
    /// </summary>
    /// <param name="meridian">Target Meridian vault.</param>
    /// <param name="propertyValues">Property values used to calculate the target folder.</param>
    /// <returns>Scoping folder path or empty string.</returns>
    private string GetImportScopeFromPath(PackageImporter meridian, List<PropertyValue> propertyValues)
    {
        // Stays empty when the calculated folder has no segments.
        string scopePath = string.Empty;
        // The folder is calculated from an empty base and split on backslashes, dropping empty
        // segments from leading or doubled separators.
        string[] folders = meridian.CalculateTargetFolder(string.Empty, propertyValues).Split(new[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
        int folderCount = folders.Count();

        // Any first segment other than Projects or Archive keeps just that one segment.
        if (folderCount > 0)
        {
            // The default depth of one keeps only the top folder.
            int depth = 1;
            if (folders[0].Equals("Projects", StringComparison.OrdinalIgnoreCase))
            {
                // Keeps up to three levels below Projects. Example: \Projects\P100\Docs\Sub gives
                // \Projects\P100\Docs.
                depth = Math.Min(folderCount, 3);
            }
            else if (folders[0].Equals("Archive", StringComparison.OrdinalIgnoreCase))
            {
                // An Archive path with more than three segments and Projects as its third keeps up
                // to five levels. Example: \Archive\Old\Projects\P1\Docs\X gives
                // \Archive\Old\Projects\P1\Docs.
                if ((folderCount > 3) && folders[2].Equals("Projects", StringComparison.OrdinalIgnoreCase))
                {
                    depth = Math.Min(folderCount, 5);
                }
                else
                {
                    // Any other Archive path keeps up to three levels.
                    depth = Math.Min(folderCount, 3);
                }
            }

            // The kept segments are joined back with a leading backslash.
            scopePath = "\\" + string.Join("\\", folders.Take(depth).ToArray());
        }

        // Either the scope path or an empty string.
        return scopePath;
    }

    /// <summary>
    /// Orders the rows for import according to their dependencies.
    /// </summary>
    private void OrderRows()
    {
        // Runs after all documents are matched, so import order reflects the final actions.
        ReportMessage(ImportPackageResources.PROGRESS_OrderRows);
        // Holds each round's ready revisions; an empty round ends the loop.
        List<ImportRevision> readyRevisions = null;
        // One counter numbers revisions and their hybrid parts in one sequence, including the
        // leftovers handled below.
        int importOrder = 0;

        try
        {
            // Each round takes the revisions whose dependencies are met and marks them imported,
            // so the next round can release revisions that depend on them.
            do
            {
                // Cancellation is checked once per round.
                if (CancellationPending)
                {
                    throw new TaskCancellationException();
                }

                // Readiness depends on the revisions already marked by SetImported in earlier
                // rounds.
                readyRevisions = this.PackageItems.GetRevisionsReadyForImport();
                foreach (ImportRevision rev in readyRevisions)
                {
                    // SetImported takes the revision's own action, so NotToImport revisions are
                    // also released in order.
                    rev.SetImported(rev.Revision.ActionDefault);
                    // Each revision gets the next number and its hybrid parts follow it. Example:
                    // a revision with two hybrid parts takes 0, 1 and 2, and the next revision
                    // starts at 3.
                    rev.Revision.ImportOrder = importOrder++;
                    // Hybrid parts get consecutive numbers right after their revision.
                    rev.HybridParts.ForEach(p => p.ImportOrder = importOrder++);
                }
            } while (readyRevisions.Count > 0);

            // Revisions left over have unresolved dependencies.
            this.PackageItems.UpdateStatusofDocumentsNotImported(inputRevision =>
            {
                // Leftovers not already skipped become NotToImport with MissingDependency; rows
                // already skipped keep their earlier reason and feedback.
                if (inputRevision.Revision.ActionDefault != DocumentImportAction.NotToImport)
                {
                    inputRevision.Revision.ActionDefault = DocumentImportAction.NotToImport;
                    inputRevision.Revision.ImportSkippedReason = ImportSkipped.MissingDependency;
                    inputRevision.Revision.ActionFeedback = ImportPackageResources.ERR_MissingDependency;
                }

                // Leftovers are numbered after every ready revision, so they still have a unique
                // order.
                inputRevision.Revision.ImportOrder = importOrder++;
                inputRevision.HybridParts.ForEach(p =>
                {
                    // Hybrid parts copy their revision's final action, reason and feedback.
                    p.ActionDefault = inputRevision.Revision.ActionDefault;
                    p.ImportSkippedReason = inputRevision.Revision.ImportSkippedReason;
                    p.ActionFeedback = inputRevision.Revision.ActionFeedback;
                    p.ImportOrder = importOrder++;
                });
            });
        }
        catch (PackageImporterException)
        {
            // Importer exceptions keep their own reason.
            throw;
        }
        catch (TaskCancellationException)
        {
            // Cancellation passes through unchanged.
            throw;
        }
        catch (Exception ex)
        {
            // Any other ordering failure is wrapped with the order-rows message.
            throw new PackageImporterException(ImportSkipped.UnhandledException, string.Format(ImportPackageResources.ERR_OrderRows, ex.Message), ex);
        }
    }

    /// <summary>
    /// Builds the collection of documents and references to scan.
    /// </summary>
    /// <returns>Collection of package items.</returns>
    private ImportPackageTaskCollection PrepareforScan()
    {
        // Reported before the rows are turned into package items.
        ReportMessage(ImportPackageResources.PROGRESS_Loading);

        try
        {
            // Execute throws before calling this when both counts are zero, so this early return
            // only guards other callers.
            int documentRowCount = this.ImportPackageData.DocumentRows.Count;
            int referenceRowCount = this.ImportPackageData.ReferenceRows.Count;
            if ((documentRowCount == 0) && (referenceRowCount == 0))
            {
                // An empty collection lets later stages iterate without null checks.
                return new ImportPackageTaskCollection();
            }

            // Document rows become package items before their actions are reset.
            ImportPackageTaskCollection packageItems = new ImportPackageTaskCollection();
            packageItems.AddRevisions(this.ImportPackageData.DocumentRows);
            // Runs after AddRevisions; it resets every row's action and match fields from the
            // hybrid sort value.
            this.InitializeRows();

            // References from the input file are added only when the profile names a reference
            // table and source fields.
            if (!string.IsNullOrEmpty(this.Profile.ReferenceTable) && (this.Profile.RefSourceFields.Count > 0))
            {
                // Document rows passed back through this callback are added to DocumentRows, so
                // they are saved with the package.
                packageItems.AddReferences(this.ImportPackageData.ReferenceRows, null, dr => this.ImportPackageData.DocumentRows.Add(dr));
            }

            // The caller stores this as PackageItems for every later stage.
            return packageItems;
        }
        catch (PackageImporterException)
        {
            // Importer exceptions pass through unchanged.
            throw;
        }
        catch (Exception ex)
        {
            // Other failures, for example a non-numeric hybrid sort value in InitializeRows, are
            // wrapped with the prepare message.
            throw new PackageImporterException(ImportSkipped.UnhandledException, string.Format(ImportPackageResources.ERR_PrepareforScan, ex.Message), ex);
        }
    }

    /// <summary>
    /// Runs the mapping.
    /// </summary>
    /// <param name="meridian">Target Meridian vault.</param>
    /// <param name="revision">The revision to map property values.</param>
    /// <param name="bValidate">Whether to validate properties or not.</param>
    private void ExecuteMapping(PackageImporter meridian, ImportRevision revision, bool bValidate = true)
    {
        // Collects every mapped target property; it replaces the revision's custom values.
        List<PropertyValue> mappedProperties = new List<PropertyValue>();
        // Subset checked against import rules; the document number and mappings with validation
        // turned off are left out.
        List<PropertyValue> propertiesToValidateRules = new List<PropertyValue>();

        // Mappings are applied in profile order; the first failing mapping stops the revision.
        foreach (ImportProfileMapping prop in PropertyMapping)
        {
            try
            {
                // Each mapping starts with no value.
                object value = null;
                // Per-mapping flag for rule validation, cleared for the document number.
                bool validateRules = prop.ValidatePropertyYN;
                PropertyValue targetProperty;
                
                // The document number target always takes the row's document number rather than
                // the mapping's own source.
                if (prop.TargetField.Equals(VaultSettings.DocumentNumberProperty, StringComparison.OrdinalIgnoreCase))
                {
                    value = revision.Revision.ValueDocumentNumber;

                    // Look for preferred document number.
                    if (!string.IsNullOrEmpty(Profile.Meridian360Name) && revision.Revision.ValueDocumentNumber.StartsWith("PORTAL{"))
                    {
                        // For portal-numbered rows, when the profile name is set, a custom
                        // DocumentNumber value, if present and non-null, is used instead.
                        PropertyValue docNumberProperty = revision.Revision.ValueCustom.FirstOrDefault(v => v.Name.Equals("DocumentNumber", StringComparison.OrdinalIgnoreCase));
                        if (docNumberProperty != null && docNumberProperty.Value != null)
                        {
                            value = docNumberProperty.Value;
                        }
                    }

                    // The document number is never checked against import rules.
                    validateRules = false;
                }
                else
                {
                    // The source type decides where the value comes from.
                    switch (prop.SourceType)
                    {
                        case ImportMappingType.MappingScript:
                            try
                            {
                                // The script is evaluated over a property bag made from the
                                // revision's values; its result is the mapped value.
                                value = MapExpressionUtils.EvaluateExpression(CreatePropertyBag(revision), prop.Source, new DmsMetaDataDefinition("OUTPUT"), null).Value;
                            }
                            catch (Exception ex)
                            {
                                // Script failures get FailedMappingScript with the target field
                                // and error text.
                                throw new PackageImporterException(ImportSkipped.FailedMappingScript, string.Format(ImportPackageResources.ERR_ExcuteMappingScript, prop.TargetField, ex.Message));
                            }
                            
                            break;
                        case ImportMappingType.DefaultValue:
                            // The mapping's source text is used literally as the value.
                            value = prop.Source;
                            break;
                        case ImportMappingType.SourceIndex:
                            // Looks up the raw input property whose name equals the source,
                            // case-insensitively; a missing property maps to a null value.
                            PropertyValue reset = revision.Revision.ValueCustom.FirstOrDefault(v => v.Name.Equals(prop.Source, StringComparison.OrdinalIgnoreCase));
                            value = reset?.Value;
                            
                            // In hosted mode, Discipline and Classification values pass through
                            // ReplaceInvalidFPRChars before type validation.
                            if (reset != null && Nebula.Custom.IsHosted)
                            {
                                if (reset.Name.Equals("Discipline", StringComparison.OrdinalIgnoreCase) || reset.Name.Equals("Classification", StringComparison.OrdinalIgnoreCase))
                                {
                                    // The value is converted to text before replacement.
                                    value = ReplaceInvalidFPRChars(value.ToString());
                                }
                            }

                            // The found value, or null, goes on to type validation.
                            break;
                        case ImportMappingType.DoNotMap:
                            // DoNotMap skips the target entirely, so it is absent from the
                            // replaced custom values.
                            continue;
                        default:
                            // An unknown source type raises NotSupportedException, wrapped below
                            // as FailedMappingScriptValidation.
                            throw new NotSupportedException(prop.SourceType.ToString());
                    }
                }
              
                // The value is validated against and converted to the target property's data type.
                targetProperty = meridian.ValidatePropertyDataType(prop.TargetField, value);
                // Only mappings that reached here are kept.
                mappedProperties.Add(targetProperty);
                if (validateRules)
                {
                    // Only rule-checked properties are added to this subset.
                    propertiesToValidateRules.Add(targetProperty);
                }
            }
            catch (PackageImporterException)
            {
                // FailedMappingScript keeps its own reason.
                throw;
            }
            catch (Exception ex)
            {
                // Type-validation and other failures become FailedMappingScriptValidation naming
                // the target field.
                throw new PackageImporterException(ImportSkipped.FailedMappingScriptValidation, string.Format(ImportPackageResources.ERR_ExcuteMapping, prop.TargetField, ex.Message));
            }
        }

        // Save the mapped properties.
        revision.Revision.ValueCustom.Clear();
        // Replacing the values means later steps, such as target folder calculation and scope
        // derivation, see mapped names and values, not the raw input.
        revision.Revision.ValueCustom.AddRange(mappedProperties);

        // Validate mapped properties on import rules.
        if (bValidate)
        {
            // The document type is added for the rules check only, because rules can depend on it.
            PropertyValue documentType = new PropertyValue()
            {
                Name = AMLHelper.FullPropertyName("AMDocumentPropertySet", "*class%.CommonPropertySet._INTERNALNAME"),
                Value = revision.Revision.ValueDocumentType
            };
            try
            {
                // Validate the document type name as they are not separate.
                mappedProperties.Add(documentType);

                // The full mapped set plus document type is passed along with the rule-checked
                // subset.
                meridian.ValidatePropertyValidationRules(mappedProperties, propertiesToValidateRules);
            }
            finally
            {
                // Clean up.
                mappedProperties.Remove(documentType);
            }
        }

        // Check that properties are serializable, since the task cannot schedule without it.
        if (mappedProperties.Count > 0)
        {
            // A round trip through XmlSerializer proves the mapped values can be serialized; any
            // failure becomes ValidationError and counts towards failedDocuments.
            try
            {
                // Validate by serialization.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The serializer is built for the list type that holds the mapped values.
                    XmlSerializer serializer = new XmlSerializer(typeof(List<PropertyValue>));
                    serializer.Serialize(memoryStream, mappedProperties);

                    // Verify that we get the object back - otherwise, something is wrong with it.
                    using (MemoryStream inspectStream = new MemoryStream(memoryStream.ToArray()))
                    {
                        // Deserializing the written bytes checks that they can be read back.
                        serializer.Deserialize(inspectStream);
                    }
                }
            }
            catch (Exception)
            {
                // The serializer's own error detail is not kept; the fixed message is used.
                throw new PackageImporterException(ImportSkipped.ValidationError, ImportPackageResources.ERR_ScanPackage + " Validation of mapped custom properties failed.");
            }
        }
    }

    /// <summary>
    /// Create a property bag from revision metadata.
    /// </summary>
    /// <param name="revision">Revision representing the document including metadata.</param>
    /// <returns>List of metadata for which to fetch values from the source content files.</returns>
    private List<DmsMetaData> CreatePropertyBag(ImportRevision revision)
    {
        // Holds one entry per custom value plus each named key field.
        List<DmsMetaData> propertyBag = new List<DmsMetaData>();

        // Properties from metadata.
        foreach (PropertyValue customProperty in revision.Revision.ValueCustom)
        {
            // Each custom value becomes an entry under its own name.
            DmsMetaData dmsMetaData = new DmsMetaData(customProperty.Name, customProperty.Value);
            // The data type is taken from the profile's source field of the same name,
            // case-insensitive, when one exists.
            DmsMetaDataDefinition dmsMetaDataDefinition = this.Profile.DocSourceFields.FirstOrDefault(
                x => x.Name.Equals(customProperty.Name, StringComparison.OrdinalIgnoreCase));

            if (dmsMetaDataDefinition != null)
            {
                // Without a matching source field the entry keeps its default type.
                dmsMetaData.MetaData.DataType = dmsMetaDataDefinition.DataType;
            }

            // Added whether or not a data type was found.
            propertyBag.Add(dmsMetaData);
        }

        // Properties owned by this task.
        ImportPackageDocumentRow row = revision.Revision;
        // Key field names come from the profile; empty names add nothing.
        KeyMappings keyMappings = this.Profile.KeyMappings;

        // Row values are added under the profile's key field names, so scripts can refer to them
        // like any custom value.
        AddKeyProperty(propertyBag, keyMappings.DocumentNameField, row.ValueDocumentName);
        AddKeyProperty(propertyBag, keyMappings.DocumentNumberField, row.ValueDocumentNumber);
        AddKeyProperty(propertyBag, keyMappings.DocumentTypeField, row.ValueDocumentType);
        AddKeyProperty(propertyBag, keyMappings.HybridSortField, row.ValueHybridSort);
        AddKeyProperty(propertyBag, keyMappings.ImportFolderField, row.ValueImportFolder);
        AddKeyProperty(propertyBag, keyMappings.WorkflowStateField, row.ValueWorkflowState);
        AddKeyProperty(propertyBag, keyMappings.RenditionPathField, row.ValueRenditionContentPath);
        AddKeyProperty(propertyBag, keyMappings.RevisionNumberField, row.ValueRevisionNumber);
        AddKeyProperty(propertyBag, keyMappings.RevisionSortField, row.ValueRevisionSort);
        AddKeyProperty(propertyBag, keyMappings.SourcePathField, row.ValueSourceContentPath);
        AddKeyProperty(propertyBag, keyMappings.ChangedByPortalField, row.ValueChangedByPortal);
        AddKeyProperty(propertyBag, keyMappings.IssueReasonField, row.ValueIssueReason);

        // The bag is built fresh for each script evaluation.
        return propertyBag;
    }

    /// <summary>
    /// Adds a key property to the property bag.
    /// </summary>
    /// <param name="sourceProperties">The properties to which to add.</param>
    /// <param name="fieldName">The name of the key property.</param>
    /// <param name="value">The value of the key property.</param>
    private static void AddKeyProperty(List<DmsMetaData> sourceProperties, string fieldName, string value)
    {
        // Add property only when key is not null or empty.
        if (!string.IsNullOrWhiteSpace(fieldName))
        {
            // A blank field name means the profile has no mapping for that key, so nothing is
            // added; the value itself may be empty.
            sourceProperties.Add(new DmsMetaData(fieldName, value));
        }
    }

    /// <summary>
    /// Scans the package and stores information from the contents of the imported files.
    /// </summary>
    /// <param name="contentRootPath">File system root path for content files of the package.</param>
    private void ScanFiles(string contentRootPath)
    {
        // Filled with one activity per revision that has a source path.
        ScanActivityManifest activityManifest = new ScanActivityManifest();
        // Keys are upper-cased source paths used when resolving scanned references to package
        // revisions.
        Dictionary<string, ImportRevision> revisionsByPath = new Dictionary<string, ImportRevision>();

        // Skip if no folder, or content scanning is not selected.
        if (string.IsNullOrWhiteSpace(contentRootPath) || (this.Profile.ResolveReferences == false))
        {
            // Nothing is scanned without a local root path or when the profile does not resolve
            // references.
            return;
        }

        // Reported only when scanning actually runs.
        ReportMessage(ImportPackageResources.PROGRESS_ResolveReferences);

        // Assemble the scan activity.
        foreach (ImportDocument doc in this.PackageItems.Documents.Values)
        {
            // Cancellation is checked per document while the activities are built.
            if (CancellationPending)
            {
                throw new TaskCancellationException();
            }

            foreach (ImportRevision rev in doc.Revisions)
            {
                // Revisions without a source file are skipped.
                if (!string.IsNullOrEmpty(rev.Revision.ValueSourceContentPath))
                {
                    // A duplicate source path, compared case-insensitively through upper-casing,
                    // makes Dictionary.Add throw outside this method's try block; ScanPackage
                    // wraps it as UnhandledException.
                    revisionsByPath.Add(rev.Revision.ValueSourceContentPath.ToUpper(), rev);

                    // Only reference extraction is requested; properties and text are not scanned.
                    activityManifest.ScanFilesActivities.Add(new ScanFileActivity()
                    {
                        IsScanPropertiesRequired = false,
                        IsScanReferencesRequired = this.Profile.ResolveReferences,
                        IsScanTextRequired = false,
                        Name = Path.GetFileName(rev.Revision.ValueSourceContentPath),
                        Path = Path.Combine(contentRootPath, rev.Revision.ValueSourceContentPath),
                        Properties = new List<ScanProperty>(),
                        References = new List<ScanReference>(),
                        SupportedRefTypes = new List<string>()
                    });
                }
            }
        }

        try
        {
            // Scan files.
            ScanActivityManifest results = Wcf.Catalog.GetService<IScanningService>().Scan(activityManifest);

            // When the input file already held reference rows, scanned references are not added to
            // ReferenceRows, and the package's references serve as a fallback for unresolved
            // paths.
            bool refsImported = this.ImportPackageData.ReferenceRows.Count() > 0;

            // Gather info for references.
            foreach (ImportDocument doc in this.PackageItems.Documents.Values)
            {
                // Cancellation is checked per document while results are matched.
                if (CancellationPending)
                {
                    throw new TaskCancellationException();
                }

                foreach (ImportRevision rev in doc.Revisions)
                {
                    // Results are matched back to revisions by path suffix, case-insensitively.
                    ScanFileActivity activity = results.ScanFilesActivities.FirstOrDefault(
                        p => !string.IsNullOrWhiteSpace(rev.Revision.ValueSourceContentPath) && p.Path.EndsWith(rev.Revision.ValueSourceContentPath, StringComparison.OrdinalIgnoreCase));
                    // Unprocessed or failed file scans contribute no references.
                    if ((activity != null) && activity.Processed && !activity.HasError)
                    {
                        // Every reference found in the file gets a row here, resolved or not.
                        List<ImportPackageReferenceRow> refNonMatchingRows = new List<ImportPackageReferenceRow>();
                        // Error messages kept at the same index as the rows.
                        List<string> refErrors = new List<string>();

                        foreach (ScanReference reference in activity.References)
                        {
                            // Stays empty for references that resolve.
                            string sError = string.Empty;
                            ImportRevision rref = null;
                            // Blank paths become empty, which FindRevisionInPackage treats as not
                            // found.
                            string sRefPath = string.IsNullOrWhiteSpace(reference.Path) ? string.Empty : reference.Path.Trim();
                        
                            if (!reference.HasError)
                            {
                                // Resolves the reference path against the revisions keyed by
                                // source path.
                                rref = FindRevisionInPackage(activity.Path, revisionsByPath, sRefPath);
                                
                                // The fallback applies only when the input file already held
                                // reference rows.
                                if ((rref == null) && refsImported)
                                {
                                    // Use metadata from import package as a fallback when the path is not found
                                    ImportReference referenceFromPackage = rev.OutGoingReferences.FirstOrDefault(ir => ir.Reference.ReferenceName != null && ir.Reference.ReferenceName.Equals(reference.Name, StringComparison.OrdinalIgnoreCase));
                                    
                                    // First match by reference name; failing that, by document
                                    // number inside the file name.
                                    if (referenceFromPackage == null)
                                    {
                                        // Use the file name as fallback
                                        var refNumber = Path.GetFileName(sRefPath).ToLower();
                                        // Example: a path sub\AB-100_rev2.dwg gives
                                        // ab-100_rev2.dwg, which matches a reference whose target
                                        // number is AB-100.
                                        referenceFromPackage = rev.OutGoingReferences.FirstOrDefault(ir => refNumber.Contains(ir.Reference.TargetDocumentNumber.ToLower()));
                                    }

                                    if (referenceFromPackage != null)
                                    {
                                        // The fallback uses the target revision already linked to
                                        // the package reference.
                                        rref = referenceFromPackage.TargetRevision;
                                    }
                                }

                                // Still unresolved: the reference is flagged with an error naming
                                // its path.
                                if (rref == null)
                                {
                                    sError = reference.ErrorMessage = string.Format(ImportPackageResources.ERR_ReferencedDocumentNotFound, sRefPath);
                                    // Flagging it keeps it out of ReferenceRows below.
                                    reference.HasError = true;
                                }
                            }
                            else
                            {
                                // References the scanner already flagged keep its message.
                                sError = reference.ErrorMessage;
                            }

                            // ID -1 marks a row not yet stored; unresolved references get empty
                            // target numbers.
                            ImportPackageReferenceRow refRow = new ImportPackageReferenceRow()
                            {
                                ID = -1,
                                PackageID = this.PackageID,
                                ReferenceName = reference.Name,
                                ReferenceType = reference.TypeName,
                                SourceDocumentNumber = rev.Document.DocumentNumber,
                                SourceRevisionNumber = rev.Revision.ValueRevisionNumber,
                                TargetDocumentNumber = ((rref == null) ? string.Empty : rref.Document.DocumentNumber),
                                TargetRevisionNumber = ((rref == null) ? string.Empty : rref.Revision.ValueRevisionNumber),
                            };

                            // All rows, including failed ones, go to the package items together
                            // with their errors.
                            refNonMatchingRows.Add(refRow);
                            if (!refsImported && !reference.HasError)
                            {
                                // Only resolved references are saved, and only when the input file
                                // held no reference rows.
                                this.ImportPackageData.ReferenceRows.Add(refRow);
                            }

                            // Kept at the same index as refNonMatchingRows.
                            refErrors.Add(sError);
                        }

                        // Record the references in package items.
                        this.PackageItems.AddReferences(refNonMatchingRows, refErrors, null);
                    }
                }
            }
        }
        catch (PackageImporterException)
        {
            // Importer exceptions pass through unchanged.
            throw;
        }
        catch (TaskCancellationException)
        {
            // Cancellation passes through unchanged.
            throw;
        }
        catch (Exception ex)
        {
            // Scanning service and resolution failures are wrapped with the scan-content message.
            throw new PackageImporterException(ImportSkipped.UnhandledException, $"{ImportPackageResources.ERR_ScanContent} {ex.Message}", ex);
        }
    }

    /// <summary>
    /// Finds the referenced revision within the package.
    /// </summary>
    /// <param name="sMainPath">Path to main document.</param>
    /// <param name="revisionsByPath">Dictionary of import revisions by paths.</param>
    /// <param name="pathOfReferencedPart">Path of referended part</param>
    /// <returns>Revision or null.</returns>
    private static ImportRevision FindRevisionInPackage(string sMainPath, Dictionary<string, ImportRevision> revisionsByPath, string pathOfReferencedPart)
    {
        // An empty reference path never matches.
        if (!string.IsNullOrEmpty(pathOfReferencedPart))
        {
            // Verify path for bad format error.
            try
            {
                // Only checks that the path is well formed; the result is not used.
                Path.GetFullPath(pathOfReferencedPart);
            }
            catch
            {
                // A malformed path is treated as not found rather than an error.
                return null;
            }
            
            // Returns the first revision, in dictionary enumeration order, that matches by any of
            // three tests.
            foreach (KeyValuePair<string, ImportRevision>  pair in revisionsByPath)
            {
                // Test one: the reference path ends with a revision's source path.
                if (pathOfReferencedPart.EndsWith(pair.Key, StringComparison.OrdinalIgnoreCase))
                {
                    return pair.Value;
                }

                // Test two: the path is resolved relative to the main document's folder and
                // upper-cased to compare with the keys. Example: main C:\pkg\A\main.dwg and
                // reference ..\B\x.dwg give C:\PKG\B\X.DWG, matching key B\X.DWG.
                if (Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sMainPath), pathOfReferencedPart)).ToUpper().EndsWith(pair.Key, StringComparison.Ordinal))
                {
                    return pair.Value;
                }

                // We can assume that the part file name is the file name from metadata
                if (pathOfReferencedPart.EndsWith(Path.GetFileName(pair.Key), StringComparison.OrdinalIgnoreCase))
                {
                    // Test three: only the file names need to match, so two revisions with the
                    // same file name in different folders go to whichever comes first.
                    return pair.Value;
                }
            }
        }

        // No test matched for any revision.
        return null;
    }

    /// <summary>
    /// Saves the package details.
    /// </summary>
    private void SavePackageDetails()
    {
        // Reported before the rows are written.
        ReportMessage(ImportPackageResources.PROGRESS_StoringPackageRows);

        // Replaces all stored rows with the current document and reference rows, including rows
        // added during preparation and file scanning.
        this.ImportPackageDao.ReplaceAllImportPackageRevision(this.PackageID, this.ImportPackageData.DocumentRows, this.ImportPackageData.ReferenceRows);
    }

    /// <summary>
    /// Retrieves the content files' root path if possible.
    /// </summary>
    /// <returns>Path or empty string when package cannot resolve references.</returns>
    private string GetContentFilesRootPath()
    {
        // Importer exceptions pass through; others are wrapped with the root-path message.
        try
        {
            // A root path is only needed when references are resolved and the package has content
            // files.
            if (this.Profile.ResolveReferences && HasContentFiles())
            {
                ReportMessage(ImportPackageResources.PROGRESS_DownloadContent);
                // Returns the local folder holding the package content, used for scanning and by
                // each importer.
                return ContentFolder.GetLocalPackageContentFolder(this.Package.ContentFolderOrFile);
            }
        }
        catch (PackageImporterException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new PackageImporterException(ImportSkipped.UnhandledException, string.Format(ImportPackageResources.ERR_GetContentFilesRootPath, ex.Message), ex);
        }

        // An empty path skips file scanning and gives each importer an empty content root.
        return string.Empty;
    }

    /// <summary>
    /// Initializes the rows.
    /// </summary>
    private void InitializeRows()
    {
        // Resets every document row, including rows from a previous scan, before any checks set
        // their actions.
        foreach (ImportPackageDocumentRow row in this.ImportPackageData.DocumentRows)
        {
            // A hybrid sort value of 0 marks the main document; any other number is a hybrid part.
            // A non-numeric value makes int.Parse throw FormatException.
            row.ActionDefault = int.Parse(row.ValueHybridSort) == 0 ? DocumentImportAction.ShouldCreateNew : DocumentImportAction.ShouldAddHybridPart;

            // User choices and performed actions from earlier runs are cleared.
            row.ActionUser = null;
            row.ActionPerformed = null;
            row.ActionFeedback = string.Empty;
            // The skip reason restarts at NoStatus.
            row.ImportSkippedReason = ImportSkipped.NoStatus;

            // Matches are cleared; ProcessDocumentRevision sets them again.
            row.MatchedDocID = string.Empty;
            row.MatchedDocPath = string.Empty;
            row.MatchedFolder = string.Empty;

            // Both content kinds start enabled.
            row.ImportSourceContent = true;
            row.ImportRenditionContent = true;
        }
    }

    /// <summary>
    /// Verify the existence of the files.
    /// </summary>
    /// <param name="revision">A revision from the import package.</param>
    /// <param name="contentFilePaths">Paths of content files in package.</param>
    private void CheckContentFiles(ImportRevision revision, List<string> contentFilePaths)
    {
        try
        {
            // A missing list counts as no files at all.
            if (contentFilePaths == null)
            {
                contentFilePaths = new List<string>();
            }

            // Check source and rendition files
            bool foundSourcePath = false;
            // Either the source file or the rendition file being present is enough.
            bool foundRenditionPath = false;

            if (!string.IsNullOrWhiteSpace(revision.Revision.ValueSourceContentPath))
            {
                // Compared with CompareRelativePaths against every listed path.
                foundSourcePath = contentFilePaths.Any(p => CompareRelativePaths(p, revision.Revision.ValueSourceContentPath));
            }

            if (!string.IsNullOrWhiteSpace(revision.Revision.ValueRenditionContentPath))
            {
                // Rendition paths are checked the same way.
                foundRenditionPath = contentFilePaths.Any(p => CompareRelativePaths(p, revision.Revision.ValueRenditionContentPath));
            }

            // Reused revisions need no content and are exempt.
            if (!foundSourcePath && !foundRenditionPath && (revision.Revision.ActionDefault != DocumentImportAction.ShouldReuse))
            {
                // The reason is set even when the no-content option changes nothing; the action
                // then stays as it was.
                revision.Revision.ImportSkippedReason = ImportSkipped.MissingContent;

                if (this.Profile.NoContentOption == NoContentOption.NotToImport)
                {
                    // NotToImport skips the revision.
                    revision.Revision.ActionDefault = DocumentImportAction.NotToImport;
                }
                else if (this.Profile.NoContentOption == NoContentOption.UseExisting)
                {
                    // UseExisting turns the revision into a reuse, which the loop below passes on
                    // to its hybrid parts.
                    revision.Revision.ActionDefault = DocumentImportAction.ShouldReuse;
                }
            }

            // Hybrid parts follow their revision when it is reused; otherwise each part's own
            // source file is checked.
            foreach (ImportPackageDocumentRow hybridPart in revision.HybridParts)
            {
                // Take the general result if the document is reused.
                if (revision.Revision.ActionDefault == DocumentImportAction.ShouldReuse)
                {
                    // Parts of reused revisions need no content check.
                    hybridPart.ActionDefault = DocumentImportAction.ShouldReuse;
                }
                else
                {
                    bool foundHybridPath = false;
                    if (!string.IsNullOrWhiteSpace(hybridPart.ValueSourceContentPath))
                    {
                        // Only a hybrid part's source path is checked.
                        foundHybridPath = contentFilePaths.Any(p => CompareRelativePaths(p, hybridPart.ValueSourceContentPath));
                    }

                    if (!foundHybridPath)
                    {
                        // A missing hybrid file is flagged; UseExisting does not turn a part alone
                        // into a reuse.
                        hybridPart.ImportSkippedReason = ImportSkipped.MissingContent;

                        if (this.Profile.NoContentOption == NoContentOption.NotToImport)
                        {
                            // Only the NotToImport option changes the part's action.
                            hybridPart.ActionDefault = DocumentImportAction.NotToImport;
                        }
                    }
                }
            }
        }
        catch (PackageImporterException)
        {
            // Importer exceptions pass through unchanged.
            throw;
        }
        catch (Exception ex)
        {
            // Other failures are wrapped with the check-content message.
            throw new PackageImporterException(ImportSkipped.UnhandledException, string.Format(ImportPackageResources.ERR_CheckContentFiles, ex.Message), ex);
        }
    }
}
