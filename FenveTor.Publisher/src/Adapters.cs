using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.TaskManagement.Data;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Logging;

using FenveTor.Publisher.Configurations;

namespace FenveTor.Publisher
{
    /// <summary>
    /// Reads entity metadata from a repository (implemented by the source adapters).
    /// </summary>
    public interface IEntityAdapter
    {
        object[] ReadMetaData(string entityId, IEnumerable<string> metadataDefNames, string layoutName = null);

        void WriteMetaData(string entityId, IEnumerable<string> metadataDefNames, IEnumerable<object> metadataValues);
    }

    /// <summary>
    /// What a target repository tells a source adapter about the items already published.
    /// </summary>
    public interface IPublishRepositoryInformation
    {
        string GetGlobalRevisionIDForFirstRevisionThatCanBeUpdated(BusinessObjectCategory category, string globalID);

        void MarkItemsAsDeleted(List<string> globalIDs, string sourceName);

        DateTime? GetDocTagUpdateTime(string globalIDs);

        DateTime? GetProjectUpdateTime(string globalIDs);
    }

    /// <summary>
    /// Common part of the source and target adapters of a publish job. An adapter class carries
    /// [PublishingModule(DmsCategory.X)] and is picked for the repository category of the job.
    /// The job calls the JobXxx steps; the adapters override the matching XxxCore methods.
    /// </summary>
    public abstract class PublishAdapterBase : IDisposable
    {
        private JobConfiguration _jobConfiguration;

        protected PublishAdapterBase(string moduleName)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; private set; }

        public JobConfiguration JobConfiguration
        {
            get
            {
                if (_jobConfiguration == null)
                    throw new InvalidOperationException(string.Format("The module '{0}' is not initialized.", ModuleName));
                return _jobConfiguration;
            }
        }

        public PublishingConfiguration PublishingConfiguration
        {
            get { return JobConfiguration.Publishing; }
        }

        public CommonJobSettings CommonJobSettings
        {
            get { return PublishingConfiguration.CommonJobSettings; }
        }

        public DmsSpecification SourceDms
        {
            get { return _jobConfiguration == null ? null : _jobConfiguration.SourceDms; }
        }

        public DmsSpecification TargetDms
        {
            get { return _jobConfiguration == null ? null : _jobConfiguration.TargetDms; }
        }

        protected ITaskProgress TaskProgress
        {
            get { return JobConfiguration.Context.Progress; }
        }

