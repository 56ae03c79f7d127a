/*
 * Sends a document package out through the publishing queue to a file-system or Meridian360
 * target, as a scheduled task that blocks until the queued work finishes. ExecuteCore loads the
 * requesting user, the package and the publishing job named by the package. For packages whose
 * ProjectID is above 1, it first runs Meridian-to-repository synchronization jobs and rewrites the
 * package's foreign-area entries. FindSynchronizationConfig looks up each synchronization job, and
 * RunSynchronizationJob queues and polls it before the next step starts. The final publish is
 * queued with a pipe-separated package marker and polled once a second, with progress forwarded to
 * the task context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using System.IO;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using System.Threading;
using FenveTor.EnterpriseService.Dms.Explorer.Properties;
using FenveTor.MeridianProxy.Metadata;
using FenveTor.EnterpriseService.ServerUtility.Security;
using System.Net;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using CollectionModel = FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Dms.Explorer.Support;
using FenveTor.Supports;
using FenveTor.Explorer.Common.BusinessObjects;
using WcfServiceCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.Dms.Explorer.DataPackage.Tasks
{
    /// <summary>
    /// Tarefa agendável para enviar um pacote de documentos pela fila de publicação.
    /// </summary>
    [FenveTor.EnterpriseService.TaskManagement.Tasks.TaskDefinitionAttribute("ES.BCPackageManager.SentOutPackageTask", typeof(SentOutPackageTaskInput))]
    public sealed class SentOutPackageTask : FenveTor.EnterpriseService.TaskManagement.Tasks.TaskBase
    {
        /// <summary>
        /// Holds the name of a matched synchronization job and the first source and target systems
        /// taken from it, which are what ProcessQueue needs to start that job.
        /// </summary>
        private class SynchronizeConfig
        {
            public string Name { get; set; }

            public DmsSpecification SourceDMS { get; set; }

            public DmsSpecification TargetDMS { get; set; }
        }

        #region " Private "

        private static string AlternateMeridianRepositoryName(string sourceName)
        {
            var split = sourceName.Split('@');
            if (split == null) return sourceName;
            if (split.Length != 2) return sourceName;

            var ip = split[1].Split(new char[] { '.' });
            if (ip.Length > 1)
                split[1] = ip[0];
            else
                split[1] = Dns.GetHostEntry(ip[0]).HostName;


            return string.Join("@", split);
        }

        /// <summary>
        /// Keeps only Synchronize jobs that copy from a Meridian source into a Repository target.
        /// Some target system must have the repository's name and some source system the vault's
        /// name, both compared without regard to case.
        /// </summary>
        private static IList<PublishingConfiguration> AppropriateSyncConfigurations(IList<PublishingConfiguration> allConfigs, string repositoryName, string vaultToSyncName)
        {
            return allConfigs.Where(j => (j.Behavior == PublishBehavior.Synchronize
                     && j.TargetDmsCategory == DmsCategory.Repository && j.SourceDmsCategory == DmsCategory.Meridian))
                 .Where(jb => jb.TargetSystems.Any(t => t.Name.Equals(repositoryName, StringComparison.OrdinalIgnoreCase)))
                 .Where(jb => jb.SourceSystems.Any(s => s.Name.Equals(vaultToSyncName, StringComparison.OrdinalIgnoreCase))).ToList();
        }

        /// <summary>
        /// Reads every publishing configuration once and reuses that list for the retry with the
        /// alternate vault name, which runs only when the exact name matches nothing. The first
        /// matching job wins, and its first source and first target systems are returned, not
        /// necessarily the entries whose names matched. A missing job or a job without source or
        /// target systems falls through the null-conditional chain to one exception naming the
        /// vault and repository.
        /// </summary>
        private static SynchronizeConfig FindSynchronizationConfig(DbPublishDao pubDao, string repositoryName, string vaultToSyncName)
        {
            var allConfigs = pubDao.GetAll(false);
            IList<PublishingConfiguration> appropriateConfigs = AppropriateSyncConfigurations(allConfigs, repositoryName, vaultToSyncName);

            if (appropriateConfigs.Count <= 0)
            {
                var altVaultToSyncName = AlternateMeridianRepositoryName(vaultToSyncName);
                appropriateConfigs = AppropriateSyncConfigurations(allConfigs, repositoryName, altVaultToSyncName);
            }

            PublishingConfiguration pubConfig = appropriateConfigs.FirstOrDefault();
            DmsSpecification sourceDMS = pubConfig?.SourceSystems?.FirstOrDefault();
            DmsSpecification targetDMS = pubConfig?.TargetSystems?.FirstOrDefault();
            if (sourceDMS == null || targetDMS == null)
                throw new Exception($"No job found to synchronize the Meridian repository '{vaultToSyncName}' to BC Explorer repository '{repositoryName}'.");
            return new SynchronizeConfig() 
            {
                Name = pubConfig.Name,
                SourceDMS = sourceDMS,
                TargetDMS = targetDMS
            };
        }

        /// <summary>
        /// Queues the matched synchronization job and blocks the calling task until the queue
        /// reports it completed, so the vault has been synchronized when this returns; any final
        /// status other than Succeeded throws.
        /// </summary>
        private static void RunSynchronizationJob(FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext context, DbPublishDao pubDao,
            string repositoryName, string vaultToSyncName, string userName)
        {
            SynchronizeConfig synch = FindSynchronizationConfig(pubDao, repositoryName, vaultToSyncName);

            var service = WcfServiceCatalog.Wcf.Catalog.GetService<IPublishingQueueService>();
            // The job runs under the given user name; the returned token is what each later status
            // query is keyed by.
            TaskToken token = service.ProcessQueue(synch.Name, synch.SourceDMS, synch.TargetDMS, userName, null, true, null);

            IConfigurationService cfgservice = WcfServiceCatalog.Wcf.Catalog.GetService<IConfigurationService>();
            TaskProgressInfo info = cfgservice.GetTaskNotification(token);

            while (!info.Status.IsCompleted())
            {
                // Waits about one second between polls; the progress reported comes from the
                // previous notification, and the newest one is fetched after it.
                Thread.CurrentThread.Join(1000);
                context.Progress.ReportProgress(info.Tc, info.Pc, info.Fc, info.Msg);
                info = cfgservice.GetTaskNotification(token);
            }
            if (info.Status != TaskExecutionStatus.Succeeded)
                throw new Exception($"Job '{synch.Name}' failed or aborted");
        }

        #endregion

        /// <summary>
        /// A implementação da tarefa consiste em chamar o serviço de publicação por filesystem.
        /// Utilizando-se a fila de publicação. A tarefa espera o final do processamento.
        /// </summary>
        /// <param name="context">Contexto atual de execução da tarefa</param>
        protected override void ExecuteCore(FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext context)
        {
            // The payload must be a SentOutPackageTaskInput; any other type makes the cast throw
            // before anything is changed.
            SentOutPackageTaskInput input = (SentOutPackageTaskInput)context.InputPayload;
            string repositoryName = input.RepositoryName;
            int packageID = input.PackageID;
            string description = input.Description;
            int requestedByUserID = input.RequestedByUserID;

            // A zero or negative requester ID means none was given, so the current execution
            // context's user is used; this resolved ID is also the one recorded on the package
            // state change further down.
            if (requestedByUserID <= 0)
            {
                requestedByUserID = BCExecutionContext.Current.User.BCID;
            }
            EnterpriseUser user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(requestedByUserID);
            CollectionModel.StaticCollection srcpackage = ExplorerServerHelper.CollectionsService.GetPackage(repositoryName, packageID);

            // A missing package stops the task before any job lookup or synchronization.
            if (srcpackage == null)
            {
                throw new Exception("Package not found " + packageID.ToString());
            }

            var pubDao = PersistanceHelper.GetDao<DbPublishDao>();

            // The package names the publishing job that delivers it; the project-copy settings and
            // the final source and target systems all come from this job.
            PublishingConfiguration job = pubDao.GetByName(srcpackage.JobName, false);
            if (job == null)
            {
                throw new Exception("Job not found " + srcpackage.JobName);
            }

            // Only packages with a ProjectID above 1 go through synchronization and
            // foreign-document handling; others go straight to publishing.
            if (srcpackage.ProjectID > 1)
            {
                // Requests only the GlobalID property per document entry, which is all the vault
                // lookup and the foreign-document list need.
                List<CollectionModel.StaticCollectionEntry> entries = ExplorerServerHelper.CollectionsService.GetPackageDocumentEntries(repositoryName, packageID,
                    new List<string>() { CollectionModel.SystemProperty.GlobalID.ToString() });
                List<string> documentIDs = entries.Select(pd => pd.Item.GetPropertyValueString(CollectionModel.SystemProperty.GlobalID)).ToList();

                string syncConfigVaultName = null;
                // Utils picks the vault to synchronize from the package's documents; the out value
                // is the vault name used to check for a synchronization job, which may differ from
                // the returned one.
                string vaultToSyncName = Utils.GetVaultToSyncName(repositoryName, srcpackage, documentIDs, user, out syncConfigVaultName);
                // Called only to fail early: with no synchronization job for the vault, it throws
                // before any project copies are made or package entries rewritten.
                FindSynchronizationConfig(pubDao, repositoryName, syncConfigVaultName);

                // Foreign entries are documents whose AreaID, parsed as an integer, differs from
                // the package's ProjectID; e.g. with ProjectID 12, an entry in area 7 is foreign
                // and one in area 12 is not. A non-numeric AreaID throws here.
                List<CollectionModel.StaticCollectionEntry> foreignEntries = entries.Where(ce => int.Parse(ce.Item.AreaID) != srcpackage.ProjectID).ToList();
                List<string> foreignDocumentIDs = foreignEntries.Select(ce => ce.Item.GetPropertyValueString(CollectionModel.SystemProperty.GlobalID)).ToList();

                if (foreignDocumentIDs.Count > 0)
                {
                    // When the job asks for project copies, foreign documents are copied into the
                    // project. The vault holding the copies is synchronized at once, so the copies
                    // reach the repository before the package entries are touched.
                    if (job.JobExportToProjectSettings.CreateProjectCopy)
                    {
                        context.Progress.ReportProgress(0, "Creating Project Copies...");
                        string projectCopyVaultName = Utils.CreateProjectCopies(repositoryName, srcpackage, foreignDocumentIDs, user);
                        context.Progress.ReportProgress(100, "Project Copies created");
                        RunSynchronizationJob(context, pubDao, repositoryName, projectCopyVaultName, user.Name);

                        // If the copies sit in the same vault that would be synchronized anyway,
                        // clearing the name keeps that vault from being synchronized a second time
                        // below.
                        if (string.Compare(projectCopyVaultName, vaultToSyncName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            vaultToSyncName = null;
                        }

                        // Removing and re-adding the same revision IDs refreshes the foreign
                        // entries in the package. Their issue reasons are joined with ';' in the
                        // same order as revisionIDs, e.g. 'A' and 'B' give 'A;B', so each position
                        // lines up with its revision.
                        if (job.JobExportToProjectSettings.CurrentProjectCopy)
                        {
                            List<int> revisionIDs = foreignEntries.Select(ce => int.Parse(ce.Item.RevisionID)).ToList();
                            string[] issueReasons = foreignEntries.Select(doc => doc.Options.IssueReason).ToArray();
                            string issueReasonList = string.Join(";", issueReasons);
                            ExplorerServerHelper.CollectionsService.RemoveFromCollectionByRevisionID(repositoryName, packageID, BusinessObjectCategory.Document, revisionIDs);
                            List<int> addedIDs = null;
                            ExplorerServerHelper.CollectionsService.AddToCollectionByRevisionID(repositoryName, packageID, BusinessObjectCategory.Document, revisionIDs, false, issueReasonList, out addedIDs);
                        }
                    }
                    else
                    {
                        // Without project copies, foreign documents stay in the package but are
                        // removed and re-added with every issue reason set to 'For Information'.
                        List<int> revisionIDs = foreignEntries.Select(ce => int.Parse(ce.Item.RevisionID)).ToList();
                        ExplorerServerHelper.CollectionsService.RemoveFromCollectionByRevisionID(repositoryName, packageID, BusinessObjectCategory.Document, revisionIDs);
                        List<int> addedIDs = null;
                        // The lambda assigns the reason to each entry's options and returns it;
                        // ToArray forces that to run, so three foreign entries yield 'For
                        // Information;For Information;For Information'.
                        string[] issueReasons = foreignEntries.Select(doc => doc.Options.IssueReason = "For Information").ToArray();
                        string issueReasonList = string.Join(";", issueReasons);
                        ExplorerServerHelper.CollectionsService.AddToCollectionByRevisionID(repositoryName, packageID, BusinessObjectCategory.Document, revisionIDs, false, issueReasonList, out addedIDs);
                    }
                }

                // The package's own vault is synchronized last, unless the project-copy step
                // already handled it.
                if (!string.IsNullOrWhiteSpace(vaultToSyncName))
                {
                    RunSynchronizationJob(context, pubDao, repositoryName, vaultToSyncName, user.Name);
                }
            }

            // The job must list this repository as a Repository-category source, otherwise it
            // cannot publish this package.
            DmsSpecification sourceRep = job.SourceSystems.FirstOrDefault(p => p.Name.Equals(repositoryName, StringComparison.OrdinalIgnoreCase) && p.Category == DmsCategory.Repository);
            if (sourceRep == null)
            {
                throw new Exception(string.Format("Job {0} can not publish from {1}", srcpackage.JobName, repositoryName));
            }
            // The job's first FileSystem or Meridian360 target becomes the destination; other
            // target kinds are ignored.
            DmsSpecification targetRepFileSys = job.TargetSystems.FirstOrDefault(p => p.Category == DmsCategory.FileSystem || p.Category == DmsCategory.Meridian360);

            if (sourceRep == null || targetRepFileSys == null)
            {
                throw new Exception(string.Format("Job {0} can not publish to FileSystem or Meridian360", srcpackage.JobName));
            }

            // The package is marked InProcess, with an event naming the job, before the publish is
            // queued.
            Utils.UpdatePackageStateWithEvents(repositoryName, packageID, StaticCollectionStatus.InProcess, requestedByUserID, string.Format(DmsExplorerResources.PRG_STARTPACKAGEJOB, srcpackage.JobName));

            string packageName = srcpackage.Name;
            // Replaces each character the current platform disallows in file names with '_' before
            // the name goes into the publish marker, e.g. on Windows 'Issue A/B: 01' becomes
            // 'Issue A_B_ 01'.
            Path.GetInvalidFileNameChars().ToList().ForEach(c => packageName = packageName.Replace(c, '_'));

            var service = WcfServiceCatalog.Wcf.Catalog.GetService<IPublishingQueueService>();
            // The fifth argument marks this as a package publish. It joins the marker, repository
            // name, package ID and sanitized name with '|', e.g. '_PACKAGE_|Repo|42|Issue A_B_
            // 01', and the description is passed alongside it.
            TaskToken token = service.ProcessQueue(job.Name, sourceRep, targetRepFileSys, user.Name,
                string.Join("|", new string[] { "_PACKAGE_", sourceRep.Name, srcpackage.ID.ToString(), packageName }), true, description);

            IConfigurationService cfgservice = WcfServiceCatalog.Wcf.Catalog.GetService<IConfigurationService>();
            TaskProgressInfo info = cfgservice.GetTaskNotification(token);

            // Polls once a second until the queue reports completion, so the task stays running
            // for as long as the publish does, forwarding each notification's counters and message
            // as progress.
            while (!info.Status.IsCompleted())
            {
                Thread.CurrentThread.Join(1000);
                context.Progress.ReportProgress(info.Tc, info.Pc, info.Fc, info.Msg);
                info = cfgservice.GetTaskNotification(token);
            }
        }
    }

    #region " Input - Class "

    /// <summary>
    /// Classe de Input para <see cref="SentOutPackageTask"/>
    /// </summary>
    [Serializable]
    public class SentOutPackageTaskInput : TaskInputBase
    {
        /// <summary>
        /// Repositorio associativo do pacote.
        /// </summary>
        public string RepositoryName { get; set; }

        /// <summary>
        /// Identificador do pacote.
        /// </summary>
        public int PackageID { get; set; }
    }

    #endregion
}
