/*
 * Maps each repository property DataType to the CLR type that holds its values, through one switch
 * in an extension method, so callers can write dataType.GetClrType().
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.Explorer.Common.Converters
{
    /// <summary>
    /// The CLR type that holds values of a repository property data type.
    /// </summary>
    public static class DataTypeExtensions
    {
        public static Type GetClrType(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.Integer:
                    return typeof(int);
                case DataType.LongInteger:
                    return typeof(long);
                case DataType.Decimal:
                // Decimal and Currency both map to decimal.
                case DataType.Currency:
                    return typeof(decimal);
                case DataType.Double:
                    return typeof(double);
                case DataType.DateTime:
                // Time also maps to DateTime, so a time value is held as a full DateTime.
                case DataType.Time:
                    return typeof(DateTime);
                case DataType.Boolean:
                    return typeof(bool);
                case DataType.Guid:
                    return typeof(Guid);
                case DataType.BinaryLargeObject:
                    return typeof(byte[]);
                // Every member not listed above falls back to string.
                default:
                    return typeof(string);
            }
        }
    }
}
