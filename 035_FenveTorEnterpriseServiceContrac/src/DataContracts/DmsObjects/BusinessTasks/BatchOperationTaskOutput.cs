using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks
{
    /// <summary>
    /// Represents an operation task output for a batch operation.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class BatchOperationTaskOutput
    {

        #region Constructor Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchOperationTaskOutput"/> class.
        /// </summary>
        public BatchOperationTaskOutput()
        {
            // The same reset runs on construction and before deserialization, so Items is never
            // left null if the message omits it.
            OnDeserializing();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the batch cache ID.
        /// </summary>
        /// <value>The batch cache ID.</value>
        [DataMember]
        public String OperationID { get; set; }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        [DataMember]
        public Collection<BatchOperationOutputItem> Items { get; set; }
        #endregion 
        
        #region On Deserializing
        /// <summary>
        /// DataContractSerializer skips constructors, so without this hook a deserialized output
        /// could have a null Items collection.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            Items = new Collection<BatchOperationOutputItem>();
        }
        #endregion
    }
}
