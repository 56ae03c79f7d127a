namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Text.RegularExpressions;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

    public static partial class ExplorerApplicationExtensions
    {
        /// <summary>The mark of an area ID in a navigation tree node ID ("AREA_12").</summary>
        public const string AreaNodeMark = "AREA_";

        /// <summary>The mark of a folder ID in a navigation tree node ID ("FOLDER_34").</summary>
        public const string FolderNodeMark = "FOLDER_";

        /// <summary>
        /// The client ID of the given side (Document, ObjectTag or Area) of a view, from its server
        /// or client ID; other modes give the document side.
        /// </summary>
        public static string ToClientSideViewID(this string viewID, BusinessObjectCategory mode)
        {
            switch (mode)
            {
                case BusinessObjectCategory.ObjectTag: return viewID.ToClientSideObjectTagViewID();
                case BusinessObjectCategory.Area: return viewID == null ? null : AreaViewMark + RemoveViewModeMark(viewID);
                default: return viewID.ToClientSideDocumentViewID();
            }
        }

        /// <summary>An area ID as a navigation tree node ID; null stays null.</summary>
        public static string EncodeAreaID(this string areaID)
        {
            return areaID == null ? null : AreaNodeMark + areaID;
        }

        /// <summary>
        /// The area ID of a navigation tree node ID; a text without the area mark is returned as
        /// it is.
        /// </summary>
        public static string DecodeAreaID(this string nodeID)
        {
            return RemoveNodeMark(nodeID, AreaNodeMark);
        }

        /// <summary>A folder ID as a navigation tree node ID; null stays null.</summary>
        public static string EncodeFolderID(this string folderID)
        {
            return folderID == null ? null : FolderNodeMark + folderID;
        }

        /// <summary>
        /// The folder ID of a navigation tree node ID; a text without the folder mark is returned
        /// as it is.
        /// </summary>
        public static string DecodeFolderID(this string nodeID)
        {
            return RemoveNodeMark(nodeID, FolderNodeMark);
        }

        private static string RemoveNodeMark(string nodeID, string mark)
        {
            if (nodeID != null && nodeID.StartsWith(mark, StringComparison.OrdinalIgnoreCase))
                return nodeID.Substring(mark.Length);
            return nodeID;
        }

        /// <summary>
        /// The value a client sends back from a node ID that Json.FormatJsonPropertyValue made:
        /// the null mark gives null, the empty mark an empty string, any other text is
        /// JavaScript-unescaped.
        /// </summary>
        public static string UndoJsonFormatting(this string value)
        {
            if (value == null || value == Json.NullValue)
                return null;
            if (value == Json.EmptyStringValue)
                return string.Empty;
            return Regex.Unescape(value);
        }
    }
}
