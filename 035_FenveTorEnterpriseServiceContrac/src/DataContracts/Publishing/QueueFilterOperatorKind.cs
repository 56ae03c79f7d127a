using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// Auxiliary class used to describe comparison operator between 2 values in
    /// criteria for queue items
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum QueueFilterOperatorKind
    {
        /// <summary>
        /// Same numbers as the matching members of OperatorKind from 0 to 6.
        /// </summary>
        [EnumMember]
        Equal = 0,
        [EnumMember]
        NotEqual = 1,
        [EnumMember]
        LessThan = 2,
        [EnumMember]
        GreaterThan = 3,
        [EnumMember]
        LessThanEqual = 4,
        [EnumMember]
        GreaterThanEqual = 5,
        [EnumMember]
        Like = 6,
        // Names used by 007 (data layer).
        LessThanOrEqual = LessThanEqual,
        GreaterThanOrEqual = GreaterThanEqual,
        Contains = 7,
        // Name used by 014 (web application).
        Equals = Equal
    }
}
