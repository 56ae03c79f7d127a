namespace FenveTor.Logging
{
    /// <summary>
    /// How urgent a log entry is. High and above are written as errors, Low as warnings, the
    /// rest as information. Names that callers use for the same level share its value.
    /// </summary>
    public enum LogPriority
    {
        Lowest = 0,
        Debugging = Lowest,
        Low = 1,
        Warning = Low,
        Normal = 2,
        Medium = Normal,
        Info = Normal,
        Information = Normal,
        Messages = Normal,
        High = 3,
        Error = High,
        ErrorMessage = High,
        Highest = 4
    }
}
