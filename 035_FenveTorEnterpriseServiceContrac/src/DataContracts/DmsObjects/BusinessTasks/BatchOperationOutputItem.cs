/*
 * Reports the outcome of one batch item by adding a Message and a BatchItemStatus to the ID and
 * Name it inherits. Status starts as Pending on construction and, through the OnDeserializing
 * hook, before received members are applied.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks
{
    /// <summary>
    /// Represents an output item.
    /// </summary>
    [Serializable]
    [DataContract(Namespace=ServiceConstants.WS_NAMESPACE)]
    public sealed class BatchOperationOutputItem : BatchOperationItem
    {
        #region Constructor Methods
        /// <summary>
        /// Default constructor.
        /// </summary>
        public BatchOperationOutputItem() : base()
        {
            OnDeserializing();
        }
        #endregion
        
        #region Public Properties

        [DataMember]
        public String Message { get; set; }

        [DataMember]
        public BatchItemStatus Status { get; set; }

        #endregion

        #region On Deserializing
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            Status = BatchItemStatus.Pending;
        }
        #endregion

        #region ToString
        public override string ToString()
        {
            // Shows the status with the name, or with the ID when Name is null or empty; an item
            // with ID "42" and no name gives "Pending - 42".
            return string.Format("{0} - {1}", Status, String.IsNullOrEmpty(Name) ? ID : Name);
        }
        #endregion
    }
}
