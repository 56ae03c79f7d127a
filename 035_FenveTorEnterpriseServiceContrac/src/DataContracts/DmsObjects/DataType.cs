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
        Long = LongInteger,
        // Names the Explorer server (013) uses.
        Annotation = 16,
        Bool = Boolean,
        Char = 17,
        Clob = Memo,
        CurrencyKeyword = 19,
        Custom = 20,
        Datetime = DateTime,
        DecimalKeyword = 21,
        Document = 22,
        Int = Integer,
        Int32 = 29,
        Int64 = LongInteger,
        KeywordCollection = 23,
        Keywords = 30,
        LOV = 24,
        Large = BinaryLargeObject,
        MemoProperty = Memo,
        Money = 25,
        MultiValue = 26,
        MultiValued = 27,
        MultiValuedProperty = 28,
        // Used by 014 (a user-valued property).
        User = 31,
        // Names the EDM domain (034) uses.
        Time = 32,
        Currency = 33,
        // Name the vault-to-Explorer import (017) uses: a keyword property kept as text.
        KeywordText = 34,
        // Names the vault module (009) uses.
        Binary = BinaryLargeObject,
        LargeBinary = BinaryLargeObject,
        Character = String,
        LargeText = Memo,
        Comment = Memo,
        Numeric = Integer,
        Picture = 34,
        UserDefinedList = List,
        Empty = 35,
        Null = 36,
        // Names the package part (010) uses.
        STRING = String,
        BOOLEAN = Boolean,
        DATETIME = DateTime,
        NUMERIC = Numeric,
        YesNo = Boolean,
        // Name used by 006's DmsManagementService.
        MultiValueString = MultiValue,
        // Names the web application's bulk edit (014 CommandsApi) uses: a property whose value is
        // picked from a list of choices (several may be picked), and one whose value is a document type.
        [EnumMember]
        Choice = 37,
        [EnumMember]
        DocumentType = 38,
        // Names the web application's grid data (014 ExplorerData) uses.
        BooleanList = Boolean,
    }
}
