using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// A collection of paged documents.
    /// </summary>
    [Serializable]
    public class DocumentCollection : CollectionBase<Document>
    {
    }
}
