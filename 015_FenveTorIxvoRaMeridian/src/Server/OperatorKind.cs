namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Several aliases share each OP_* value, so ToString on a value such as 1 may return any of
    /// its names.
    /// </summary>
    public enum OperatorKind
    {
        OP_EQUALS = 1,
        OP_LESS = 2,
        OP_MORE = 3,
        OP_LESS_EQUAL = 4,
        OP_MORE_EQUAL = 5,
        OP_NOT_EQUAL = 6,
        OP_LIKE = 7,
        OP_NOT_LIKE = 8,
        OP_EMPTY = 9,
        OP_NOT_EMPTY = 10,
        OP_CONTAINS = 11,
        OP_NOT_CONTAINS = 12,
        OP_STARTSWITH = 13,
        OP_NOT_STARTSWITH = 14,
        OP_DOSWILDCARD = 15,
        /// <summary>
        /// The values 16 and 17 are unassigned, and the date operators start at 18.
        /// </summary>
        OP_DATE_EQUALS = 18,
        OP_DATE_NOT_EQUAL = 19,
        // Names the meridian proxy (016) uses.
        opIsChecked = 20,
        opIsUnchecked = 21,
        // Names the EDM domain (034) uses.
        Equal = OP_EQUALS,
        NullEqual = OP_EMPTY,
        Not = OP_NOT_EQUAL,
        // Names the vault module (009) uses.
        OP_equal = OP_EQUALS,
        OP_not_equal = OP_NOT_EQUAL,
        Like = OP_LIKE,
        Empty = OP_EMPTY,
        Equals = OP_EQUALS,
        // Names the package part (010) uses.
        opEqualTo = OP_EQUALS,
        opIsEmpty = OP_EMPTY,
        // Name the vault-to-Explorer export (018) uses.
        opEquals = OP_EQUALS,
    }
}
