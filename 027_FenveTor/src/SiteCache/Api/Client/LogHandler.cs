namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// Log event callback function
    /// </summary>
    /// <param name="logType">One of the LogType values that defines the type of log message.</param>
    /// <param name="logString">Text of the log.</param>
    public delegate void LogHandler(LogType logType, string logString);

    /// <summary>
    /// Values are implicit, from Success = 0 to Error = 3. Reordering them changes what existing
    /// LogHandler receivers see.
    /// </summary>
    public enum LogType
    {
        Success,
        Info,
        Warning,
        Error
    }
}
