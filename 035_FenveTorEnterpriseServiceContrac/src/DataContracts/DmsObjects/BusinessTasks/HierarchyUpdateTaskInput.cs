using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks
{
    /// <summary>
    /// Represents an operation task input for a batch operation.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class HierarchyUpdateTaskInput : ExplorerOperationTaskInput
    {
        #region Constructor Methods

        /// <summary>
        /// Default constructor.
        /// </summary>
        public HierarchyUpdateTaskInput() : base()
        {
            // Starts empty so values can be added in order right away.
            LevelValues = new List<string>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Area id for the hierarchy.
        /// </summary>
        [DataMember]
        public int AreaID { get; set; }

        /// <summary>
        /// In case a document's property is duplicated you need provide the values
        /// in this collection in the ordinal position that the document was retrieved.
        /// </summary>
        [DataMember]
        public List<string> LevelValues { get; set; }
        #endregion
    }
}
