/*
 * Monthly schedule: integer lists for months and days, or for week specifications with their
 * weekdays.
 */
#region USES
using System;
using System.Collections.Generic;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler
{
    [Serializable]    
    public class MonthTrigger :TriggerBase
    {
        /// <summary>
        /// Not set up in a constructor, so each list is null until it is assigned.
        /// </summary>
        public List<int> Months { get; set; }
        public List<int> Days { get; set; }
        public List<int> WeekSpecification { get; set; }
        public List<int> WeekSpecDays { get; set; }
        /// <summary>
        /// Flag that tells which of the two list pairs above applies.
        /// </summary>
        public bool SpecificDateUsed { get; set; }        
    }
}
