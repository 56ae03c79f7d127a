namespace FenveTor.MeridianToExplorer.Common.DataObjects
{
    /// <summary>
    /// Type of a column of a DTable: the data files carry it, the Explorer side makes its
    /// staging table columns from it. The callers name the same types in several ways; every
    /// name is kept, with the same value where it means the same.
    /// </summary>
    public enum DataType
    {
        Unknown = 0,
        String = 1,
        Integer = 2,
        Long = 3,
        Decimal = 4,
        Double = 5,
        DateTime = 6,
        Boolean = 7,
        Guid = 8,
        Binary = 9,
        Xml = 10,
        LongString = 11,
        Ticks = Long,

        Text = String,
        TextString = String,
        VarChar = String,
        STRING = String,
        TypeString = String,
        Int = Integer,
        Int32 = Integer,
        INTEGER = Integer,
        TypeInt = Integer,
        Int64 = Long,
        BigInteger = Long,
        Number = Long,
        Numeric = Decimal,
        Float = Double,
        Date = DateTime,
        TypeDateTime = DateTime,
        Bool = Boolean,
        BOOLEAN = Boolean,
        Bit = Boolean,
    }
}
