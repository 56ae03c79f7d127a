#region USES

#endregion



namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Helpers for <see cref="TaskExecutionStatus"/>
	/// </summary>
	public static class TaskExecutionStatusExtensions
	{
		/// <summary>
		/// True when the task is finished, aborted or failed.
		/// </summary>
		public static bool IsCompleted(this TaskExecutionStatus state)
		{
			// Only Finished, Aborted and Failed return true; PartiallyFailed, like Submitted,
			// Queued and Running, returns false.
			switch (state)
			{
				case TaskExecutionStatus.Aborted:
				case TaskExecutionStatus.Failed:
					return true;
			}
			return state == TaskExecutionStatus.Finished;
		}
	}
}
