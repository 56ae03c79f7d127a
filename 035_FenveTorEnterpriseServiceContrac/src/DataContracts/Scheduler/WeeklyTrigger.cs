/*
 * Weekly schedule: TriggerBase settings plus the weekdays given as integers.
 */
#region USES
using System;
using System.Collections.Generic;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler
{
    [Serializable]
    public class WeeklyTrigger:TriggerBase
    {
        /// <summary>
        /// Null until assigned; no constructor creates it.
        /// </summary>
        public List<int> WeekDays { get; set; }
    }
}
