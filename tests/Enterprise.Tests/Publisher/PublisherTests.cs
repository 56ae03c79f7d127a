/*
 * Drives the publisher pipeline with in-memory parts. MemoryRepository's static lists feed
 * MemoryItemProvider through MemorySourceAdapter and collect what MemoryTargetAdapter writes.
 * Attributes on the adapters and the two test render modules let ModuleCatalog find them by DMS
 * category or engine kind. MemoryPublishingTask replaces its job with one built by CreateJob, so
 * TaskExecution runs a real PublishingTask over these parts. The other tests call PublishJob
 * directly to check module selection, failure logging and extension matching. The repository lists
 * are shared static state, so the test that fills them holds a lock on Pending for its whole run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Acme;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Custom;
using FenveTor.EnterpriseService.TaskManagement;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.Publisher;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Modules;
using FenveTor.Publisher.Renditions;
using Xunit;
using ExecutionContext = FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext;

namespace Enterprise.Tests.Publisher
{
    // A repository kept in memory: the source lists the names in Pending, reads each as a file
    // holding its name; the target records what it is given.
    internal static class MemoryRepository
    {
        /// <summary>
        /// Static, so every adapter instance the job creates sees the same names; a test that uses
        /// the list clears it first.
        /// </summary>
        public static readonly List<string> Pending = new List<string>();
        /// <summary>
        /// Each entry has the form "target name=content", e.g. "plan.pdf=PLAN.DWG".
        /// </summary>
        public static readonly List<string> Written = new List<string>();
    }

    [PublishingModule(DmsCategory.LocalFileSystem)]
    public sealed class MemorySourceAdapter : PublishSourceAdapterBase
    {
        public MemorySourceAdapter() : base("MemorySource") { }

        protected override IList<DmsMetaDataDefinition> GetMetaDataDefinitionsCore() => new List<DmsMetaDataDefinition>();

        protected override void ReadEntityCore(PublishWorkItem workItem, IEnumerable<DmsMetaDataDefinition> documentProperties)
        {
            // The name is the ID, so an item queued as "bad.dwg" reaches the render module under
            // that name and makes it throw.
            workItem.Source.Name = workItem.Source.ID;
            // The content file goes into the job's temporary folder, which the publishing test
            // expects to be gone after the run.
            workItem.Source.ContentFilePath = Path.Combine(JobConfiguration.TemporaryPath, workItem.Source.ID);
            // The file holds its own ID, so the rendered text is that ID upper-cased: "plan.dwg"
            // becomes "PLAN.DWG".
            File.WriteAllText(workItem.Source.ContentFilePath, workItem.Source.ID);
        }

        protected override object[] ReadMetaDataCore(string entityId, IEnumerable<string> metadataDefNames, string layoutName = null) => new object[0];

        protected override void WriteMetaDataCore(string entityId, IEnumerable<string> metadataDefNames, IEnumerable<object> metadataValues) { }

        /// <summary>
        /// Each call gets a new provider, which reads Pending only when GetPendingItemsCore runs.
        /// </summary>
        protected override IPublishJobItemProvider GetItemProviderCore(string jobOptions, ExecutionContext context) => new MemoryItemProvider();
    }

    public sealed class MemoryItemProvider : ItemProviderBase
    {
        /// <summary>
        /// ToList snapshots Pending at that moment. bResumeOnly is not looked at, so every pending
        /// name is queued either way.
        /// </summary>
        protected override IEnumerable<QueueItem> GetPendingItemsCore(bool bResumeOnly)
            => MemoryRepository.Pending.Select(name => new QueueItem { ItemId = name, DocumentPath = name }).ToList();
    }

    [PublishingModule(DmsCategory.LocalFileSystem)]
    public sealed class MemoryTargetAdapter : PublishTargetAdapterBase
    {
        public MemoryTargetAdapter() : base("MemoryTarget") { }

        protected override IList<DmsMetaDataDefinition> GetMetaDataDefinitionsCore() => new List<DmsMetaDataDefinition>();

        /// <summary>
        /// Recording both the target name and the file's text shows in one string whether the item
        /// was renamed and whether it was rendered.
        /// </summary>
        protected override void WriteEntityCore(PublishWorkItem workItem)
            => MemoryRepository.Written.Add(workItem.Target.Name + "=" + File.ReadAllText(workItem.Target.ContentFilePath));
    }

    /// <summary>
    /// Shared body of the two test modules. Each accepts one source extension and renders by
    /// upper-casing text. Name is the concrete class name, so log lines read "[DwgTestModule] ...".
    /// </summary>
    public abstract class TestRenderModuleBase : IRenderModule
    {
        private readonly string _extension;

        protected TestRenderModuleBase(string extension) { _extension = extension; }

        public string Name => GetType().Name;
        public ModuleConfigurationBase Configuration { get; private set; }
        public JobConfiguration JobConfiguration { get; private set; }

        /// <summary>
        /// Keeps the job configuration and wraps the settings in a configuration that reports
        /// itself valid and names an empty licensing product code.
        /// </summary>
        public void Initialize(JobConfiguration jobConfiguration, ModuleSettings settings)
        {
            JobConfiguration = jobConfiguration;
            Configuration = new TestModuleConfiguration(settings);
        }

        /// <summary>
        /// Matching follows the source's extension; CanRender_MatchesTheSourceExtension shows that
        /// "Plan.DWG" matches "dwg".
        /// </summary>
        public bool CanProcess(PublishWorkItem workItem) => workItem.CanRender(_extension);

        // Renders to PDF by writing the upper-cased content; a source named "bad.*" fails.
        public void Process(PublishWorkItem workItem)
        {
            // Throwing here is how the job's failure path is reached. The message becomes the
            // item's StatusDetails in ProcessWorkItem_FailingModule_IsLoggedOnItsWorkItem.
            if (workItem.Source.Name.StartsWith("bad", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("cannot open " + workItem.Source.Name);
            // The PDF is written beside the source in the temporary folder, e.g. ".../plan.dwg"
            // gives ".../plan.pdf".
            var output = Path.ChangeExtension(workItem.Source.ContentFilePath, ".pdf");
            File.WriteAllText(output, File.ReadAllText(workItem.Source.ContentFilePath).ToUpperInvariant());
            // Both the target's name and its content path change, which is why the target records
            // "plan.pdf=PLAN.DWG".
            workItem.Target.ChangeExtension(".pdf");
            workItem.Target.ContentFilePath = output;
            workItem.WriteLog(this, "rendered");
        }

        public RenderingEngineCapability GetCapability() => null;

        public void Dispose() { }

        private sealed class TestModuleConfiguration : ModuleConfigurationBase
        {
            private readonly ModuleSettings _settings;
            public TestModuleConfiguration(ModuleSettings settings) { _settings = settings; }
            public override bool Valid => true;
            public override string ValidationMessage => string.Empty;
            public override string LicensingProductCode => string.Empty;
            public override ModuleSettings Settings => _settings;
        }
    }

    /// <summary>
    /// Acme is the kind ModuleCatalog.FindRenderModuleType(Acme) must return. The "dwg" rendering
    /// uses AcmeSettings, so the job builds this module for it.
    /// </summary>
    [RenderingModule(RenderingEngineKind.Acme)]
    public sealed class DwgTestModule : TestRenderModuleBase
    {
        public DwgTestModule() : base("dwg") { }
    }

    /// <summary>
    /// The "txt" rendering uses CustomSettings, which leads the job to this module.
    /// </summary>
    [RenderingModule(RenderingEngineKind.Custom)]
    public sealed class TxtTestModule : TestRenderModuleBase
    {
        public TxtTestModule() : base("txt") { }
    }

    // The publishing task with its job built in memory instead of from the configuration database.
    public sealed class MemoryPublishingTask : PublishingTask
    {
        /// <summary>
        /// Set when the task builds its job, so the test can check the temporary path after the run
        /// has finished.
        /// </summary>
        public PublishJob Job { get; private set; }

        protected override PublishJob CreateJob(PublishingTaskInput input, ExecutionContext context)
        {
            // Uses input.JobName as the configuration name instead of looking it up in a database.
            return Job = PublisherTests.CreateJob(input.JobName, context);
        }
    }

    public class PublisherTests
    {
        /// <summary>
        /// Builds a job on the LocalFileSystem category, for which ModuleCatalog finds the Memory
        /// adapters. It has two renderings, dwg with AcmeSettings and txt with CustomSettings, and
        /// its own uniquely named temporary folder.
        /// </summary>
        internal static PublishJob CreateJob(string name, ExecutionContext context)
        {
            var configuration = new PublishingConfiguration { Name = name, CommonJobSettings = new CommonJobSettings() };
            var source = new FileSystemSpecification { Name = "src", Category = DmsCategory.LocalFileSystem };
            var target = new FileSystemSpecification { Name = "tgt", Category = DmsCategory.LocalFileSystem };
            var temp = Path.Combine(Path.GetTempPath(), "pubtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            var renderings = new[]
            {
                new RenderingConfiguration { Name = "dwg", EngineSettings = new AcmeSettings() },
                new RenderingConfiguration { Name = "txt", EngineSettings = new CustomSettings() }
            };
            return new PublishJob(new JobConfiguration(configuration, source, target, context, temp), renderings);
        }

        private static PublishJob CreateInitializedJob()
        {
            // The context carries an input naming the same job as the configuration.
            var job = CreateJob("rules", new CustomExecutionContext(new PublishingTaskInput { JobName = "rules" }));
            job.Initialize(null, null);
            return job;
        }

        [Fact]
        public void PublishingTask_RendersEachItemWithItsModule_AndWritesItToTheTarget()
        {
            // Pending and Written are static, and the lock keeps any other code that takes it from
            // changing them mid-run.
            lock (MemoryRepository.Pending)
            {
                MemoryRepository.Pending.Clear();
                MemoryRepository.Written.Clear();
                // Four items cover every path. plan.dwg and notes.txt each go to their module,
                // bad.dwg goes to DwgTestModule and throws, and photo.jpg matches no module.
                MemoryRepository.Pending.AddRange(new[] { "plan.dwg", "notes.txt", "bad.dwg", "photo.jpg" });
                var task = new MemoryPublishingTask();

                TaskExecution.RunInProcessTasks(task, new CustomExecutionContext(new PublishingTaskInput { JobName = "memory" }));

                // The failing item does not stop the run; an item no module takes is published as is.
                Assert.Equal(new[] { "plan.pdf=PLAN.DWG", "notes.pdf=NOTES.TXT", "photo.jpg=photo.jpg" }, MemoryRepository.Written);
                // The run removes the job's temporary folder once it has finished.
                Assert.False(Directory.Exists(task.Job.JobConfiguration.TemporaryPath));
            }
        }

        [Fact]
        public void ModuleCatalog_FindsAdaptersAndModulesByAttribute()
        {
            Assert.Equal(typeof(MemorySourceAdapter), ModuleCatalog.FindAdapterType(DmsCategory.LocalFileSystem, typeof(PublishSourceAdapterBase)));
            Assert.Equal(typeof(MemoryTargetAdapter), ModuleCatalog.FindAdapterType(DmsCategory.LocalFileSystem, typeof(PublishTargetAdapterBase)));
            Assert.Equal(typeof(DwgTestModule), ModuleCatalog.FindRenderModuleType(RenderingEngineKind.Acme));
            // No adapter carries the Andromeda category, so the lookup gives null rather than
            // throwing.
            Assert.Null(ModuleCatalog.FindAdapterType(DmsCategory.Andromeda, typeof(PublishSourceAdapterBase)));
        }

        [Fact]
        public void SelectRenderModule_TakesTheModuleWhoseCanProcessAccepts()
        {
            using (var job = CreateInitializedJob())
            {
                var txt = new PublishWorkItem(new QueueItem { ItemId = "a.txt", DocumentPath = "a.txt" }, null);
                var zip = new PublishWorkItem(new QueueItem { ItemId = "a.zip", DocumentPath = "a.zip" }, null);
                var noRender = new PublishWorkItem(new QueueItem { ItemId = "b.dwg", DocumentPath = "b.dwg" }, null);
                // With NoRenderOption set, no module is picked even though DwgTestModule accepts
                // the dwg extension.
                noRender.WorkItemOptions.NoRenderOption = true;

                Assert.IsType<TxtTestModule>(job.SelectRenderModule(txt));
                // No module takes zip, so null is returned. This is the case the publishing test
                // sees for photo.jpg.
                Assert.Null(job.SelectRenderModule(zip));
                Assert.Null(job.SelectRenderModule(noRender));
            }
        }

        [Fact]
        public void ProcessWorkItem_FailingModule_IsLoggedOnItsWorkItem()
        {
            using (var job = CreateInitializedJob())
            {
                var log = new WorkItemLog();
                // The item carries its own log, so the module's failure is written there with the
                // module name as prefix.
                var item = new PublishWorkItem(new QueueItem { ItemId = "bad.dwg", DocumentPath = "bad.dwg" }, log);

                job.ProcessWorkItem(item);

                Assert.Equal(WorkItemStatus.Failed, item.Status);
                Assert.Equal("cannot open bad.dwg", item.StatusDetails);
                Assert.True(log.HasErrors);
                Assert.Contains("[DwgTestModule] cannot open bad.dwg", log.ToString());
            }
        }

        [Fact]
        public void CanRender_MatchesTheSourceExtension()
        {
            // Only the extension of DocumentPath counts: "Folder\Plan.DWG" is matched as dwg
            // despite the folder and upper case.
            var item = new PublishWorkItem(new QueueItem { ItemId = "x", DocumentPath = @"Folder\Plan.DWG" }, null);

            // The list may be separated by ";" with spaces and may use "*." forms, so "dxf; *.dwg"
            // matches.
            Assert.True(item.CanRender("dxf; *.dwg"));
            Assert.False(item.CanRender("pdf"));
            // An empty list matches by default; passing false as the second argument turns that
            // off.
            Assert.True(item.CanRender(""));
            Assert.False(item.CanRender("", false));
        }
    }
}
