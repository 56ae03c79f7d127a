/*
 * Records one timing sample of a task module on a thread: elapsed time and its share of the total.
 */
#region USES
using System;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Task performance measure
	/// </summary>
	[Serializable]
	public class PerfMeasure
    {
        public string Module { get; set; }
        public string ThreadID { get; set; }
        public long Elapsed { get; set; }
        public double Percentage { get; set; }
    }
}
