using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// A collection of paged references documents.
    /// </summary>
    [Serializable]
    public class DocumentReferenceCollection : CollectionBase<DocumentReference>
    {
        /// <summary>
        /// Gets or sets the document identifier.
        /// </summary>
        /// <value>The document identifier.</value>
        public string DocumentID { get; set; }
    }
}
