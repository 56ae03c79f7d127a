namespace FenveTor.MeridianToExplorer.Common.DataObjects
{
    /// <summary>
    /// Type of a column of a DTable: the data files carry it, the Explorer side makes its
    /// staging table columns from it (each database switches on the distinct members). The
    /// callers name the same types in several ways; every name is kept, with the same value
    /// where it means the same.
    /// </summary>
    public enum DataType
    {
        Unknown = 0,
        String = 1,
        TextString = 2,
        Bool = 3,
        DateTime = 4,
        Long = 5,
        Int = 6,
        Currency = 7,
        Double = 8,
        Decimal = 9,
        Single = 10,
        Binary = 11,
        Object = 12,
        Xml = 13,
        Guid = 14,
        // The vault's own names of property types.
        Enum = 20,
        Enum32uBit = 21,
        F32Bit = 22,
        F64Bit = 23,
        Int64Bit = 24,
        S32Bit = 25,
        Hexadecimal = 26,

        // Long text.
        LongString = TextString,
        Text = TextString,
        VarChar = String,
        STRING = String,
        TypeString = String,
        Integer = Int,
        Int32 = Int,
        INTEGER = Int,
        TypeInt = Int,
        Int64 = Long,
        BigInteger = Long,
        Number = Long,
        Ticks = Long,
        Numeric = Decimal,
        Float = Double,
        Date = DateTime,
        TypeDateTime = DateTime,
        Boolean = Bool,
        BOOLEAN = Bool,
        Bit = Bool,
    }
}
