/*
 * Holds one row as a mutable list of untyped values and reads them back as typed values. Every
 * getter goes through ValueAt, which turns an index outside the list, null and DBNull into null,
 * so each getter handles that empty case first and then converts with the invariant culture; text
 * that cannot be converted throws from Convert, Guid.Parse or DateTime.Parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FenveTor.MeridianToExplorer.Common.DataObjects
{
    /// <summary>
    /// One row of a DTable: the values in the order of the table's columns. Null and DBNull both
    /// mean "no value"; the typed getters give their default for them.
    /// </summary>
    [Serializable]
    public class DRecord
    {
        public DRecord()
        {
            Values = new List<object>();
        }

        public DRecord(IEnumerable<object> values)
        {
            // The values are copied into a new list, so later changes to the given sequence do not
            // reach the record; null gives an empty record.
            Values = values?.ToList() ?? new List<object>();
        }

        /// <summary>
        /// The list itself is exposed: DTable inserts values into it directly when it adds a
        /// calculated column.
        /// </summary>
        public List<object> Values { get; }

        public int Count => Values.Count;

        public void AddValue(object value)
        {
            Values.Add(value);
        }

        /// <summary>Adds the value, or valueIfNull when it is null or DBNull.</summary>
        public void AddValue(object value, object valueIfNull)
        {
            Values.Add(value.IsNullOrDbNull() ? valueIfNull : value);
        }

        /// <summary>Adds a date as its ticks; anything that is no date as null.</summary>
        public void AddDateTimeValueAsTicks(object value)
        {
            Values.Add(value is DateTime date ? (object)date.Ticks : null);
        }

        public void AddValueRange(IEnumerable<object> values)
        {
            Values.AddRange(values);
        }

        private object ValueAt(int index)
        {
            // An index outside the record (e.g. -1 for a column the table lacks) has no value.
            if (index < 0 || index >= Values.Count) return null;
            var value = Values[index];
            return value.IsNullOrDbNull() ? null : value;
        }

        public string GetStringValue(int index)
        {
            var value = ValueAt(index);
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public int GetInt32Value(int index, int defaultValue)
        {
            var value = ValueAt(index);
            // Blank text counts as no value; other text must be a whole number, so "12" gives 12
            // and "abc" throws.
            if (value is string s && string.IsNullOrWhiteSpace(s)) return defaultValue;
            return value == null ? defaultValue : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public long GetInt64Value(int index, long defaultValue)
        {
            var value = ValueAt(index);
            if (value is string s && string.IsNullOrWhiteSpace(s)) return defaultValue;
            return value == null ? defaultValue : Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public bool GetBooleanValue(int index, bool defaultValue = false)
        {
            var value = ValueAt(index);
            switch (value)
            {
                case null: return defaultValue;
                case bool b: return b;
                // "true" or "False" parse as booleans; other text is read as a number, so "1"
                // gives true, "0" false and "yes" throws.
                case string s:
                    if (string.IsNullOrWhiteSpace(s)) return defaultValue;
                    if (bool.TryParse(s, out var parsed)) return parsed;
                    return Convert.ToInt64(s, CultureInfo.InvariantCulture) != 0;
                // Numbers are true when not zero after Convert.ToInt64, which rounds: 0.4 gives
                // false, 2.0 gives true.
                default: return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            }
        }

        public Guid? GetGuidValue(int index)
        {
            var value = ValueAt(index);
            switch (value)
            {
                case null: return null;
                case Guid g: return g;
                // The byte array must hold exactly 16 bytes, as the Guid constructor needs.
                case byte[] bytes: return new Guid(bytes);
                default:
                    var s = value.ToString();
                    return string.IsNullOrWhiteSpace(s) ? (Guid?)null : Guid.Parse(s);
            }
        }

        public DateTime? GetDateValue(int index)
        {
            var value = ValueAt(index);
            switch (value)
            {
                case null: return null;
                case DateTime d: return d;
                // Reads back the ticks stored by AddDateTimeValueAsTicks; ticks keep no kind, so
                // the date is always marked as UTC.
                case long ticks: return new DateTime(ticks, DateTimeKind.Utc);
                default:
                    var s = value.ToString();
                    return string.IsNullOrWhiteSpace(s) ? (DateTime?)null : DateTime.Parse(s, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Null values show as empty parts: the values 1, null, "a" give 1||a.
        /// </summary>
        public override string ToString() => string.Join("|", Values);
    }
}
