namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum PropertyValueKind
    {
        PROPERTYTYPE_STRING = 1,
        PROPERTYTYPE_BYTE = 2,
        PROPERTYTYPE_INT = 3,
        PROPERTYTYPE_LONG = 4,
        PROPERTYTYPE_SINGLE = 5,
        PROPERTYTYPE_DOUBLE = 6,
        PROPERTYTYPE_BOOLEAN = 7,
        PROPERTYTYPE_DATE = 8,
        PROPERTYTYPE_CURRENCY = 9,
        PROPERTYTYPE_BLOB = 10,
        PROPERTYTYPE_PLAINMEMO = 11,
        PROPERTYTYPE_RTFMEMO = 12,
        // Names the meridian proxy (016) uses.
        vtLPWSTR = PROPERTYTYPE_STRING,
        vtFILETIME = PROPERTYTYPE_DATE,
        vtOBINTERFACE = 13,
    }
}
