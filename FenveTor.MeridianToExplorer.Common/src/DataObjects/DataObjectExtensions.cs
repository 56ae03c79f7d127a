/*
 * Finds columns by source property name and converts between type systems: vault property types to
 * column DataType values, and those to CLR types. GetSourcePropertyIndex relies on
 * GetSourcePropertyIndexIfAvailable and turns its -1 into an exception; ToDataColumnList builds
 * its columns through ToDataType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using DmsDataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType;

namespace FenveTor.MeridianToExplorer.Common.DataObjects
{
    public static class DataObjectExtensions
    {
        /// <summary>
        /// Index of the column whose source property (the column name for a plain column) is
        /// the given name, ignoring case. A name the columns lack is an error.
        /// </summary>
        public static int GetSourcePropertyIndex(this IEnumerable<DColumn> columns, string propertyName)
        {
            var index = columns.GetSourcePropertyIndexIfAvailable(propertyName);
            if (index < 0)
            {
                throw new ArgumentException("No column for property '" + propertyName + "'.", nameof(propertyName));
            }
            return index;
        }

        /// <summary>As GetSourcePropertyIndex, but -1 when the columns lack the name.</summary>
        public static int GetSourcePropertyIndexIfAvailable(this IEnumerable<DColumn> columns, string propertyName)
        {
            // Counts positions in enumeration order and returns the first match, so of two columns
            // with the same source name only the earlier is ever found. For a MappedDColumn the
            // source name is matched, not the column name: a column DOC_TITLE mapped from Title is
            // found by "Title" only.
            var index = 0;
            foreach (var column in columns)
            {
                if (column.SourcePropertyName.EqualsCi(propertyName)) return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Maps a vault property type onto a column type; any vault type not listed, including
        /// unknown ones, becomes String.
        /// </summary>
        public static DataType ToDataType(this DmsDataType dataType)
        {
            switch (dataType)
            {
                case DmsDataType.Integer:
                case DmsDataType.Int32:
                    // DataType.Integer shares its value with Int, so these columns are Int.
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
                // Long text kinds get TextString, which keeps them apart from the short String
                // columns.
                case DmsDataType.Memo:
                case DmsDataType.LongText:
                case DmsDataType.Text:
                    return DataType.TextString;
                default:
                    return DataType.String;
            }
        }

        public static Type ToClrDataType(this DataType dataType)
        {
            // Aliases share values with the members named here, so case Int also covers Integer,
            // Int32 and TypeInt, and case Bool covers Boolean and Bit. Members not listed, such as
            // String, TextString, Xml, Hexadecimal and Unknown, fall to string.
            switch (dataType)
            {
                case DataType.Int:
                case DataType.Enum32uBit:
                case DataType.S32Bit:
                    return typeof(int);
                case DataType.Long:
                case DataType.Enum:
                case DataType.Int64Bit:
                    return typeof(long);
                case DataType.Decimal:
                case DataType.Currency:
                    return typeof(decimal);
                case DataType.Double:
                case DataType.F64Bit:
                    return typeof(double);
                case DataType.Single:
                case DataType.F32Bit:
                    return typeof(float);
                case DataType.DateTime: return typeof(DateTime);
                case DataType.Bool: return typeof(bool);
                case DataType.Guid: return typeof(Guid);
                case DataType.Binary: return typeof(byte[]);
                case DataType.Object: return typeof(object);
                default: return typeof(string);
            }
        }

        /// <summary>Columns for property definitions: the full property name, its type and length.</summary>
        public static List<DColumn> ToDataColumnList(this IEnumerable<DmsMetaDataDefinition> definitions)
        {
            // Each definition must have a non-empty name, as the DColumn constructor throws
            // otherwise, and its vault type passes through ToDataType.
            return definitions.Select(p => new DColumn(p.Name, p.DataType.ToDataType(), p.Length)).ToList();
        }
    }
}
