using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Exceptions
{
    /// <summary>
    /// Represents an exception in configured client and server licensing.
    /// </summary>
    [Serializable]
    public class LicenseException : InvalidOperationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public LicenseException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public LicenseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
