using System;
using System.Xml.Serialization;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands
{
    /// <summary>
    /// A command offered on the items of a view.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(DownloadCommand))]
    [XmlInclude(typeof(PrintCommand))]
    [XmlInclude(typeof(HyperlinkCommand))]
    [XmlInclude(typeof(ExcelExportCommand))]
    [XmlInclude(typeof(SelectMasterCommand))]
    public abstract class Command : BusinessEntity
    {
        /// <summary>
        /// Name without spaces that identifies the command.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Text shown for the command.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Whether the command runs on several selected items at once.
        /// </summary>
        public bool SupportMultiSelect { get; set; }
    }

    /// <summary>
    /// Downloads the content of the selected document.
    /// </summary>
    [Serializable]
    public class DownloadCommand : Command
    {
        /// <summary>
        /// Whether the rendition is offered with its redlines.
        /// </summary>
        public bool AllowDownloadRenditionWithRedlines { get; set; }
    }

    /// <summary>
    /// Prints the selected documents.
    /// </summary>
    [Serializable]
    public class PrintCommand : Command
    {
    }

    /// <summary>
    /// Opens a URL made from the selected item.
    /// </summary>
    [Serializable]
    public class HyperlinkCommand : Command
    {
        /// <summary>
        /// The URL, with placeholders for property values of the item.
        /// </summary>
        public string UrlWithPlaceHolders { get; set; }
    }

    /// <summary>
    /// Exports the listed items to an Excel sheet.
    /// </summary>
    [Serializable]
    public class ExcelExportCommand : Command
    {
    }

    /// <summary>
    /// Makes the selected project copy the master.
    /// </summary>
    [Serializable]
    public class SelectMasterCommand : Command
    {
    }
}
