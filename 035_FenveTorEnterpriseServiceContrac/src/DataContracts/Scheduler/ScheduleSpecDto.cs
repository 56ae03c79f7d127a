#region USES
using System;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler
{
    [Serializable]    
    public class ScheduleSpecDto
    {
        /// <summary>
        /// Generated internaly, unique ID
        /// </summary>
        public string UniqueID { get; set; }
        
        
        /// <summary>
        /// Name of the scheduled task
        /// </summary>
        public string Name { get; set; }

       
        /// <summary>
        /// Task description
        /// </summary>
        public string Description { get; set; }
        
        /// <summary>
        /// Is task running right now or not.
        /// </summary>
        public bool Running { get; set; }

        
        /// <summary>
        /// Wether this task will be ran by timer or not.
        /// </summary>
        public bool Enabled { get; set; }
        
        /// <summary>
        /// Unset dates stay DateTime.MinValue; NeverRunBefore is a separate flag and is not derived
        /// from LastRunTime.
        /// </summary>
        public DateTime LastRunTime { get; set; }
        
        public DateTime NextRunTime { get; set; }
        
        public bool NeverRunBefore { get; set; }
        
        public int NumberOfMissedRun { get; set; }
        
        /// <summary>
        /// Free-text state, separate from the Running flag.
        /// </summary>
        public string State { get; set; }
                                 
        /// <summary>
        /// human readabla
        /// </summary>
        public string TriggerString { get; set; }
        
        public string Path { get; set; }

        public string UITaskDisplayName { get; set; }


        public string TargetClusterName { get; set; }

        public ScheduledTaskType Type { get; set; }

        /// <summary>
        /// Null unless set; TriggerString is separate text and is not generated from it here.
        /// </summary>
        public TriggerDto Trigger { get; set; }
    }
}
