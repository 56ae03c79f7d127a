using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Exceptions
{
    /// <summary>
    /// Exception when more than one active modified layouts is experienced.
    /// </summary>
    [Serializable]
    public class ConcurrentLayoutsException : InvalidOperationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConcurrentLayoutsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ConcurrentLayoutsException(string message)
            : base(message)
        {
        }
    }
}
