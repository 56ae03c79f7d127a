/*
 * Wraps the run-as credentials and one of four trigger kinds. Type names which kind is meant. The
 * class itself does not check that only the matching property is set.
 */
#region USES
using System;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler
{
    [Serializable]    
    public class TriggerDto
    {        
        public string UserName {get;set;}        
        
        public string Password { get; set; }
                                          
        /// <summary>
        /// daily, weekly, monthly
        /// </summary>        
        public TriggerType Type { get; set; }

        /// <summary>
        /// Each of these four is null unless assigned.
        /// </summary>
        public DailyTrigger Daily { get; set; }

        public WeeklyTrigger Weekly { get; set; }

        public MonthTrigger Monthly { get; set; }

        public OnceTrigger Once { get; set; }
    }   
}
