using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks
{
    /// <summary>
    /// Represents an operation task input for a batch operation in the explorer view.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class ExplorerOperationTaskInput : BatchOperationTaskInput
    {
        /// <summary>
        /// Adds the repository, view and category that explorer-based batch operations work
        /// against.
        /// </summary>
        [DataMember]
        public String Repository { get; set; }
        
        [DataMember]
        public String ViewID { get; set; }

        [DataMember]
        public BusinessObjectCategory Category { get; set; }
    }
}
