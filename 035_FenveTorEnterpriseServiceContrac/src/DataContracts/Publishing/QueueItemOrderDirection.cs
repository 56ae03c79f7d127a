/*
 * Gives a sort direction for queue items, 0 ascending and 1 descending; Ascending and Descending
 * reuse those values.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum QueueItemOrderDirection
    {
        [EnumMember]
        Asc = 0,
        [EnumMember]
        Desc = 1,
        // Names used by 007 (data layer).
        Ascending = Asc,
        Descending = Desc
    }
}
