/*
 * Finishes a data package job after publishing: it loads the job by name, picks a package creator
 * for the target, zips the content, writes the manifest, transmits the package and records the
 * result on the source package. The source package ends as Sent on success or Failed with the
 * error message. A failure is also rethrown, so the task framework sees it too. A cancellation
 * after the manifest step stops before transmission and leaves the package state untouched.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.Dms.Explorer.DataPackage.Support;
using FenveTor.EnterpriseService.Dms.Explorer.Properties;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Publisher.Services;

namespace FenveTor.EnterpriseService.Dms.Explorer.DataPackage.Tasks
{
    /// <summary>
    /// Runs after a data package job has published every item (SourceAdapter.OnCompleted): makes
    /// the manifest, zips the content and transmits the package, then marks the package Sent, or
    /// Failed with the reason.
    /// </summary>
    [TaskDefinition("ES.BCPackageManager.FinalizePackagesTask", typeof(FinalizeDataPackagesTaskInput))]
    public sealed class FinalizePackagesTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (FinalizeDataPackagesTaskInput)context.InputPayload;
            // The output is attached before any work starts, so a failed or cancelled run still
            // returns a payload, with Succeeded left false.
            var output = new FinalizeDataPackagesTaskOutput { Input = input };
            context.OutputPayload = output;

            var package = new ExplorerDataPackage(input.SourceDms, input.SourcePackageID);
            try
            {
                context.Progress.ReportProgress(0, DmsExplorerResources.PRG_FINALIZEJOB);
                // A missing job becomes a PackageException, which the catch below reports as a
                // Failed package like any other error.
                PublishingConfiguration job = PersistanceHelper.GetDao<DbPublishDao>().GetByName(input.JobName, false);
                if (job == null)
                    throw new PackageException("Job not found " + input.JobName);

                PackageCreator creator = CreatePackageCreator(job, package, input.TargetDms);

                context.Progress.ReportProgress(20, DmsExplorerResources.PRG_COMPRESSINGPACKAGE);
                // Archives must be made first: CreateUpdatedManifestFile lists ArchivePaths in the
                // manifest, so swapping these calls would write a manifest with no content
                // archives.
                creator.CreateArchives();
                creator.CreatePackage(input.UseExcelManifest);
                // Cancellation is checked only here, so zipping and the manifest always run to
                // completion; returning now leaves the package state unchanged and nothing sent.
                if (CancellationPending)
                {
                    context.Progress.ReportMessage(DmsExplorerResources.PRG_CANCELPACKAGE);
                    return;
                }

                context.Progress.ReportProgress(60, DmsExplorerResources.PRG_TRANSMITTINGPACKAGE);
                var sent = creator.TransmitPackage();
                context.Progress.ReportProgress(100, DmsExplorerResources.PRG_COMPLETEDPACKAGE);

                // The state message lists every place TransmitPackage returned, joined with "; ",
                // or the local paths when the job has no destination.
                Explorer.Support.Utils.UpdatePackageStateWithEvents(input.SourceDms.Name, input.SourcePackageID, StaticCollectionStatus.Sent,
                    input.RequestedByUserID, DmsExplorerResources.PRG_COMPLETEDPACKAGE + " " + string.Join("; ", sent));
                output.Succeeded = true;
            }
            catch (Exception ex)
            {
                WriteErrorToEvenLog(ex);
                Explorer.Support.Utils.UpdatePackageStateWithEvents(input.SourceDms.Name, input.SourcePackageID, StaticCollectionStatus.Failed,
                    input.RequestedByUserID, string.Format(DmsExplorerResources.ERR_PACKAGEFAILED, ex.Message));
                // A bare throw keeps the original stack trace for the task framework after the
                // package has been marked Failed.
                throw;
            }
        }

        /// <summary>A collaboration-service target gets its own creator; every other target the default one.</summary>
        internal static PackageCreator CreatePackageCreator(PublishingConfiguration job, ExplorerDataPackage package, DmsSpecification targetDms)
        {
            // Initialize runs before the creator is returned, so ExecuteCore can call
            // CreateArchives on it at once.
            if (targetDms is Meridian360Specification tenancy)
            {
                var creator = new Meridian360PackageCreator(tenancy, job, package, targetDms);
                creator.Initialize();
                return creator;
            }
            return new DefaultPackageCreator(job, package, targetDms);
        }
    }
}
