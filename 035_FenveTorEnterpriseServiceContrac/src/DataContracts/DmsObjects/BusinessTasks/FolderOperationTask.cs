/*
 * Declares task inputs built on ExplorerOperationTaskInput for bulk edits and for security profile
 * assignment, plus a generic two-value pair that can be serialized as a data contract.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks
{
    /// <summary>
    /// The operation task input.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class BulkEditTaskInput : ExplorerOperationTaskInput
    {
        public BulkEditTaskInput() : base() { }
    }

    /// <summary>
    /// A serializable pair of values; AssignSecurityProfileTaskInput holds a list of int pairs of
    /// this type in CategoryRoleIDs.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class TupleNet35<T1, T2>
    {
        public TupleNet35(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        [DataMember]
        public T1 Item1 { get; set; }
        [DataMember]
        public T2 Item2 { get; set; }
    }

    /// <summary>
    /// The security profile assignment task input.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class AssignSecurityProfileTaskInput : ExplorerOperationTaskInput
    {
        public AssignSecurityProfileTaskInput() : base()
        {
            // Both lists start empty, so callers can add to them without null checks.
            // Deserialization skips this constructor, so received lists come only from the
            // payload.
            CategoryRoleIDs = new List<TupleNet35<int, int>>();
            LevelValues = new List<string>();
        }

        [DataMember]
        public int AreaID { get; set; }

        [DataMember]
        public List<string> LevelValues { get; set; }

        [DataMember]
        public List<TupleNet35<int, int>> CategoryRoleIDs { get; set; }

        [DataMember]
        public bool Inherited { get; set; }
    }
}
