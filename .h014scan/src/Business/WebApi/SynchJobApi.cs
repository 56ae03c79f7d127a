using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.EnterpriseService.TaskManagement;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.LocalDtos.Publisher;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
    public class SynchJobApi : JsonServiceBase
    {
        [JsonMethod("UPDATE_BASE_LINE", EnterprisePermission.ReadWrite, EnterprisePermission.Configuration)]
        public object UpdateBaseLine(string JOBNAME, MeridianSpecification SOURCESPEC, ExplorerSpecification TARGETSPEC, string baseLine, long baseLineTicks)
        {
            var baseLineDate = default(DateTime?);

            if (baseLineTicks > 0)
            {
                // Ticks take precedence over the text date and are read as UTC. When neither is
                // given, a null baseline is sent.
                baseLineDate = new DateTime(baseLineTicks, DateTimeKind.Utc);
            }
            else if (!string.IsNullOrWhiteSpace(baseLine))
            {
                // The text is parsed with the current thread culture, so the same string can give
                // different dates for different cultures. Text that cannot be parsed throws
                // FormatException.
                var convertedDate = Convert.ToDateTime(baseLine, Thread.CurrentThread.CurrentCulture);
                // The time of day is dropped and the date is treated as local midnight before
                // converting to UTC. In a zone two hours ahead of UTC, local midnight becomes
                // 22:00 UTC on the previous day.
                var startOfDay = new DateTime(convertedDate.Year, convertedDate.Month, convertedDate.Day, 0, 0, 0, DateTimeKind.Local);

                baseLineDate = startOfDay.ToUniversalTime();
            }

            var CurrentUser = SecurityUtils.User;
            // With no current user, the baseline is recorded with a null name.
            var lastSetBaselineBy = CurrentUser?.Name;

            using (var publishList = TaskExecution.GetClusterService< IPublishingQueueService >(GetTargetClusterName(JOBNAME), GetLocalService()))
            {
                publishList.Client.SetJobBaseline(JOBNAME, SOURCESPEC, TARGETSPEC, baseLineDate, lastSetBaselineBy);

                return new { success = true };
            }
        }

        [JsonMethod("LOAD_MERIDIAN_COLLECTION_COUNT")]
        public object LoadSharedCollectionCount(DmsAgileSpec MERIDIAN, string COLLECTION_NAME)
        {
            using (var meridianConfigList = ProxyFacade.GetBCMeridianConfigClientContract())
            {
                var objMeridian = DmsAgileSpec.ToWhiteBox(MERIDIAN) as MeridianSpecification;
                var collectionCount = meridianConfigList.Client.GetSharedDynamicCollectionDocumentCount(objMeridian, COLLECTION_NAME);
                return new { collectionCount, success = true };
            }
        }

        [JsonMethod("LOAD_EXPLORER_SYNCDETAILS_FORVAULT", EnterprisePermission.ReadWrite, EnterprisePermission.Configuration)]
        public object LoadExplorerSyncDetailsForVault(string repositoryName)
        {
            Collection<PublishingConfiguration> publishingConfigurations = null;
            PublishingConfiguration MasterJob = null;
            var jobs = new Collection<object>();
            DmsSpecification objMeridian = null;
            string masterview = string.Empty;

            using (var publishList = ProxyFacade.GetPublishClientContract())
            {
                // The first query treats the repository as a source. The second swaps the
                // categories so the repository is the target; the first Incremental job found is
                // taken as the master.
                publishingConfigurations = publishList.Client.GetConfigurationsBySystemType(DmsCategory.ExportOnly, DmsCategory.ImportOnly, repositoryName, string.Empty);
                MasterJob = publishList.Client.GetConfigurationsBySystemType(DmsCategory.ImportOnly, DmsCategory.ExportOnly, string.Empty, repositoryName).FirstOrDefault(p => p.Behavior == PublishBehavior.Incremental);
            }

            // The vault-level fields are filled only when the master job has exactly one source.
            // Otherwise they stay null and empty.
            if (MasterJob != null && MasterJob.SourceSystems.Count == 1)
            {
                objMeridian = MasterJob.SourceSystems[0];
                masterview = MasterJob.IncrementalPublishingSettings.SelectMasterViewID;
            }
            if (publishingConfigurations != null)
            {
                foreach (var publishJob in publishingConfigurations)
                {
                    if (publishJob.IsActive)
                    {
                        if (publishJob.Behavior == PublishBehavior.Export || publishJob.Behavior == PublishBehavior.Incremental)
                        {
                            // Only the source whose name matches the repository, ignoring case, is
                            // reported. A job with no match gets no entry.
                            var meridianSpec = publishJob.SourceSystems.FirstOrDefault(p => p.Name.Equals(repositoryName, StringComparison.OrdinalIgnoreCase)) as MeridianSpecification;
                            // Jobs without exactly one Explorer target get a null destination and
                            // so no entry.
                            var destination = publishJob.TargetSystems.Count == 1 ? publishJob.TargetSystems[0] as ExplorerSpecification : null;
                            var job = GetJobDetails(destination, publishJob, meridianSpec);
                            if (job != null)
                            {
                                jobs.Add(job);
                            }
                        }
                    }
                }
            }
            return new
            {
                meridian = objMeridian,
                masterview,
                totalPublishesCount = publishingConfigurations == null ? 0 : publishingConfigurations.Count,
                jobs
            };
        }

        [JsonMethod("LOAD_EXPLORER_SYNCDETAILS_REPOSITORY", EnterprisePermission.ReadWrite, EnterprisePermission.Configuration)]
        public object LoadExplorerSyncDetailsForRepository(string repositoryName)
        {
            Collection<PublishingConfiguration> publishingConfigurations = null;
            var jobs = new Collection<object>();

            using (var publishList = ProxyFacade.GetPublishClientContract())
            {
                // The repository is passed as the target here, and one entry is produced per
                // source system.
                publishingConfigurations = publishList.Client.GetConfigurationsBySystemType(
                    DmsCategory.ExportOnly, DmsCategory.ImportOnly, string.Empty, repositoryName);
            }
            if (publishingConfigurations != null)
            {
                foreach (var publishJob in publishingConfigurations)
                {
                    if (publishJob.IsActive)
                    {
                        if (publishJob.Behavior == PublishBehavior.Export || publishJob.Behavior == PublishBehavior.Incremental)
                        {
                            var destination = publishJob.TargetSystems.Count == 1 ? publishJob.TargetSystems[0] as ExplorerSpecification : null;
                            foreach (var item in publishJob.SourceSystems)
                            {
                                var job = GetJobDetails(destination, publishJob, item as MeridianSpecification);
                                if (job != null)
                                {
                                    jobs.Add(job);
                                }
                            }
                        }
                    }
                }
            }
            return new { totalPublishesCount = publishingConfigurations == null ? 0 : publishingConfigurations.Count, jobs };
        }

        /// <summary>
        /// Returns null when any input is missing, so callers only add non-null results. A failed
        /// status call still yields an entry, with success false, zero counts, null dates,
        /// allDataImported true and a null masterView.
        /// </summary>
        private static object GetJobDetails(ExplorerSpecification target, PublishingConfiguration job, MeridianSpecification source)
        {
            var lastSynchronized = default(DateTime?);
            var success = false;
            DmsSpecification masterView = null;
            var numberOfItemsInScope = 0;
            var numberOfPendingItems = 0;
            var numberOfRetryItems = 0;
            var importPendingFileCount = 0;
            var allDataImported = true;
            var importCompletedUntil = default(DateTime?);
            var importCompletedUntilTicks = (long)0;
            var importInProgress = (long)0;
            if (job == null)
            {
                return null;
            }
            if (target == null)
            {
                return null;
            }

            if (source == null)
            {
                return null;
            }

            try
            {
                using (var publishList = TaskExecution.GetClusterService< IPublishingQueueService >(job.TargetClusterName, GetLocalService()))
                {
                    var synchronizationDetail = publishList.Client.GetSynchronizationStatus(job.Name, source);
                    lastSynchronized = synchronizationDetail.LastSynchronized;
                    numberOfItemsInScope = synchronizationDetail.NumberOfItemsInScope;
                    numberOfPendingItems = synchronizationDetail.NumberOfPendingItems;
                    numberOfRetryItems = synchronizationDetail.NumberOfRetryItems;
                    // A value of zero or less leaves the baseline date null and the ticks at 0.
                    if (synchronizationDetail.ImportCompletedUntil > 0)
                    {
                        importCompletedUntilTicks = synchronizationDetail.ImportCompletedUntil;
                        importCompletedUntil = new DateTime(synchronizationDetail.ImportCompletedUntil, DateTimeKind.Utc);
                    }
                    importInProgress = synchronizationDetail.ImportInProgress;
                    importPendingFileCount = synchronizationDetail.ImportPendingFileCount;
                    allDataImported = synchronizationDetail.AllDataImported;
                    success = true;
                    // The target is reported only after the status call succeeded.
                    masterView = target;
                }
            }
            catch (Exception)
            {
                success = false;
            }

            return new
            {
                jobLabel = job.DisplayName,
                jobId = job.Name,
                job = PublishJobApi.ConvertToClientDto(job, false),
                success,
                masterView,
                source,
                lastSynchronized = lastSynchronized.ConvertToLocalTime(),
                field = job.IncrementalPublishingSettings.DocumentCollectionName,
                items = numberOfItemsInScope,
                pending = numberOfPendingItems,
                fail = numberOfRetryItems,
                baselineDate = importCompletedUntil.ConvertToLocalTime(),
                baselineTicks = importCompletedUntilTicks,
                activeId = importInProgress,
                importPendingFileCount,
                allDataImported
            };
        }

        [JsonMethod("LOAD_EXPLORER_SYNCDETAILS_FORJOB", EnterprisePermission.ReadWrite, EnterprisePermission.Configuration)]
        public object LoadExplorerSyncDetailsForJob(string jobName)
        {
            PublishingConfiguration publishJob = null;
            var jobs = new Collection<object>();
            using (var publishList = ProxyFacade.GetPublishClientContract())
            {
                publishJob = publishList.Client.GetPublishingConfigurationByName(
                    jobName, null, null, true);
            }
            if (publishJob != null)
            {
                if (publishJob.IsActive)
                {
                    // Only Export jobs are reported here, while the repository and vault loaders
                    // also accept Incremental jobs.
                    if (publishJob.Behavior == PublishBehavior.Export)
                    {
                        if (publishJob.SourceSystems?.Count > 0)
                        {
                            // A job is reported only when it has exactly one target.
                            if (publishJob.TargetSystems.Count == 1)
                            {
                                foreach (var item in publishJob.SourceSystems)
                                {
                                    var job = GetJobDetails(publishJob.TargetSystems[0] as ExplorerSpecification, publishJob, item as MeridianSpecification);
                                    if (job != null)
                                    {
                                        jobs.Add(job);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return new { jobs };
        }

        [JsonMethod("LOAD_JOB_PENDING_ITEMS", EnterprisePermission.ReadWrite, EnterprisePermission.Configuration)]
        public object LoadJobPendingItems(string jobName, MeridianSpecification source, ExplorerSpecification target, int start, int limit)
        {
            // The empty list is what the failure response returns, because the assignment inside
            // the try does not happen when the call throws.
            var pendingDocuments = new System.Collections.Generic.List<IncrementalPublishingItem>();
            var totalCount = 0;
            try
            {
                using (var publishList = TaskExecution.GetClusterService< IPublishingQueueService >(GetTargetClusterName(jobName), GetLocalService()))
                {
                    pendingDocuments = publishList.Client.GetPendingDocuments(jobName, source, target, start, limit, out totalCount);
                }
            }
            catch
            {
                return new
                {
                    success = false,
                    data = pendingDocuments,
                    totalCount
                };
            }
            return new
            {
                success = true,
                data = pendingDocuments,
                totalCount
            };
        }

        [JsonMethod("REMOVE_ALL_JOB_PENDING_ITEMS", EnterprisePermission.ReadWrite, EnterprisePermission.Configuration)]
        public void RemoveAllJobPendingItems(string jobName, MeridianSpecification source, ExplorerSpecification target)
        {
            using (var publishList = TaskExecution.GetClusterService< IPublishingQueueService >(GetTargetClusterName(jobName), GetLocalService()))
            {
                var CurrentUser = SecurityUtils.User;
                var removedBy = CurrentUser?.Name;
                // A null list is passed to remove every pending item of the job.
                publishList.Client.RemovePendingDocuments(jobName, source, target, null, removedBy);
            }
        }

        [JsonMethod("REMOVE_JOB_PENDING_ITEMS", EnterprisePermission.ReadWrite, EnterprisePermission.Configuration)]
        public void RemoveJobPendingItems(string jobName, MeridianSpecification source, ExplorerSpecification target, string[] items)
        {
            using (var publishList = TaskExecution.GetClusterService< IPublishingQueueService >(GetTargetClusterName(jobName), GetLocalService()))
            {
                var CurrentUser = SecurityUtils.User;
                var removedBy = CurrentUser?.Name;
                // items must be non-null, because ToList throws ArgumentNullException on null.
                publishList.Client.RemovePendingDocuments(jobName, source, target, items.ToList(), removedBy);
            }
        }

        /// <summary>
        /// This opens its own publish client for each call. It returns null when no configuration
        /// has this name.
        /// </summary>
        private string GetTargetClusterName(string jobName)
        {
            using (var publishList = ProxyFacade.GetPublishClientContract())
            {
                return publishList.Client.GetPublishingConfigurationByName(jobName, null, null, true)?.TargetClusterName;
            }
        }

        /// <summary>
        /// Returns a factory rather than a client, so nothing is opened here. Each invocation
        /// creates a new client.
        /// </summary>
        private static Func< ServiceClientWrapper< IPublishingQueueService > > GetLocalService()
        {
            return () => ProxyFacade.GetServiceClientContract< IPublishingQueueService >(20);
        }
    }
}
