/*
 * Exception thrown when a requested user or group cannot be resolved or has no associated account,
 * with the standard constructor set including the serialization one.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.MeridianServices.UserManagement
{
    [Serializable]
    public class UserDBComProxyException : Exception
    {
        public UserDBComProxyException()
        {
        }

        public UserDBComProxyException(string message) : base(message)
        {
        }

        public UserDBComProxyException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Lets the exception be rebuilt from serialized data, which the Serializable attribute
        /// needs when it crosses a remoting or AppDomain boundary.
        /// </summary>
        protected UserDBComProxyException(SerializationInfo serializeInfo, StreamingContext streamingContext) : base(
            serializeInfo, streamingContext)
        {
        }
    }
}
