using System.Diagnostics;

using FenveTor.EnterpriseService.Common.Supports;

namespace FenveTor.EnterpriseService.Common
{
	public class EnterpriseServerEventLog : EventLog
	{
		protected const string EventLogName = @"GALDALIA Application Events";

		protected EnterpriseServerEventLog(string source)
			: base(EventLogName, ".", source)
		{
			// 20480 KB is a 20 MB cap, the same limit the installer applies on commit. Mono's
			// event logs (MONO_EVENTLOG_TYPE local or null) cannot set a size policy: they keep
			// their own.
			try
			{
				MaximumKilobytes = 20480;
			}
			catch (System.NotSupportedException)
			{
			}
		}
	}

	/// <summary>
	/// Installer class for the server event logger.
	/// </summary>
	public class EnterpriseServerEventLogInstaller : EventLogInstaller
	{
		/// <summary>
		/// serverEventLogInstaller default constructor.
		/// </summary>
		public EnterpriseServerEventLogInstaller()
		{
		}

		/// <summary>
		/// Sets the overflow policy and the maximum size of the event log once the installation is committed.
		/// </summary>
		/// <param name="savedState">The state of the computer after the installation.</param>
		protected override void OnCommitted(System.Collections.IDictionary savedState)
		{
			EventLog eventLog = new EventLog(Log);
			// Old entries are overwritten when the log is full; the retention argument 0 is the
			// value that overwrite policy calls for.
			eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
			eventLog.MaximumKilobytes = 20480;
			base.OnCommitted(savedState);
		}
	}
}
