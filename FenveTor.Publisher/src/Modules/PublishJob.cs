/*
 * Loads a stored publishing job with its rendering configurations, builds the source and target
 * adapters and one rendition module per configuration, and drives work items through them. The
 * adapters and the item provider live on the shared JobConfiguration, so the constructor and
 * Initialize must run before LoadWorkItems, which needs the provider Initialize stores there. Each
 * item then goes through ProcessWorkItem and CompleteWorkItem, and the run ends with Complete and
 * Dispose. Setup errors throw InvalidOperationException, while errors on a single item are caught
 * and recorded on that item so the other items can still run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.ServerUtility.Licensing;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.Publisher.Metadata;
using FenveTor.Publisher.Renditions;

using FenveTor.Publisher.Configurations;

namespace FenveTor.Publisher.Modules
{
    /// <summary>
    /// One run of a publish job: the source adapter (and its item provider) gives the work items,
    /// each item is read by the source adapter, rendered by the first rendition module that can
    /// process it, and written by the target adapter.
    /// </summary>
    public class PublishJob : IDisposable
    {
        /// <summary>
        /// Filled in the order of the job's rendering configuration names; that order decides which
        /// module SelectRenderModule picks.
        /// </summary>
        private readonly List<IRenderModule> _renderModules = new List<IRenderModule>();

        /// <summary>
        /// Builds the run from the stored job definition and rendering configurations (007).
        /// </summary>
        public static PublishJob Load(PublishingTaskInput input, ExecutionContext context)
        {
            var publishing = PersistanceHelper.GetDao<DbPublishDao>().GetByName(input.JobName, true);
            if (publishing == null)
                throw new InvalidOperationException(string.Format("The publishing job '{0}' does not exist.", input.JobName));

            var renderingDao = PersistanceHelper.GetDao<DbRenderingConfigDao>();
            // ToList runs the lookups now, so an unknown rendering configuration name makes Load
            // throw before any adapter or module is created.
            var renderings = publishing.RenderingConfigurationNames.Select(name =>
            {
                var rendering = renderingDao.GetByName(name);
                if (rendering == null)
                    throw new InvalidOperationException(string.Format("The rendering configuration '{0}' does not exist.", name));
                return rendering;
            }).ToList();

            // A repository given on the task input overrides the job's first configured system; if
            // both are null, the constructor throws.
            var source = input.SourceRepository ?? publishing.SourceSystems.FirstOrDefault();
            var target = input.TargetRepository ?? publishing.TargetSystems.FirstOrDefault();
            var jobConfiguration = new JobConfiguration(publishing, source, target, context,
                JobConfiguration.CreateTemporaryPath(publishing.Name, context.ExecState == null ? null : context.ExecState.ExecutionID));
            return new PublishJob(jobConfiguration, renderings);
        }

        /// <summary>
        /// Creates the adapters for the repository categories of the job and a rendition module
        /// for each rendering configuration.
        /// </summary>
        public PublishJob(JobConfiguration jobConfiguration, IEnumerable<RenderingConfiguration> renderingConfigurations)
        {
            JobConfiguration = jobConfiguration;
            if (jobConfiguration.SourceDms == null || jobConfiguration.TargetDms == null)
                throw new InvalidOperationException(string.Format("The job '{0}' has no source or target repository.", jobConfiguration.JobName));

            // The adapters are stored on the job configuration, so the rendition modules
            // initialized below and every later step reach them through that shared object.
            jobConfiguration.SourceAdaptor = (PublishSourceAdapterBase)CreateAdapter(jobConfiguration.SourceDms.Category, typeof(PublishSourceAdapterBase));
            jobConfiguration.TargetAdaptor = (PublishTargetAdapterBase)CreateAdapter(jobConfiguration.TargetDms.Category, typeof(PublishTargetAdapterBase));

            // A null collection means no rendition modules, so SelectRenderModule returns null and
            // items are written without rendering.
            foreach (var rendering in renderingConfigurations ?? Enumerable.Empty<RenderingConfiguration>())
            {
                var settings = rendering.EngineSettings;
                // The engine is found from the runtime type of the settings object; null settings
                // or an unregistered settings type fail here.
                var kind = settings == null ? null : ModuleCatalog.GetEngineKind(settings.GetType());
                if (!kind.HasValue)
                    throw new InvalidOperationException(string.Format("The rendering configuration '{0}' names no rendering engine.", rendering.Name));

                var moduleType = ModuleCatalog.FindRenderModuleType(kind.Value);
                if (moduleType == null)
                    throw new InvalidOperationException(string.Format("No rendition module for the engine '{0}' is loaded.", kind.Value));

                // Each configuration gets its own module instance; its Valid flag is checked only
                // later, in Initialize.
                var module = (IRenderModule)Activator.CreateInstance(moduleType);
                module.Initialize(jobConfiguration, settings);
                _renderModules.Add(module);
            }
        }

        public JobConfiguration JobConfiguration { get; private set; }

        public PublishSourceAdapterBase SourceAdapter
        {
            get { return JobConfiguration.SourceAdaptor; }
        }

        public PublishTargetAdapterBase TargetAdapter
        {
            get { return JobConfiguration.TargetAdaptor; }
        }

        public IList<IRenderModule> RenderModules
        {
            get { return _renderModules; }
        }

        /// <summary>
        /// Validates and starts the adapters and picks the item provider: the source adapter's
        /// own one, else the publishing queue.
        /// </summary>
        public void Initialize(string jobOptions, string documentID)
        {
            // Source first, then target; the first adapter that reports itself invalid stops the
            // run with its own message.
            foreach (var adapter in new PublishAdapterBase[] { SourceAdapter, TargetAdapter })
            {
                adapter.Initialize(JobConfiguration);
                if (!adapter.Valid)
                    throw new InvalidOperationException(adapter.ValidationMessage);
            }

            // Only the first invalid module is reported, even when several are invalid.
            var invalidModule = _renderModules.FirstOrDefault(m => !m.Configuration.Valid);
            if (invalidModule != null)
                throw new InvalidOperationException(invalidModule.Configuration.ValidationMessage);

            // The || short-circuits: if the source adapter's JobInitialize returns false, the
            // target's is never called.
            if (!SourceAdapter.JobInitialize() || !TargetAdapter.JobInitialize())
                throw new InvalidOperationException(string.Format("The adapters of the job '{0}' failed to initialize.", JobConfiguration.JobName));

            // The fallback provider reads the publishing queue, limited to documentID when one is
            // given.
            var provider = SourceAdapter.GetItemProvider(jobOptions, JobConfiguration.Context) ?? new QueueItemProvider(documentID);
            // The provider is stored before its Initialize call, so the configuration it receives
            // already refers to it.
            JobConfiguration.ItemProvider = provider;
            provider.Initialize(JobConfiguration);
        }

        /// <summary>
        /// Makes a work item of each pending item of the provider.
        /// </summary>
        public IList<PublishWorkItem> LoadWorkItems()
        {
            var provider = JobConfiguration.ItemProvider;
            var result = new List<PublishWorkItem>();
            // A null result from the provider counts as no items.
            foreach (var item in provider.GetPendingItems(false) ?? Enumerable.Empty<QueueItem>())
            {
                var workItem = new PublishWorkItem(item, provider.GetItemLog(item));
                provider.InitializeItemOptions(workItem);
                result.Add(workItem);
            }
            return result;
        }

        /// <summary>
        /// Reads, renders and writes the work item (again while it has dependencies). A failure
        /// is written to the item's log and marks the item failed.
        /// </summary>
        public void ProcessWorkItem(PublishWorkItem workItem)
        {
            // Records which participant is running so the catch can prefix the error with that
            // module's name; it is set before each call, not after.
            object step = SourceAdapter;
            try
            {
                SourceAdapter.JobItemInitialize(workItem);
                step = TargetAdapter;
                TargetAdapter.JobItemInitialize(workItem);

                // An item flagged NoProcessingRequired by JobItemInitialize skips the loop
                // entirely and still ends as Succeeded.
                if (!workItem.WorkItemOptions.NoProcessingRequired)
                {
                    do
                    {
                        step = SourceAdapter;
                        SourceAdapter.JobItemReading(workItem);
                        step = TargetAdapter;
                        TargetAdapter.JobItemReading(workItem);

                        step = SourceAdapter;
                        // The step stays the source adapter through property mapping, ReadEntity,
                        // InitializeTarget and the source's destination call, so errors in those
                        // are attributed to it.
                        var properties = JobConfiguration.GetMappedSourceProperties(MetadataCategory.DocumentProperty, SourceAdapter.GetMetaDataDefinitions());
                        SourceAdapter.ReadEntity(workItem, properties);
                        // The source adapter finds nothing (more) to publish for the item.
                        if (workItem.WorkItemOptions.NoProcessingRequired)
                            break;
                        // Runs after ReadEntity so the source entity is already filled in.
                        InitializeTarget(workItem);

                        SourceAdapter.JobItemDetermineDestination(workItem);
                        step = TargetAdapter;
                        TargetAdapter.JobItemDetermineDestination(workItem);

                        // With no module, the item is still written with whatever content the
                        // adapters supplied.
                        var module = SelectRenderModule(workItem);
                        if (module != null)
                        {
                            step = module;
                            Render(module, workItem);
                        }

                        step = SourceAdapter;
                        SourceAdapter.JobItemWriting(workItem);
                        step = TargetAdapter;
                        TargetAdapter.JobItemWriting(workItem);
                        // With DoNotPublishOption set, the writing and written hooks still run;
                        // only WriteEntity is skipped.
                        if (!workItem.WorkItemOptions.DoNotPublishOption)
                            TargetAdapter.WriteEntity(workItem);

                        step = SourceAdapter;
                        SourceAdapter.JobItemWritten(workItem);
                        step = TargetAdapter;
                        // The whole read, render and write pass repeats while Dependencies is not
                        // empty; the break above leaves the loop even if dependencies remain.
                        TargetAdapter.JobItemWritten(workItem);
                    }
                    while (workItem.Dependencies.Count > 0);
                }

                // Also reached after the break, so an item with nothing more to publish counts as
                // succeeded.
                workItem.Status = WorkItemStatus.Succeeded;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown: the remaining steps of this item are skipped and
                // the task goes on to the next item.
                workItem.Status = WorkItemStatus.Failed;
                workItem.StatusDetails = ex.Message;
                workItem.Log.WriteError(string.Format("[{0}] {1}", PublishWorkItemExtensions.GetModuleName(step), ex.Message));
            }
        }

        /// <summary>
        /// The first rendition module that can process the item, or null when none can (or the
        /// item is not to be rendered).
        /// </summary>
        public IRenderModule SelectRenderModule(PublishWorkItem workItem)
        {
            // ExcludeNative disables rendering as well as NoRenderOption.
            if (workItem.WorkItemOptions.NoRenderOption || workItem.WorkItemOptions.ExcludeNative)
                return null;
            // For example, if the first and second configured modules both accept an item, the
            // first one renders it.
            return _renderModules.FirstOrDefault(m => m.CanProcess(workItem));
        }

        /// <summary>
        /// Lets the adapters and the item provider close the finished item.
        /// </summary>
        public void CompleteWorkItem(PublishWorkItem workItem)
        {
            try
            {
                // If the source adapter throws, the target adapter's JobItemComplete is skipped,
                // and a Succeeded status becomes Failed.
                SourceAdapter.JobItemComplete(workItem);
                TargetAdapter.JobItemComplete(workItem);
            }
            catch (Exception ex)
            {
                workItem.Status = WorkItemStatus.Failed;
                workItem.StatusDetails = ex.Message;
                workItem.Log.WriteError(ex.Message);
            }

            // Called after a failure too, so the provider records the outcome; the queue provider
            // uses it to set the retry state.
            JobConfiguration.ItemProvider.OnItemComplete(workItem);
        }

        public void Complete(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
            // Not guarded: a throw from the source adapter skips the target adapter and the
            // provider's job completion.
            SourceAdapter.JobComplete();
            TargetAdapter.JobComplete();
            JobConfiguration.ItemProvider.OnJobComplete(totalWorkItemsCount, passedWorkItemsCount, failedWorkItemsCount);
        }

        public void Dispose()
        {
            // Modules are disposed first, then the adapters, then the temporary folder.
            foreach (var module in _renderModules)
                module.Dispose();
            SourceAdapter?.Dispose();
            TargetAdapter?.Dispose();
            // Deleting the folder is best effort: only IOException is swallowed, and any other
            // exception reaches the caller.
            try
            {
                if (Directory.Exists(JobConfiguration.TemporaryPath))
                    Directory.Delete(JobConfiguration.TemporaryPath, true);
            }
            catch (IOException)
            {
            }
        }

        private void Render(IRenderModule module, PublishWorkItem workItem)
        {
            // The licence is claimed before rendition settings are applied or the module runs; a
            // refusal throws, and ProcessWorkItem logs it under the module's name.
            ClaimModuleLicense(module);
            JobConfiguration.SetRenditionSettings(workItem);
            module.Process(workItem);
            // After rendering, the output is described by the target's content path and name, not
            // by whatever path the module produced.
            workItem.Content.RenderEngineOutput.FullPath = workItem.Target.ContentFilePath;
            workItem.Content.RenderEngineOutput.FileName = workItem.Target.Name;
        }

        /// <summary>
        /// Claims the product licence the module names, for the server that renders (the job's
        /// target cluster, else this machine); a refusal stops the item with its reason.
        /// </summary>
        private void ClaimModuleLicense(IRenderModule module)
        {
            string productCode = module.Configuration.LicensingProductCode;
            // A module with no product code renders without any licence claim.
            if (string.IsNullOrEmpty(productCode))
                return;

            // For example, if TargetClusterName is empty, the licence is claimed for this
            // machine's fully qualified name.
            string hostName = JobConfiguration.Publishing.TargetClusterName;
            if (string.IsNullOrEmpty(hostName))
                hostName = MachineName.GetLocalMachineName(bFQDN: true);

            // The claim is made for each rendered item and is not reserved.
            var license = LicenseManager.Instance.ClaimRequiredLicense(new RequiredLicense(productCode, hostName, true), bReserveLicense: false);
            if (!license.Claimed)
                throw new InvalidOperationException(string.Format("No '{0}' license available. {1}", productCode, license.Message));
        }

        /// <summary>
        /// The target starts as the source where the adapters left it unset; the metadata go
        /// through the job's maps.
        /// </summary>
        private void InitializeTarget(PublishWorkItem workItem)
        {
            var source = workItem.Source;
            var target = workItem.Target;
            if (string.IsNullOrEmpty(target.Name))
                target.Name = source.Name;
            if (string.IsNullOrEmpty(target.VaultPath))
                target.VaultPath = source.VaultPath;
            if (string.IsNullOrEmpty(target.ContentFilePath))
                target.ContentFilePath = source.ContentFilePath;
            // Category is always copied from the source, unlike the fields above, which are filled
            // only when empty.
            target.Category = source.Category;

            // Metadata are mapped only when the target has none yet, so metadata set by the
            // adapters, or by an earlier pass over dependencies, are kept.
            if (target.MetaData.Count == 0 && source.MetaData.Count > 0)
            {
                var mapper = new MetaDataMapper(JobConfiguration.MetaDataMappings);
                // Without a DocumentProperty mapping, the source metadata are copied as they are.
                target.MetaData.AddRange(mapper.GetMapping(MetadataCategory.DocumentProperty) == null
                    ? source.MetaData
                    : mapper.ExecuteMapping(source.MetaData, MetadataCategory.DocumentProperty));
            }
        }

        private static PublishAdapterBase CreateAdapter(DmsCategory category, Type baseType)
        {
            // The lookup uses the repository category together with the required base type, so the
            // source and target adapters for the same category can be different classes.
            var type = ModuleCatalog.FindAdapterType(category, baseType);
            if (type == null)
                throw new InvalidOperationException(string.Format("No {0} for '{1}' repositories is loaded.", baseType.Name, category));
            return (PublishAdapterBase)Activator.CreateInstance(type);
        }
    }
}
