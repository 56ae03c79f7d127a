using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.Publisher.Configurations;

namespace FenveTor.Publisher.Renditions
{
    /// <summary>
    /// A rendition module. The class carries [RenderingModule(RenderingEngineKind.X)]; the job
    /// creates it for a rendering configuration whose engine settings carry the same kind, and
    /// hands each work item to the first module whose <see cref="CanProcess"/> accepts it.
    /// </summary>
    public interface IRenderModule : IDisposable
    {
        string Name { get; }

        ModuleConfigurationBase Configuration { get; }

        JobConfiguration JobConfiguration { get; }

        void Initialize(JobConfiguration jobConfiguration, ModuleSettings settings);

        bool CanProcess(PublishWorkItem workItem);

        /// <summary>
        /// Renders the work item's content; on success the output is in
        /// workItem.Target.ContentFilePath. Throws when rendering fails.
        /// </summary>
        void Process(PublishWorkItem workItem);

        RenderingEngineCapability GetCapability();
    }
}
