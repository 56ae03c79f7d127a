/*
 * Declares a serializable exception type with the three standard Exception constructors.
 */
using System;

namespace FenveTor.MeridianProxy
{
    [Serializable]
    public class MeridianProxyException : Exception
    {
        public MeridianProxyException() { }
        public MeridianProxyException(string message) : base(message) { }
        /// <summary>
        /// Keeps the causing exception reachable through InnerException.
        /// </summary>
        public MeridianProxyException(string message, Exception innerException) : base(message, innerException) { }
    }
}
