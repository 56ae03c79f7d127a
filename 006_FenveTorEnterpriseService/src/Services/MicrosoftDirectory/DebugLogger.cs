/*
 * Static helpers write messages to the Microsoft Directory Service log category at Information,
 * Warning or Error priority, and tag each message with an "MSDS: " prefix.
 */
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Services.MicrosoftDirectory
{
    public static class DebugLogger
    {
        private static void DebugWriteLog(object message, LogPriority priority)
        {
            // string.Concat treats a null message as empty, so a null message logs just the
            // prefix.
            message = string.Concat("MSDS: ", message);
            BCEvents.Log.WriteLog(message, LogCategory.MSDirectoryService, priority);
        }

        public static void WriteInformation(object message)
        {
            DebugWriteLog(message, LogPriority.Information);
        }

        public static void WriteWarning(object message)
        {
            DebugWriteLog(message, LogPriority.Warning);
        }

        public static void WriteError(object message)
        {
            DebugWriteLog(message, LogPriority.Error);
        }
    }
}
