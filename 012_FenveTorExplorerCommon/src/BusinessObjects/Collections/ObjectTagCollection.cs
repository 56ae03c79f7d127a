using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// A collection of paged object tags.
    /// </summary>
    [Serializable]
    public class ObjectTagCollection : CollectionBase<ObjectTag>
    {
    }
}
