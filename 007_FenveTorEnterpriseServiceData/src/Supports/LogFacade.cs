/*
 * Writes messages to the shared event log under the Exception category. The three helpers differ
 * only in priority, which is High for errors, Medium for warnings and Low for info.
 */
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Data.Supports
{   
	internal static class LogFacade
	{
		internal static void WriteErrorToEventLog(object message)
		{
			BCEvents.Log.WriteLog(message, LogCategory.Exception, LogPriority.High);

		}

		internal static void WriteWarningToEventLog(object message)
		{
			BCEvents.Log.WriteLog(message, LogCategory.Exception, LogPriority.Medium);
		}
		
		internal static void WriteInfoToEventLog(object message)
		{
			BCEvents.Log.WriteLog(message, LogCategory.Exception, LogPriority.Low);
		}
	}
}
