/*
 * Reads one typed field from a DRecord by property name. Each method first resolves the column
 * index through the owning DTable's GetSourcePropertyIndex, then reads that slot with the record's
 * matching typed getter or a direct conversion. The table and the record must therefore share one
 * column layout.
 */
using System;
using FenveTor.MeridianToExplorer.Common.DataObjects;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud
{
    public static class DTableExtensions
    {
        public static string GetStringValue(this DTable table, DRecord record, string propertyName, string defaultValue = null)
        {
            var index = table.GetSourcePropertyIndex(propertyName);
            var value = record.GetStringValue(index);

            // The fallback applies only when a non-null default is passed. With a null default, an
            // empty or null value is returned unchanged. Example: value "" with default "N/A"
            // returns "N/A", and with no default it returns "".
            if (defaultValue != null)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return defaultValue;
                }
            }

            return value;
        }

        public static short GetInt16Value(this DTable table, DRecord record, string propertyName)
        {
            var index = table.GetSourcePropertyIndex(propertyName);
            // The raw slot value is converted with Convert.ToInt16, so a value outside
            // -32768..32767 throws OverflowException instead of being truncated.
            return Convert.ToInt16(record.Values[index]);
        }

        public static int GetInt32Value(this DTable table, DRecord record, string propertyName)
        {
            var index = table.GetSourcePropertyIndex(propertyName);
            return record.GetInt32Value(index, 0);
        }

        public static long GetInt64Value(this DTable table, DRecord record, string propertyName)
        {
            var index = table.GetSourcePropertyIndex(propertyName);
            return record.GetInt64Value(index, 0);
        }

        public static Guid GetGuidValue(this DTable table, DRecord record, string propertyName)
        {
            var index = table.GetSourcePropertyIndex(propertyName);
            // The explicit cast fails when the record yields no value, so this suits only columns
            // that are always populated; the same holds for GetDateValue below.
            return (Guid)record.GetGuidValue(index);
        }

        public static DateTime GetDateValue(this DTable table, DRecord record, string propertyName)
        {
            var index = table.GetSourcePropertyIndex(propertyName);
            return (DateTime)record.GetDateValue(index);
        }
    }
}
