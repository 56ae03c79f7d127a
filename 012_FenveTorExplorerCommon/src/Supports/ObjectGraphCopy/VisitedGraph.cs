using System;
using System.Collections.Generic;

namespace FenveTor.Explorer.Common.Supports.ObjectGraphCopy
{
    /// <summary>
    /// Class VisitedGraph.
    /// </summary>
    internal class VisitedGraph : Dictionary<object, object>
    {
        /// <summary>
        /// Determines whether the graph contains an element with the specified key.
        /// </summary>
        /// <param name="key">The key to locate.</param>
        /// <returns>True if the key is null or the graph contains an element with the key; otherwise, false.</returns>
        public new bool ContainsKey(object key)
        {
            // Null counts as already visited; the base Dictionary would throw on a null key.
            if (key == null)
                return true;
            return base.ContainsKey(key);
        }

        /// <summary>
        /// Gets the <see cref="System.Object"/> with the specified key.
        /// </summary>
        /// <value>The <see cref="System.Object"/>.</value>
        /// <param name="key">The key.</param>
        /// <returns>System.Object.</returns>
        public new object this[object key]
        {
            get
            {
                // Maps null to null. These members hide the base ones, so calls through a
                // Dictionary reference skip this handling.
                if (key == null)
                    return null;
                return base[key];
            }
        }
    }
}
