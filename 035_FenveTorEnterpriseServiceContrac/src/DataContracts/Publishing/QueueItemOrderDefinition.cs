using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// Defines sort order for a publish queue item.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
    public class QueueItemOrderDefinition
    {

        /// <summary>
        /// Gets or sets the direction of the sorting (<see cref="QueueItemOrderDirection"/>).
        /// </summary>
        [DataMember]
        public QueueItemOrderDirection Direction { get; set; }

        /// <summary>
        /// Gets or sets the name of the <see cref="QueueItem"/> property to sort on.
        /// </summary>
        [DataMember]
        public string PropertyName { get; set; }
    }
}
