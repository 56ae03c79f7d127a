using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// Represents a collection of generic object.
    /// </summary>
    [Serializable]
    public class PropertyValueCollection : CollectionBase<Object>
    {
    }
}
