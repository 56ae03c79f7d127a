using System;
using System.IO;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.Publisher.Renditions;

namespace FenveTor.Publisher
{
    /// <summary>
    /// Helpers the adapters and rendition modules call on a work item.
    /// </summary>
    public static class PublishWorkItemExtensions
    {
        private const string CurrentDrawingLayoutNameKey = "_CurrentDrawingLayoutName_";

        /// <summary>
        /// Writes a line to the work item's log, prefixed with the name of the writing module.
        /// </summary>
        public static void WriteLog(this PublishWorkItem workItem, object module, string message)
        {
            workItem.Log.Write(string.Format("[{0}] {1}", GetModuleName(module), message));
        }

        internal static string GetModuleName(object module)
        {
            var renderModule = module as IRenderModule;
            if (renderModule != null)
                return renderModule.Name;
            var adapter = module as PublishAdapterBase;
            if (adapter != null)
                return adapter.ModuleName;
            return module == null ? string.Empty : (module as string ?? module.GetType().Name);
        }

        /// <summary>
        /// True when the item may be rendered and its source extension is one of
        /// <paramref name="inputFileExtensions"/> (separated by ';', ',' or blanks; "*" takes all).
        /// An empty list takes every extension when <paramref name="emptyMeansAll"/>, else none.
        /// </summary>
        public static bool CanRender(this PublishWorkItem workItem, string inputFileExtensions, bool emptyMeansAll = true)
        {
            if (workItem.WorkItemOptions.NoRenderOption || workItem.WorkItemOptions.NoProcessingRequired)
                return false;

            var extensions = (inputFileExtensions ?? string.Empty)
                .Split(new[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(e => e.Trim().TrimStart('*').TrimStart('.').ToLowerInvariant())
                .ToList();
            if (extensions.Count == 0)
                return emptyMeansAll;
            if (extensions.Any(e => e.Length == 0 || e == "*"))
                return true;

            string ext = Path.GetExtension(workItem.Source.Name ?? string.Empty).TrimStart('.').ToLowerInvariant();
            return ext.Length > 0 && extensions.Contains(ext);
        }

        /// <summary>
        /// True when the item renders one drawing layout at a time (publish option
        /// RenderDrawingLayout).
        /// </summary>
        public static bool UseCurrentDrawingLayoutName(this PublishWorkItem workItem)
        {
            return PublishOptionsHelper.HasPublishOption(workItem.PublishOptions, PublishOption.RenderLayouts);
        }

        public static string GetCurrentDrawingLayoutName(this PublishWorkItem workItem)
        {
            return workItem.GetRunTimeData(CurrentDrawingLayoutNameKey, null) as string;
        }

        public static void SetCurrentDrawingLayoutName(this PublishWorkItem workItem, string layoutName)
        {
            workItem.SetRunTimeData(CurrentDrawingLayoutNameKey, layoutName);
        }

        public static bool GetPublishOption(this string publishOptions, PublishOption option)
        {
            return PublishOptionsHelper.GetPublishOption(publishOptions, option);
        }

        public static bool GetPublishOption(this string publishOptions, PublishOption option, out string optionValue)
        {
            return PublishOptionsHelper.GetPublishOption(publishOptions, option, out optionValue);
        }

        public static bool HasPublishOption(this string publishOptions, PublishOption option)
        {
            return PublishOptionsHelper.HasPublishOption(publishOptions, option);
        }
    }
}