        /// <summary>
        /// True when source and target are the same repository.
        /// </summary>
        protected bool IsSourceSameVault
        {
            get
            {
                return SourceDms != null && TargetDms != null && SourceDms.Category == TargetDms.Category &&
                       string.Equals(SourceDms.Name, TargetDms.Name, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Result of the settings validation made by <see cref="Initialize"/>.
        /// </summary>
        public bool Valid { get; private set; }

        public string ValidationMessage { get; private set; }

        public void Initialize(JobConfiguration jobConfiguration)
        {
            if (jobConfiguration == null)
                throw new ArgumentNullException(nameof(jobConfiguration));
            _jobConfiguration = jobConfiguration;
            string message;
            Valid = ValidateAdaptorSettingsCore(out message);
            ValidationMessage = message;
        }

        public IList<DmsMetaDataDefinition> GetMetaDataDefinitions()
        {
            return GetMetaDataDefinitionsCore();
        }

        public bool JobInitialize()
        {
            return JobInitializeCore();
        }

        public void JobComplete()
        {
            JobCompleteCore();
        }

        public void JobItemInitialize(PublishWorkItem workItem)
        {
            JobItemInitializeCore(workItem);
        }

        public void JobItemReading(PublishWorkItem workItem)
        {
            JobItemReadingCore(workItem);
        }

        public void JobItemDetermineDestination(PublishWorkItem workItem)
        {
            JobItemDetermineDestinationCore(workItem);
        }

        public void JobItemWriting(PublishWorkItem workItem)
        {
            JobItemWritingCore(workItem);
        }

        public void JobItemWritten(PublishWorkItem workItem)
        {
            JobItemWrittenCore(workItem);
        }

        public void JobItemComplete(PublishWorkItem workItem)
        {
            JobItemCompleteCore(workItem);
        }

        /// <summary>
        /// Brings the references between the given documents up to date from their files.
        /// </summary>
        public virtual void SynchronizeReferencesFromFiles(IList<string> documentIDs, Action<string> log)
        {
        }

        /// <summary>
        /// Writes an error of the adapter to the server log.
        /// </summary>
        protected void WriteLog(Exception exception)
        {
            LogFacade.WriteError(string.Format("{0}: {1}", ModuleName, exception), LogCategory.PublisherError);
        }

        public void Dispose()
        {
            DisposeCore();
            GC.SuppressFinalize(this);
        }

        protected abstract IList<DmsMetaDataDefinition> GetMetaDataDefinitionsCore();

        /// <summary>
        /// Checks the repository of this adapter is set; adapters add their own checks.
        /// </summary>
        protected virtual bool ValidateAdaptorSettingsCore(out string errorMessage)
        {
            errorMessage = null;
            if (SourceDms == null || TargetDms == null)
            {
                errorMessage = string.Format("The job '{0}' has no source or target repository.", JobConfiguration.JobName);
                return false;
            }
            return true;
        }

        protected virtual bool JobInitializeCore()
        {
            return true;
        }

        protected virtual void JobCompleteCore()
        {
        }

        protected virtual void JobItemInitializeCore(PublishWorkItem workItem)
        {
        }

        protected virtual void JobItemReadingCore(PublishWorkItem workItem)
        {
        }

        protected virtual void JobItemDetermineDestinationCore(PublishWorkItem workItem)
        {
        }

        protected virtual void JobItemWritingCore(PublishWorkItem workItem)
        {
        }

        protected virtual void JobItemWrittenCore(PublishWorkItem workItem)
        {
        }

        protected virtual void JobItemCompleteCore(PublishWorkItem workItem)
        {
        }

        protected virtual void DisposeCore()
        {
        }
    }

    /// <summary>
    /// Adapter that reads the work items from the source repository.
    /// </summary>
    public abstract class PublishSourceAdapterBase : PublishAdapterBase, IEntityAdapter
    {
        protected PublishSourceAdapterBase(string moduleName)
            : base(moduleName)
        {
        }

        /// <summary>
        /// The repository this source adapter reads (the job's source system); used by 009.
        /// </summary>
        protected DmsSpecification RepositoryDefinition
        {
            get { return SourceDms; }
        }

        /// <summary>
        /// Reads the content, metadata and extended data of the work item's source entity.
        /// </summary>
        public void ReadEntity(PublishWorkItem workItem, IEnumerable<DmsMetaDataDefinition> documentProperties)
        {
            ReadEntityCore(workItem, documentProperties);
        }

        public object[] ReadMetaData(string entityId, IEnumerable<string> metadataDefNames, string layoutName = null)
        {
            return ReadMetaDataCore(entityId, metadataDefNames, layoutName);
        }

        public void WriteMetaData(string entityId, IEnumerable<string> metadataDefNames, IEnumerable<object> metadataValues)
        {
            WriteMetaDataCore(entityId, metadataDefNames, metadataValues);
        }

        /// <summary>
        /// Returns the adapter's own item provider for the job, or null to take the items from
        /// the publishing queue.
        /// </summary>
        public IPublishJobItemProvider GetItemProvider(string jobOptions, ExecutionContext context)
        {
            return GetItemProviderCore(jobOptions, context);
        }

        protected abstract void ReadEntityCore(PublishWorkItem workItem, IEnumerable<DmsMetaDataDefinition> documentProperties);

        protected abstract object[] ReadMetaDataCore(string entityId, IEnumerable<string> metadataDefNames, string layoutName = null);

        protected abstract void WriteMetaDataCore(string entityId, IEnumerable<string> metadataDefNames, IEnumerable<object> metadataValues);

        protected virtual IPublishJobItemProvider GetItemProviderCore(string jobOptions, ExecutionContext context)
        {
            return null;
        }
    }

    /// <summary>
    /// Adapter that writes the work items to the target repository.
    /// </summary>
    public abstract class PublishTargetAdapterBase : PublishAdapterBase
    {
        protected PublishTargetAdapterBase(string moduleName)
            : base(moduleName)
        {
        }

        public void WriteEntity(PublishWorkItem workItem)
        {
            WriteEntityCore(workItem);
        }

        protected abstract void WriteEntityCore(PublishWorkItem workItem);
    }
}
