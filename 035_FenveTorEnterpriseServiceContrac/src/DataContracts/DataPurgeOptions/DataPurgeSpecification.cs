using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions
{
    /// <summary>
    /// Represents the data purge specification.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class DataPurgeSpecification
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DataPurgeSpecification()
        {
            // Each purge area gets its own fresh options object from Defaut, so a new
            // specification purges nothing until it is configured. Changing one area's options
            // never affects another.
            Alert = DataPurgeOptionsDto.Defaut();
            AuditTrail = DataPurgeOptionsDto.Defaut();
            PublishQueue = DataPurgeOptionsDto.Defaut();
            TaskExecutionLogs = DataPurgeOptionsDto.Defaut();
            EventLogs = DataPurgeOptionsDto.Defaut();
        }

        /// <summary>
        /// Alert data purge options.
        /// </summary>
        [DataMember]
        public DataPurgeOptionsDto Alert { get; set; }

        /// <summary>
        /// Audit trail data purge options.
        /// </summary>
        [DataMember]
        public DataPurgeOptionsDto AuditTrail { get; set; }

        /// <summary>
        /// Publish queue data purge options.
        /// </summary>
        [DataMember]
        public DataPurgeOptionsDto PublishQueue { get; set; }

        /// <summary>
        /// Task execution logs data purge options.
        /// </summary>
        [DataMember]
        public DataPurgeOptionsDto TaskExecutionLogs { get; set; }

        /// <summary>
        /// Event logs data purge options.
        /// </summary>
        [DataMember]
        public DataPurgeOptionsDto EventLogs { get; set; }
    }
}
