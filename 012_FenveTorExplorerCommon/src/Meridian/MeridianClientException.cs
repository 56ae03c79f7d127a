/*
 * Declares a serializable exception type whose constructors simply forward an optional message and
 * inner exception to Exception.
 */
using System;

namespace FenveTor.Explorer.Common.Meridian
{
    [Serializable]
    public class MeridianClientException : Exception
    {
        public MeridianClientException()
        {

        }
        public MeridianClientException(String message)
            : base(message)
        {

        }
        /// <summary>
        /// Keeps the causing exception available as InnerException when wrapping it.
        /// </summary>
        public MeridianClientException(String message, Exception innerException)
            : base(message, innerException)
        {
            
        }
    }
}
