using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Provides information about an individual batch task
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class BatchTaskPayloadItem
    {
        /// <summary>
        /// Gets or sets the task code
        /// </summary>
        [DataMember]
        public string TaskCode { get; set; }

        /// <summary>
        /// Gets or sets the task data
        /// </summary>
        [DataMember]
        public TaskInputBase TaskData { get; set; }

        /// <summary>
        /// Continue on fail
        /// </summary>
        [DataMember]
        public bool ContinueOnFail { get; set; }
    }
}
