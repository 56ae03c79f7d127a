using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Publisher.Metadata;

namespace FenveTor.Publisher.Configurations
{
    /// <summary>
    /// Everything a running publish job shares with its adapters, item provider and rendition
    /// modules: the stored job definition, the repositories, the execution context and the
    /// rendition settings of the work item being rendered.
    /// </summary>
    public class JobConfiguration
    {
        public JobConfiguration(PublishingConfiguration publishing, DmsSpecification sourceDms, DmsSpecification targetDms, ExecutionContext context, string temporaryPath)
        {
            Publishing = publishing;
            SourceDms = sourceDms;
            TargetDms = targetDms;
            Context = context;
            TemporaryPath = temporaryPath;
            PublishingCapability = new PublishingCapability();
        }

        public string JobName
        {
            get { return Publishing.Name; }
        }

        /// <summary>
        /// The stored job definition (from the publish DAO of 007).
        /// </summary>
        public PublishingConfiguration Publishing { get; private set; }

        public DmsSpecification SourceDms { get; private set; }

        public DmsSpecification TargetDms { get; private set; }

        public ExecutionContext Context { get; private set; }

        /// <summary>
        /// Working folder of this job run; adapters and modules make their sub-folders under it.
        /// </summary>
        public string TemporaryPath { get; private set; }

        /// <summary>
        /// Server-wide publishing switches.
        /// </summary>
        public PublishingCapability PublishingCapability { get; set; }

        public PublishSourceAdapterBase SourceAdaptor { get; internal set; }

        public PublishTargetAdapterBase TargetAdaptor { get; internal set; }

        public IPublishJobItemProvider ItemProvider { get; internal set; }

        public IEnumerable<MetaDataMapCollection> MetaDataMappings
        {
            get { return (IEnumerable<MetaDataMapCollection>)Publishing.MetadataMaps ?? new MetaDataMapCollection[0]; }
        }

        #region Rendition settings of the current work item (from its document properties)

        public PageMediaSize PageMediaSize { get; set; }

        public PageOrientation PageOrientation { get; set; }

        public PageLayout PageLayout { get; set; }

        public PageColor PageColor { get; set; }

        public string PenStyle { get; set; }

        /// <summary>
        /// Takes the rendition settings that the source adapter read from the document.
        /// </summary>
        internal void SetRenditionSettings(PublishWorkItem workItem)
        {
            var data = workItem.ExtendedData;
            PageMediaSize = string.IsNullOrEmpty(data.RenditionPageSize) ? null
                : FenveTor.Publisher.Renditions.RenditionUtil.GetPaperSizes(null).FirstOrDefault(p => string.Equals(p.Name, data.RenditionPageSize.Trim(), System.StringComparison.OrdinalIgnoreCase));
            PageOrientation orientation;
            PageOrientation = System.Enum.TryParse(data.RenditionPageOrientation, true, out orientation) ? orientation : default(PageOrientation);
            PageLayout = string.IsNullOrEmpty(data.RenditionPageLayout) ? null : new PageLayout { Name = data.RenditionPageLayout };
            PageColor = string.IsNullOrEmpty(data.RenditionRenderColor) ? null : new PageColor { Name = data.RenditionRenderColor };
            PenStyle = data.RenditionPenSettingsFile;
        }

        #endregion

        /// <summary>
        /// Returns the source properties that the job's metadata maps of the category use: the
        /// definitions of <paramref name="sourceDefinitions"/> named as a source of an active map.
        /// With no map for the category every definition is returned.
        /// </summary>
        public List<DmsMetaDataDefinition> GetMappedSourceProperties(MetadataCategory category, IEnumerable<DmsMetaDataDefinition> sourceDefinitions)
        {
            var definitions = (sourceDefinitions ?? Enumerable.Empty<DmsMetaDataDefinition>()).ToList();
            var mapping = new MetaDataMapper(MetaDataMappings).GetMapping(category);
            if (mapping == null)
                return definitions;

            var names = new HashSet<string>(mapping.MetaDataMaps.Where(m => m.Active && m.Source != null && !string.IsNullOrEmpty(m.Source.Name)).Select(m => m.Source.Name), System.StringComparer.OrdinalIgnoreCase);
            return definitions.Where(d => names.Contains(d.Name)).ToList();
        }

        internal static string CreateTemporaryPath(string jobName, string executionID)
        {
            string path = Path.Combine(Path.GetTempPath(), "FenveTor", "Publisher", PublishPath.GetSafeFileName(jobName ?? "job"), executionID ?? System.Guid.NewGuid().ToString("N"));
            DirectoryEx.CreateEmptyDirectory(path);
            return path;
        }
    }
}
