namespace FenveTor.Hyperion.Supports
{
    using System;

    /// <summary>
    /// Logging of exceptions that an API method reports to the client instead of throwing.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>Writes the exception (message and stack) to the server log as an error.</summary>
        public static void WriteError(this Exception exception)
        {
            LogFacade.WriteError(exception);
        }
    }
}
