/*
 * Wraps exceptions of a fixed set of types in an EdmException that keeps the original message and
 * holds the original as inner exception; any other exception is returned unchanged. Subclasses are
 * wrapped too, because the test uses IsInstanceOfType, so an ArgumentNullException is wrapped as
 * an ArgumentException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using FenveTor.IxvoRa.Meridian;

namespace IXMEFEN.MeridianEdm.Domain.ExceptionHandling
{
    [ExcludeFromCodeCoverage]
    public class ExceptionMapper : IExceptionMapper
    {
        private static readonly Type[] KnownExceptions = new[]
        {
            typeof (ArgumentException),
            typeof (NotSupportedException),
            typeof (FormatException),
            typeof (System.Collections.Generic.KeyNotFoundException),
            typeof (MeridianException)
        };

        public Exception Map(Exception exception)
        {
            if (exception == null)
                throw new ArgumentNullException("exception");

            if (KnownExceptions.Any(x => x.IsInstanceOfType(exception)))
                return new EdmException(exception.Message, exception);

            return exception;
        }
    }
}
