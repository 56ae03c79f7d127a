using System;

namespace FenveTor.Explorer.Common.Supports.ObjectGraphCopy
{
    /// <summary>
    /// Class InstanceProvider.
    /// </summary>
    public abstract class InstanceProvider<T> : IInstanceProvider<T>
    {
        /// <summary>
        /// Gets the <see cref="T:System.Type" /> provided by this instance provider.
        /// </summary>
        /// <value>The provided.</value>
        /// <returns>The <see cref="T:System.Type" /> provided by this instance provider.</returns>
        public Type Provided
        {
            get { return typeof(T); }
        }

        /// <summary>
        /// For the specified object type in the object graph, creates a new object of that same type.
        /// </summary>
        /// <param name="toBeCopied">To be copied.</param>
        /// <returns>System.Object.</returns>
        public object CreateCopy(object toBeCopied)
        {
            // Throws InvalidCastException when toBeCopied is not a T. Null gets through only when
            // T is a reference or nullable type.
            return CreateTypedCopy((T)toBeCopied);
        }

        public abstract T CreateTypedCopy(T toBeCopied);
    }
}
