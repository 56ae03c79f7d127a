using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// A collection of Area.
    /// </summary>
    [Serializable]
    public class AreaCollection : CollectionBase<Area>
    {
    }
}
