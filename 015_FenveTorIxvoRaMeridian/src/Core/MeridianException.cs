using System;
using System.Runtime.Serialization;

namespace FenveTor.IxvoRa.Meridian
{
    /// <summary>
    /// Raised for failures of the vault server; the server's own exception is the inner exception.
    /// </summary>
    [Serializable]
    public class MeridianException : Exception
    {
        public MeridianException() { }

        public MeridianException(string message) : base(message) { }

        public MeridianException(string message, Exception innerException) : base(message, innerException) { }

        protected MeridianException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
