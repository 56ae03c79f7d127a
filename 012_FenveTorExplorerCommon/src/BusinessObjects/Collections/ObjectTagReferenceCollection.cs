using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// A collection of paged references object tags.
    /// </summary>
    [Serializable]
    public class ObjectTagReferenceCollection : CollectionBase<ObjectTagReference>
    {
        /// <summary>
        /// Gets or sets the object tag identifier.
        /// </summary>
        /// <value>The object tag identifier.</value>
        public string ObjectTagID { get; set; }
    }
}
