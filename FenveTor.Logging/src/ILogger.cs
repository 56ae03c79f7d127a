namespace FenveTor.Logging
{
    /// <summary>
    /// Writes one log entry.
    /// </summary>
    public interface ILogger
    {
        void WriteLog(object message, LogCategory category, LogPriority priority);
    }
}
