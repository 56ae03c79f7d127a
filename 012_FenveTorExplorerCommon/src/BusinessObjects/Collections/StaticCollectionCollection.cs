using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// A collection of StaticCollection.
    /// </summary>
    [Serializable]
    public class StaticCollectionCollection : CollectionBase<StaticCollection>
    {

    }
}
