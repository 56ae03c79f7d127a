/*
 * Lists comparison operators for filter criteria as integer codes: 0 to 13 for the distinct
 * operators and 50 for membership in a set of integers. Most later names are aliases that reuse an
 * earlier member's value, so code that compares or switches on the enum cannot tell them apart,
 * and a switch may list only one of them.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Common
{
    /// <summary>
    /// Auxiliary class used to describe comparison operator between 2 values
    /// </summary>
    [Serializable]
    public enum OperatorKind
    {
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
        [EnumMember]
        NotLike = 7,
        [EnumMember]
        NullOrEmpty = 8,
        [EnumMember]
        NotNullOrEmpty = 9,
        [EnumMember]
        Contains = 10,
        [EnumMember]
        NotContains = 11,
        /// <summary>
        /// Its value of 50 leaves the codes 14 to 49 unused by this enum.
        /// </summary>
        [EnumMember]
        InSetOfInt = 50,
        // Names used by 007 (data layer).
        EqualsTo = Equal,
        /// <summary>
        /// Enum.ToString on a value with several names returns one of those names, and which one is
        /// not fixed.
        /// </summary>
        Equals = Equal,
        NotEqualsTo = NotEqual,
        NotEquals = NotEqual,
        LessThanOrEqual = LessThanEqual,
        GreaterThanOrEqual = GreaterThanEqual,
        LIKE = Like,
        Contain = Contains,
        NotContain = NotContains,
        IsNull = NullOrEmpty,
        IsNotNull = NotNullOrEmpty,
        In = InSetOfInt,
        StartWith = 12,
        NotStartWith = 13
    }
}
