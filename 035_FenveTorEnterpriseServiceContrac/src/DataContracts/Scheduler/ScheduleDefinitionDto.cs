#region USES
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler
{
    [Serializable]    
    public class ScheduleDefinitionDto
    {
        public ScheduleDefinitionDto()
        {
            // Runs on plain construction; BinaryFormatter skips constructors, so its copies keep
            // whatever mode was serialized.
            ExecMode = ExecProcessModel.OSMode;
        }
        /// <summary>
        /// Database unique key
        /// </summary>
        public string DbRowID { get; set; }
                          
        /// <summary>
        /// String guid
        /// </summary>
        public string UniqueID { get; set; }
        
        /// <summary>
        /// user name and domain
        /// </summary>
        public string UserName { get; set; }
        
        /// <summary>
        /// Name of the task
        /// </summary>
        public string TaskName { get; set; }
        
        public ExecProcessModel ExecMode { get; set; }
        
        /// <summary>
        /// Carried as given; no time zone handling is done here.
        /// </summary>
        public DateTime Modified { get; set; }
                
        /// <summary>
        /// definition
        /// </summary>
        public DmsSpecification Source { get; set; }
        
        /// <summary>
        /// DMS specification
        /// </summary>
        public DmsSpecification Target { get; set; }
        
        /// <summary>
        /// Schedules sub class determinist
        /// </summary>
        public ScheduledTaskType Type { get; set; }

        /// <summary>
        /// other bits of task
        /// </summary>
        public string OtherTaskData { get; set; }
        
    }
}
