using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;

namespace FenveTor.EnterpriseService.Services.Publishing
{
    /// <summary>
    /// The publish-job configurations of the configuration database (DbPublishDao), with
    /// the rendering configurations they name (DbRenderingConfigDao) for export and import.
    /// </summary>
    [BCProtectedServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, IncludeExceptionDetailInFaults = false)]
    public sealed class PublishingConfigurationService : EnterpriseServiceBase, IPublishingConfigurationService
    {
        public void SaveConfiguration(PublishingConfiguration configuration, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public Collection<PublishingConfiguration> GetConfigurations(bool deepLoad = false)
        {
            return new Collection<PublishingConfiguration>(PersistanceHelper.GetDao<DbPublishDao>().GetAll(deepLoad));
        }

        /// <summary>
        /// The stored job of the name (null when there is none); the working systems a caller
        /// passes are the ones it runs the job with, the stored job keeps its own.
        /// </summary>
        public PublishingConfiguration GetPublishingConfigurationByName(string name, DmsSpecification workingSource = null, DmsSpecification workingTarget = null, bool deepLoad = true)
        {
            return PersistanceHelper.GetDao<DbPublishDao>().GetByName(name, deepLoad);
        }

        /// <summary>
        /// The job's behaviour, with its first source and target systems as the defaults.
        /// </summary>
        public PublishBehavior GetPublishingConfigurationDefaults(string name, out DmsSpecification defaultSourceSystem, out DmsSpecification defaultTargetSystem)
        {
            var configuration = PersistanceHelper.GetDao<DbPublishDao>().GetByName(name, false);
            if (configuration == null)
                throw new ArgumentException(string.Format("The publishing job '{0}' does not exist.", name), "name");

            defaultSourceSystem = configuration.SourceSystems.FirstOrDefault();
            defaultTargetSystem = configuration.TargetSystems.FirstOrDefault();
            return configuration.Behavior;
        }

        /// <summary>
        /// The jobs from and to the given kinds of system; a null category or an empty name
        /// does not filter, a name matches a system of the job without regard to case.
        /// </summary>
        public Collection<PublishingConfiguration> GetConfigurationsBySystemType(DmsCategory? sourceSystemType, DmsCategory? targetSystemType, string sourceName, string targetName)
        {
            var jobs = PersistanceHelper.GetDao<DbPublishDao>().GetAll(false).Where(job =>
                (!sourceSystemType.HasValue || job.SourceDmsCategory == sourceSystemType.Value) &&
                (!targetSystemType.HasValue || job.TargetDmsCategory == targetSystemType.Value) &&
                HasSystem(job.SourceSystems, sourceName) &&
                HasSystem(job.TargetSystems, targetName));
            return new Collection<PublishingConfiguration>(jobs.ToList());
        }

        /// <summary>
        /// The named jobs with the rendering configurations they use.
        /// </summary>
        public JobBundle ExportJobs(List<string> jobCodes)
        {
            var publishDao = PersistanceHelper.GetDao<DbPublishDao>();
            var renderingDao = PersistanceHelper.GetDao<DbRenderingConfigDao>();
            var bundle = new JobBundle();
            foreach (string code in jobCodes ?? new List<string>())
            {
                var job = publishDao.GetByName(code, true);
                if (job == null)
                    continue;
                bundle.PublishingConfigurations.Add(job);
                foreach (string renderingName in job.RenderingConfigurationNames)
                {
                    if (bundle.RenderingConfigurations.Any(r => string.Equals(r.Name, renderingName, StringComparison.OrdinalIgnoreCase)))
                        continue;
                    var rendering = renderingDao.GetByName(renderingName);
                    if (rendering != null)
                        bundle.RenderingConfigurations.Add(rendering);
                }
            }
            return bundle;
        }

        /// <summary>
        /// Saves the jobs of the bundle (and its rendering configurations when asked); a job or
        /// rendering configuration whose name is stored already is replaced only when asked.
        /// </summary>
        public void ImportJobs(JobBundle bundle, int requestedByUserID, bool includeRendtions = true, bool updateExisting = false)
        {
            if (bundle == null)
                throw new ArgumentNullException("bundle");

            if (includeRendtions)
            {
                var renderingDao = PersistanceHelper.GetDao<DbRenderingConfigDao>();
                foreach (var rendering in bundle.RenderingConfigurations)
                {
                    if (updateExisting || renderingDao.GetId(rendering.Name) == null)
                        renderingDao.Save(rendering);
                }
            }

            var publishDao = PersistanceHelper.GetDao<DbPublishDao>();
            foreach (var job in bundle.PublishingConfigurations)
            {
                if (updateExisting || publishDao.GetByName(job.Name) == null)
                    publishDao.Save(job);
            }
        }

        /// <summary>
        /// The publishing options stored on this server (kept with AppConfigManager), the
        /// contract's defaults when none are stored.
        /// </summary>
        public PublishingCapability GetPublishCapability()
        {
            return AppConfigManager.GetConfigurationOrDefault<PublishingCapability>();
        }

        public void RemovePublishingConfigurationByName(string name, PendingItemRemoveKind removeType, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public void ChangeStatusPublishingConfigurationByName(string name, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public PublishingConfiguration NewPublishJob(string name, PublishBehavior behavior, List<DmsSpecification> sources, List<DmsSpecification> targets)
        {
            throw new NotSupportedException();
        }

        public PublishingConfiguration GetMasterImportJob(MeridianSpecification meridianSpec)
        {
            throw new NotSupportedException();
        }

        public PublishingConfiguration GetMasterSyncJob(MeridianSpecification meridianSpec)
        {
            throw new NotSupportedException();
        }

        public void CopyConfiguration(string sourceName, string targetName, string displayName, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        private static bool HasSystem(IEnumerable<DmsSpecification> systems, string name)
        {
            return string.IsNullOrEmpty(name) || systems.Any(s => s != null && string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
