/*
 * Converts a parameter value to the CLR type used for a property data type, always through the
 * invariant culture so number and date text parse the same on any server locale. Null and DBNull
 * come back untouched, as does any value whose data type has no case of its own.
 */
using System;
using System.Globalization;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.ExplorerServer.Data.Common
{
    /// <summary>
    /// Converts a parameter value to the .NET type that stores values of a property data type.
    /// Types without a fixed .NET type keep the value as it is.
    /// </summary>
    internal static class DataTypeExtensions
    {
        public static object Convert(this DataType dataType, object value)
        {
            // A missing value stays missing here rather than turning into 0, false or an empty
            // string.
            if (value == null || value == DBNull.Value)
            {
                return value;
            }

            // With the invariant culture the text "1.5" converts to 1.5 even where the machine
            // culture uses a comma as decimal separator.
            var culture = CultureInfo.InvariantCulture;
            switch (dataType)
            {
                case DataType.String:
                case DataType.Memo:
                case DataType.Text:
                case DataType.LongText:
                case DataType.Keyword:
                case DataType.Keywords:
                case DataType.UserName:
                case DataType.Char:
                    return System.Convert.ToString(value, culture);
                case DataType.Integer:
                case DataType.Int32:
                    // Text that is not a number throws FormatException, and a value outside the
                    // Int32 range throws OverflowException; neither is caught here.
                    return System.Convert.ToInt32(value, culture);
                case DataType.LongInteger:
                    return System.Convert.ToInt64(value, culture);
                case DataType.Decimal:
                case DataType.Money:
                case DataType.DecimalKeyword:
                case DataType.CurrencyKeyword:
                    return System.Convert.ToDecimal(value, culture);
                case DataType.Double:
                    return System.Convert.ToDouble(value, culture);
                case DataType.DateTime:
                    return System.Convert.ToDateTime(value, culture);
                case DataType.Boolean:
                    return System.Convert.ToBoolean(value, culture);
                case DataType.Guid:
                    // A Guid passes through as it is; anything else is turned into text and
                    // parsed, so text Guid cannot read throws FormatException.
                    return value is Guid ? value : new Guid(System.Convert.ToString(value, culture));
                default:
                    return value;
            }
        }
    }
}
