using FenveTor.Logging;
using System;

namespace FenveTor
{
	/// <summary>
	/// Enterprise Server Logging Facade
	/// </summary>
	public static class LogFacade
	{
		/// <summary>
		/// Writes a message as information.
		/// </summary>
		/// <param name="message">Message to be logged.</param>
		/// <param name="category">Logging category (i.e. Error, Exception, Information)</param>
		public static void WriteInformation(object message, LogCategory category = LogCategory.Information)
		{
			// Normal priority; the category still defaults to Information unless the caller passes
			// one.
			BCEvents.Log.WriteLog(message, category, LogPriority.Normal);
		}

		/// <summary>
		/// Writes a message as error.
		/// </summary>
		/// <param name="message">Message to be logged.</param>
		/// <param name="category">Logging category (i.e. Error, Exception, Information)</param>
		public static void WriteError(object message, LogCategory category = LogCategory.Information)
		{
			// High priority marks an error, though the category keeps the Information default.
			BCEvents.Log.WriteLog(message, category, LogPriority.High);
		}

		/// <summary>
		/// Writes a message as warning.
		/// </summary>
		/// <param name="message">Message to be logged.</param>
		/// <param name="category">Logging category (i.e. Error, Exception, Information)</param>
		public static void WriteWarning(object message, LogCategory category = LogCategory.Information)
		{
			// Low priority marks a warning, again with the Information category by default.
			BCEvents.Log.WriteLog(message, category, LogPriority.Low);
		}

	}
}
