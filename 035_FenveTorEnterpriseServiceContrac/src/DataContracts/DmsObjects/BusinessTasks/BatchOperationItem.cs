using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks
{
    /// <summary>
    /// Represents an item of a batch operation.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class BatchOperationItem
    {
        /// <summary>
        /// The id for the BOT.
        /// </summary>
        [DataMember]
        public String ID { get; set; }

        /// <summary>
        /// The name of the BOT.
        /// </summary>
        [DataMember]
        public String Name { get; set; }

        #region override ToString()
        /// <summary>
        /// A short name of the BOT.
        /// </summary>
        /// <returns>
        /// A string that represents the <see cref="BatchOperationItem"/>.
        /// </returns>
        public override string ToString()
        {
            // Returns null when Name is not set. BatchOperationOutputItem falls back to ID
            // instead.
            return Name;
        }
        #endregion
    }
}
