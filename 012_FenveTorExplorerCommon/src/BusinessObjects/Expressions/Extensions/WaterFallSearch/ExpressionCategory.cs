using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch
{
    /// <summary>
    /// The types of category in expression dealing with direction of the search.
    /// </summary>
    [Serializable]
    public enum ExpressionCategory
    {
        /// <summary>
        /// The category represent document.
        /// </summary>
        Document,

        /// <summary>
        /// The category represents objectTag.
        /// </summary>
        ObjectTag,

        /// <summary>
        /// Documents and object tags which are relating to the result of the previous document search.
        /// </summary>
        DocumentToObjectTag,

        /// <summary>
        /// ObjectTags and documents which are relating to the result of the previous object tag search.
        /// </summary>
        ObjectTagToDocument,

        /// <summary>
        /// Documents which reference the result of the previous object tag search as its outgoing reference.
        /// </summary>
        IncomingDocuments,

        /// <summary>
        /// Documents which the result of the previous object tag search has reference to. The
        /// found documents and the object tags are incoming references.
        /// </summary>
        OutgoingDocuments,

        /// <summary>
        /// Object tags which reference the result of the previous document search as its outgoing reference.
        /// </summary>
        IncomingObjectTags,

        /// <summary>
        /// Object tags which the result of the previous document search has reference to. The 
        /// found object tags and the documents are incoming references.
        /// </summary>
        OutgoingObjectTags,
        // Names the Explorer server (013) uses.
        Blank = 8,
        ByDocument = 9,
        ByDocumentCommon = 10,
        ByDocumentIncomingRef = 11,
        ByDocumentOutgoingRef = 12,
        ByObjectTagCommon = 13,
        ByObjectTagIncomingRef = 14,
        ByObjectTagOutgoingRef = 15,
    }
}
