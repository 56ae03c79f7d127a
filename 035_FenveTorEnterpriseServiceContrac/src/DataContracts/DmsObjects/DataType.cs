using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Enumeration of data types that a document property can be classified
    /// </summary>
    [System.Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum DataType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a defined data type and marks an unset value.
        /// </summary>
        [EnumMember]
        String = 1,
        [EnumMember]
        Memo = 2,
        [EnumMember]
        Integer = 3,
        [EnumMember]
        LongInteger = 4,
        [EnumMember]
        Decimal = 5,
        [EnumMember]
        DateTime = 6,
        [EnumMember]
        Boolean = 7,
        [EnumMember]
        Keyword = 8,
        [EnumMember]
        Guid = 9,
        [EnumMember]
        Double = 10,
        [EnumMember]
        UserName = 11,
        // 012's names (Explorer property definitions).
        [EnumMember]
        BinaryLargeObject = 12,
        AnsiString = String,
        Float = Double,
        Date = DateTime,
        // 038's names (mapping expressions).
        [EnumMember]
        List = 13,
        [EnumMember]
        LongText = 14,
        [EnumMember]
        Text = 15,
        Long = LongInteger
    }
}
