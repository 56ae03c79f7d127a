#region USES
using System;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler
{
    [Serializable]    
    public abstract class TriggerBase
    {
        /// <summary>
        /// StartDate and the two start strings are independent members; nothing here keeps them
        /// consistent.
        /// </summary>
        public DateTime StartDate { get; set; }
        
        /// <summary>
        /// Local US format, greenwich
        /// </summary>
        public string StartDateString { get; set; }
        
        public string StartTimeString { get; set; }
        
        /// <summary>
        /// Allows using the end date and end time to base the scheduled task start boundary on the client's computer's time zone. If false, the start boundary is based on the client's computer's time zone
        /// </summary>
        public bool SynchronizeTimeZones { get; set; }

        /// <summary>
        /// 1= Every Day, 2 = Every Other Day...
        /// </summary>
        public int RecurFrequency { get; set; }
        
        /// <summary>
        /// Each Allow flag pairs with the value after it; the value is carried even when its flag
        /// is false.
        /// </summary>
        public bool AllowRepeating { get; set; }

        public RepetitionPattern Repetition { get; set; }

        /// <summary>
        /// Allow or prevent task to be ran on random delay
        /// </summary>
        public bool AllowRandomDelay { get; set; }
        
        /// <summary>
        /// Random delay amount
        /// </summary>
        public RepeatFrequency RandomDelay { get; set; }
        
        public bool AllowExecutionTimeLimit { get; set; }
        
        public RepeatFrequency ExecutionTimeLimit { get; set; }
        
        public bool AllowEndBoundary { get; set; }
        
        /// <summary>
        /// EndBoundary is a separate DateTime and is not computed from these strings here.
        /// </summary>
        public string EndBoundaryDate { get; set; }
        
        public string EndBoundaryTime { get; set; }

         /// <summary>
        /// Concatenation of end date and end time
        /// </summary>
        public DateTime EndBoundary { get; set; }
    }
}
