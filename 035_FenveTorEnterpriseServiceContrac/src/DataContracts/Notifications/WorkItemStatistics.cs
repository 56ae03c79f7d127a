#region USES
using System;
using System.Collections.Generic;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Container of <see cref="WorkItemExecutionLog"/> items and exception groups
	/// </summary>
	[Serializable]
	public class WorkItemStatistics
	{
		public WorkItemStatistics()
		{
			// Both collections start empty, not null; ActualCount is set separately and is not
			// derived from Items.Count.
			Items = new WorkItemExecutionLogCollection() ;
			Groups = new List<ExceptionMeasure>();
		}

        public int ActualCount { get; set; }

        /// <summary>
        /// Logs collection
        /// </summary>
        public WorkItemExecutionLogCollection Items { get; set; }

        /// <summary>
        /// Groups Collection
        /// </summary>
        public List<ExceptionMeasure> Groups { get; set; }
    }
}
