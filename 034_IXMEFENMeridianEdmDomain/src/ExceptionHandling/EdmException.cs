/*
 * Base exception for this domain; ExceptionMapper wraps a fixed set of library exceptions in it,
 * keeping the original as inner exception.
 */
using System;

namespace IXMEFEN.MeridianEdm.Domain.ExceptionHandling
{
    [Serializable]
    public class EdmException : Exception
    {
        public EdmException()
        {
        }

        public EdmException(string message) : base(message)
        {
        }

        public EdmException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
