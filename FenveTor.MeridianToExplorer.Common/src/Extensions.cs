using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DmsDataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;

namespace FenveTor.MeridianToExplorer.Common
{
    public static class Extensions
    {
        /// <summary>Equal ignoring case; two nulls are equal.</summary>
        public static bool EqualsCi(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Index of the column whose source property (the column name for a plain column) is
        /// the given name, ignoring case; -1 when there is none.
        /// </summary>
        public static int GetSourcePropertyIndex(this IEnumerable<DColumn> columns, string propertyName)
        {
            var index = 0;
            foreach (var column in columns)
            {
                if (column.SourcePropertyName.EqualsCi(propertyName)) return index;
                index++;
            }
            return -1;
        }

        public static bool IsNullOrDbNull(this object value)
        {
            return value == null || value is DBNull;
        }

        public static object TrimIfString(this object value)
        {
            return value is string s ? s.Trim() : value;
        }

        /// <summary>Takes up to count items off the front of the list and returns them.</summary>
        public static List<T> PopRange<T>(this List<T> list, int count)
        {
            count = Math.Max(0, Math.Min(count, list.Count));
            var items = list.GetRange(0, count);
            list.RemoveRange(0, count);
            return items;
        }

        public static DataType ToDataType(this DmsDataType dataType)
        {
            switch (dataType)
            {
                case DmsDataType.Integer:
                case DmsDataType.Int32:
                    return DataType.Integer;
                case DmsDataType.LongInteger:
                    return DataType.Long;
                case DmsDataType.Decimal:
                case DmsDataType.Money:
                case DmsDataType.Currency:
                case DmsDataType.CurrencyKeyword:
                case DmsDataType.DecimalKeyword:
                    return DataType.Decimal;
                case DmsDataType.Double:
                    return DataType.Double;
                case DmsDataType.DateTime:
                case DmsDataType.Time:
                    return DataType.DateTime;
                case DmsDataType.Boolean:
                    return DataType.Boolean;
                case DmsDataType.Guid:
                    return DataType.Guid;
                case DmsDataType.BinaryLargeObject:
                    return DataType.Binary;
                case DmsDataType.Memo:
                case DmsDataType.LongText:
                    return DataType.LongString;
                default:
                    return DataType.String;
            }
        }

        public static Type ToClrDataType(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.Integer: return typeof(int);
                case DataType.Long: return typeof(long);
                case DataType.Decimal: return typeof(decimal);
                case DataType.Double: return typeof(double);
                case DataType.DateTime: return typeof(DateTime);
                case DataType.Boolean: return typeof(bool);
                case DataType.Guid: return typeof(Guid);
                case DataType.Binary: return typeof(byte[]);
                default: return typeof(string);
            }
        }

        /// <summary>Columns for property definitions: the full property name, its type and length.</summary>
        public static List<DColumn> ToDataColumnList(this IEnumerable<DmsMetaDataDefinition> definitions)
        {
            return definitions.Select(p => new DColumn(p.Name, p.DataType.ToDataType(), p.Length)).ToList();
        }
    }
}
