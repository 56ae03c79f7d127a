using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Configurations
{
    /// <summary>
    /// Input of the task that creates or upgrades a database.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DatabaseCreateTaskInput : TaskInputBase
    {
        [DataMember]
        public DbConnectionSpecification Specification { get; set; }
    }

    /// <summary>
    /// Input of the task that exports the work item logs of one execution.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class LogExportInput : TaskInputBase
    {
        /// <summary>The execution whose logs are exported.</summary>
        [DataMember]
        public string ExecID { get; set; }

        /// <summary>The file written.</summary>
        [DataMember]
        public string ExportPath { get; set; }
    }

    /// <summary>
    /// Input of the task that exports the audit trail records.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class AuditExportInput : TaskInputBase
    {
        /// <summary>The file written.</summary>
        [DataMember]
        public string ExportPath { get; set; }
    }

    /// <summary>
    /// Input of the task that tries the notification channel: it reports a number of work items,
    /// each after a delay, and can be made to fail.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class NotificationDebuggingTaskInput : TaskInputBase
    {
        /// <summary>Delay between two items.</summary>
        [DataMember]
        public int DelayAmt { get; set; }

        [DataMember]
        public int NumberOfItems { get; set; }

        /// <summary>When set, the task ends in failure.</summary>
        [DataMember]
        public bool ForceFail { get; set; }

        [DataMember]
        public NotificationSettings NotificationSettings { get; set; }
    }

    /// <summary>
    /// One entry of the Enterprise Server's event log.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class EventRecordLog
    {
        [DataMember]
        public DateTime Timestamp { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public long InstanceID { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string EventType { get; set; }
    }

    /// <summary>
    /// One page of the event log and the count of all entries that matched.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class EventListLog
    {
        public EventListLog()
        {
            OnDeserializing(default(StreamingContext));
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            Items = new List<EventRecordLog>();
        }

        [DataMember]
        public List<EventRecordLog> Items { get; set; }

        [DataMember]
        public int ActualCount { get; set; }
    }
}
