using System;

namespace IXMEFEN.MeridianEdm.Domain.ExceptionHandling
{
    public interface IExceptionMapper
    {
        /// <summary>
        /// Maps known exceptions to EdmException so better control of exceptions is granted.
        /// If the exception is not known by the <see cref="IExceptionMapper"/> implementation, return
        /// the exception as it was thrown by BC API.
        /// </summary>
        /// <param name="exception"><see cref="Exception"/> to be mapped</param>
        /// <returns><see cref="Exception"/> Mapped exception</returns>
        Exception Map(Exception exception);
    }
}
