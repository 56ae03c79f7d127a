using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks
{
    /// <summary>
    /// Represents an operation task input for a batch operation.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class BatchOperationTaskInput : TaskInputBase
    {
        #region Constructor Methods
        /// <summary>
        /// Default constructor.
        /// </summary>
        public BatchOperationTaskInput() : this(null, null) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchOperationTaskInput"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="userData">User data.</param>
        public BatchOperationTaskInput(IEnumerable<BatchOperationItem> items, IDictionary<string, object> userData)
        {
            // Items are copied into a new list, so later changes to the caller's sequence do not
            // affect this input. Null gives an empty collection.
            Items = items != null ? new Collection<BatchOperationItem>(items.ToList()) : new Collection<BatchOperationItem>();
            // Keys are compared case-insensitively, so "Mode" and "mode" are one entry. Copying a
            // source dictionary with two keys that differ only by case throws ArgumentException.
            UserData = userData != null ?
                new Dictionary<string, object>(userData, StringComparer.OrdinalIgnoreCase) :
                new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }
        #endregion

        #region Public Properties

        [DataMember]
        public String CommandName { get; set; }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        [DataMember]
        public Collection<BatchOperationItem> Items { get; set; }

        /// <summary>
        /// Gets or sets the user data.
        /// </summary>
        /// <value>The user data.</value>
        [DataMember]
        public Dictionary<string, object> UserData { get; set; }
        #endregion
    }
}
