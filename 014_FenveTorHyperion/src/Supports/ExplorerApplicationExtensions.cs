namespace FenveTor.Hyperion.Supports
{
    using System;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

    /// <summary>
    /// Conversions between the client's and the server's forms of Explorer values.
    /// </summary>
    public static partial class ExplorerApplicationExtensions
    {
        // A client view ID is the mark of the mode the client shows a repository view in, followed
        // by the view's server ID (its InternalID), e.g. "DOC_7": the form in which the Enterprise
        // Service lists the views (DaldeVikConfigurationService) and keys saved searches.
        public const string DocumentViewMark = "DOC_";
        public const string ObjectTagViewMark = "TAG_";
        public const string AreaViewMark = "AREA_";

        /// <summary>
        /// The server form (the repository view's InternalID) of a view ID that came through a
        /// URL: undoes BCHandlerBase.EscapeRouteString ("~0x25" "%", "~0x26" "&amp;", "~0x2B" "+")
        /// and drops the mode mark.
        /// </summary>
        public static string ToServerViewRepresentation(this string clientViewID)
        {
            return RemoveViewModeMark(clientViewID
                ?.Replace("~0x26", "&")
                ?.Replace("~0x2B", "+")
                ?.Replace("~0x25", "%"));
        }

        /// <summary>
        /// The mode that a client view ID marks (the mark is matched ignoring case); Unknown for
        /// an ID without a mark.
        /// </summary>
        public static BusinessObjectCategory GetViewMode(this string clientViewID)
        {
            if (clientViewID == null)
                return BusinessObjectCategory.Unknown;
            if (clientViewID.StartsWith(DocumentViewMark, StringComparison.OrdinalIgnoreCase))
                return BusinessObjectCategory.Document;
            if (clientViewID.StartsWith(ObjectTagViewMark, StringComparison.OrdinalIgnoreCase))
                return BusinessObjectCategory.ObjectTag;
            if (clientViewID.StartsWith(AreaViewMark, StringComparison.OrdinalIgnoreCase))
                return BusinessObjectCategory.Area;
            return BusinessObjectCategory.Unknown;
        }

        /// <summary>The client ID of the document side of a view, from its server or client ID.</summary>
        public static string ToClientSideDocumentViewID(this string viewID)
        {
            return viewID == null ? null : DocumentViewMark + RemoveViewModeMark(viewID);
        }

        /// <summary>The client ID of the object tag side of a view, from its server or client ID.</summary>
        public static string ToClientSideObjectTagViewID(this string viewID)
        {
            return viewID == null ? null : ObjectTagViewMark + RemoveViewModeMark(viewID);
        }

        /// <summary>The view ID without its mode mark (unchanged when it has none).</summary>
        public static string RemoveViewModeMark(string viewID)
        {
            switch (viewID.GetViewMode())
            {
                case BusinessObjectCategory.Document: return viewID.Substring(DocumentViewMark.Length);
                case BusinessObjectCategory.ObjectTag: return viewID.Substring(ObjectTagViewMark.Length);
                case BusinessObjectCategory.Area: return viewID.Substring(AreaViewMark.Length);
                default: return viewID;
            }
        }
    }
}
